/*
 * MonoBehaviour that displays a pet. It plays animations, applies textures and tint highlights,
 * and dresses rig items as child objects. Every Animation it drives sits in one list, seeded in
 * Start with the root's own component and grown or shrunk as rigs are dressed and undressed. That
 * way, playing or stopping reaches the body and all worn rigs together. Dropping a valid item on
 * the view asks the server strategy to use it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PetView : MonoBehaviour
{
  public List<Renderer> renderers;

  public Pet Pet { get; set; }

  private AnimationsConfig animConfig;
  /// <summary>
  /// Rigs recorded as dressed, including ones whose prefab did not load.
  /// </summary>
  private List<RigItem> rigs = new List<RigItem>();
  private List<Animation> animations = new List<Animation>();

  #region mb methods
  private void Start()
  {
    Animation anim = GetComponent<Animation>();
    if (anim != null)
      animations.Add(anim);
  }
  #endregion

  private void OnEZDragDrop(EZDragDropParams param)
  {
  
    var itemView = param.dragObj.gameObject.GetComponent<ItemView>();
    if (itemView != null && itemView.Item != null  && param.evt == EZDragDropEvent.DRAG_DROP )
    {
      // The cast requires the view's Pet to be a PlayerPet.
      var playerPet = (PlayerPet)this.Pet;
      if (playerPet.ValidateItem(itemView.Item))
      {
        // The drop is marked handled once validation passes; if no strategy is registered, nothing
        // is sent, but animations still stop.
        param.dragObj.DropHandled = true;

        var petUpdateStrategy = PhotonServer.Instance.GetStrategy<renbeMex.iPet.Client.Networking.PetUpdateStrategy>();
        if(petUpdateStrategy != null)
        {
          petUpdateStrategy.UseChestItem(itemView.Item.Id);
        }

        StopAllAnimations();
      }
    }
  }

  private void StopAllAnimations()
  {
    foreach (var anim in animations)
    {
      anim.Stop();
    }
  }

  /// <summary>
  /// Play random animation of the type specified in AnimationsConfig
  /// </summary>
  public void PlayRandomAnimation(AnimationPlayMode mode, AnimationType type)
  {
    var petPartsConfig = Game.PetPartsConfig;

    string animationClip = petPartsConfig.GetRandomAnimName(Pet, type);
    PlayAnimation(animationClip, mode, type);
  }

  /// <summary>
  /// Play animation by name
  /// </summary>
  public void PlayAnimation(string animationClip, AnimationPlayMode mode, AnimationType type)
  {
    AnimationClip clip = null;

    // Clips are cached globally by name alone, loaded from the path of the first pet that asks,
    // and reused for every later pet.
    if (!Game.clipsCache.ContainsKey(animationClip))
    {
      var petPartsConfig = Game.PetPartsConfig;
      string path = petPartsConfig.GetAnimPath(Pet, animationClip, type);
      clip = Resources.Load(path, typeof(AnimationClip)) as AnimationClip;
      Game.clipsCache.Add(animationClip, clip);
    }
    else
    {
      clip = Game.clipsCache[animationClip];
    }

    foreach(var anim in animations)
    {      
      // Each Animation gets the clip under that name on first use, so the body and every rig play
      // the same clip.
      if (anim.GetClip(animationClip) == null)
        anim.AddClip(clip, animationClip);
      anim.Play(animationClip, mode);
    }
  }

  public void ApplyTexture(Texture2D texture)
  {
    // Reads the first renderer's material and sets the main texture, plus the specular one if
    // present. It then assigns this one material to every renderer so they share it. renderers
    // must not be empty.
    var mat = renderers[0].material;
    mat.SetTexture("_MainTex", texture);
    if (mat.HasProperty("_SpecTex"))
    {
      mat.SetTexture("_SpecTex", texture);
    }
    foreach (var renderer in renderers)
    {
      renderer.material = mat;
    }
  }

  public void Highlight(bool correct)
  {
    foreach (var renderer in renderers)
    {
      // Tints through _MainColor: green when correct, red otherwise; Dehighlight resets it to
      // white.
      if (correct)
        renderer.material.SetColor("_MainColor", Color.green);
      else
        renderer.material.SetColor("_MainColor", Color.red);
    }
  }

  public void Dehighlight()
  {
    foreach (var renderer in renderers)
    {
      renderer.material.SetColor("_MainColor", Color.white);
    }
  }

  #region Rig
  public bool IsDressed(RigItem rig)
  {
    return rigs.Contains(rig);
  }

  public void Dress(RigItem rig)
  {
    if (!IsDressed(rig))
    {
      UnityEngine.Object loadedObj = null;

      // Kid uses the Prefab entry and Teen uses PrefabYoung for the body; for any other age
      // nothing loads, yet the rig is still recorded as dressed.
      switch (Pet.Age)
      {
        case Age.Kid:
          loadedObj = Resources.Load(rig.GetPrefab(Pet.Genom.BodyId).Prefab, typeof(GameObject));
          break;
        case Age.Teen:
          loadedObj = Resources.Load(rig.GetPrefab(Pet.Genom.BodyId).PrefabYoung, typeof(GameObject));
          break;
      }
      
      if (loadedObj != null)
      {
        GameObject gObj = (GameObject)UnityEngine.Object.Instantiate(loadedObj);
        // Parented with zero offset, identity rotation and unit scale so the rig sits exactly on
        // the pet's transform.
        gObj.transform.parent = transform;
        gObj.transform.localPosition = Vector3.zero;
        gObj.transform.localRotation = Quaternion.identity;
        gObj.transform.localScale = Vector3.one;
        // Named after the rig Id so Undress can find it with FindChild.
        gObj.name = rig.Id;

        Animation anim = gObj.GetComponent<Animation>();
        if (anim != null)
          animations.Add(anim);


      }

      rigs.Add(rig);
    }
  }

  public void Dress(RigItem rig, string animationClip)
  {
    // Stops everything first so the queued idle clip starts fresh on the body and the new rig
    // alike.
    StopAllAnimations();
    Dress(rig);
    PlayAnimation(animationClip, AnimationPlayMode.Queue, AnimationType.Idle);
  }

  public void DressAll()
  {
    foreach (var rig in Pet.Rigging.AssignedItems)
      Dress(rig);
  }

  public void DressAll(string animationClip)
  {
    StopAllAnimations();
    DressAll();
    PlayAnimation(animationClip, AnimationPlayMode.Queue, AnimationType.Idle);
  }

  public void Undress(RigItem rig)
  {
    if (IsDressed(rig))
    {
      Transform child = transform.FindChild(rig.Id);
      if (child != null)
      {
        GameObject childObj = child.gameObject;
        Animation anim = childObj.GetComponent<Animation>();
        animations.Remove(anim);
        Destroy(childObj);
      }

      rigs.Remove(rig);
    }
  }
  #endregion

  public void UndressAll()
  {
    // Each Undress call removes rigs[0], even when no child object is found, so the list shrinks
    // to empty.
    while (rigs.Count > 0)
      Undress(rigs[0]);
  }
}
