/*
 * Carousel of nine preview pets built from every kid genome combination in shuffled order. A swipe
 * starts a coroutine that slides the row by one offset. It destroys the pet leaving one end and
 * spawns the next genome at the other, so between slides loadedPets[4] is the centred, selected
 * pet. isInitialized doubles as a busy flag that is false while a slide runs, so swipes during an
 * animation are ignored. current tracks the centre genome index and wraps around the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PetSelector : MonoBehaviour
{
  public float petScale;

  private float offset = 1.5f;
  private List<PreviewPet> loadedPets;
  private List<Genom> preGeneratedGenoms;
  /// <summary>
  /// Genome index of the centre pet; the window spans current-4 to current+4, so Start leaves it at
  /// 4.
  /// </summary>
  private int current = 4;
  private bool isInitialized;

  protected void OnEnable()
  {
    FingerGestures.OnSwipe += FingerGestures_OnSwipe;
  }

  protected void OnDisable()
  {
    FingerGestures.OnSwipe -= FingerGestures_OnSwipe;
  }

  protected void Start()
  {
    preGeneratedGenoms = new List<Genom>();

    var config = ConfigReader.LoadPetConfig();

    for (int gender = 0; gender < 2; gender++)
    {
      var partsConfigs = config.GetPartsConfig(Age.Kid, (Gender)gender);
      for (int body = 0; body < partsConfigs.Length; body++)
        for (int texture = 0; texture < partsConfigs[body].Textures.Length; texture++)
        {
          // Genome string holding gender, body and texture, with the detail fixed at 0.
          preGeneratedGenoms.Add(new Genom(string.Format("_{0}_{1}_{2}_0", gender, body, texture)));  
        }
    }

    // Partial shuffle: each even index is swapped with a random index anywhere in the list.
    for (int i = 0; i < preGeneratedGenoms.Count; i+=2)
    {

      int rndValue = Random.Range(0, preGeneratedGenoms.Count);
      var t = preGeneratedGenoms[i];
      preGeneratedGenoms[i] = preGeneratedGenoms[rndValue];
      preGeneratedGenoms[rndValue] = t;
    }

    loadedPets = new List<PreviewPet>();
    // Places nine pets offset apart around x = 0 (from -6 to 6 with offset 1.5); this needs at
    // least nine genomes.
    for (int i = 0; i < 9; i++)
    {
      var newPet = PetLoader.InstantiateBlancPetView(preGeneratedGenoms[i], new Vector3(offset * (i - 4), 0, 0), Quaternion.Euler(0,0,0));
      newPet.PetView.gameObject.name = newPet.PetView.gameObject.name + "__" + i;
      newPet.PetView.transform.localScale = new Vector3(petScale, petScale, petScale);
      loadedPets.Add(newPet);
    }

    isInitialized = true;
  }

  public void SelectNext()
  {
    if (!isInitialized)
      return;

    StartCoroutine(LoadNext());
  }

  public void SelectPrevious()
  {
    if (!isInitialized)
      return;

    StartCoroutine(LoadPrev());
  }

  public PreviewPet GetSelectedPet()
  {
    return loadedPets[4];
  }

  private void FingerGestures_OnSwipe(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
  {
    if (direction == FingerGestures.SwipeDirection.Right)
      SelectNext();

    if (direction == FingerGestures.SwipeDirection.Left)
      SelectPrevious();
  }

  private IEnumerator LoadNext()
  {
    if (!isInitialized)
      yield break;

    isInitialized = false;

    var lastPosition = loadedPets[loadedPets.Count - 1].PetView.transform.position;

    Destroy(loadedPets[0].PetView.gameObject);
    loadedPets.RemoveAt(0);
    // t grows by offset per second, so the slide lasts about one second and moves each pet about
    // one offset, the gap between pets.
    float t = 0;
    while (t < offset)
    {
      t += offset * Time.deltaTime;
      foreach (var pet in loadedPets)
      {
        pet.PetView.transform.position = new Vector3(pet.PetView.transform.position.x - offset * Time.deltaTime, 0, 0);
      }
      yield return null;
    }

    // Wraps before indexing: with 12 genomes and current 7, current becomes -5, the new pet uses
    // genome 0, and current ends at -4.
    if (current + 5 > preGeneratedGenoms.Count - 1)
      current -= preGeneratedGenoms.Count;

    var newPet = PetLoader.InstantiateBlancPetView(preGeneratedGenoms[current + 5], lastPosition, Quaternion.Euler(0, 0, 0));
    current++;
    newPet.PetView.transform.localScale = new Vector3(petScale, petScale, petScale);
    loadedPets.Add(newPet);

    isInitialized = true;
  }

  private IEnumerator LoadPrev()
  {
    if (!isInitialized)
      yield break;

    isInitialized = false;

    // Position of the first pet before sliding, where the new pet will be placed.
    var lastPosition = loadedPets[0].PetView.transform.position;

    Destroy(loadedPets[loadedPets.Count - 1].PetView.transform.gameObject);
    loadedPets.RemoveAt(loadedPets.Count - 1);
    float t = 0;
    while (t < offset)
    {
      t += offset * Time.deltaTime;
      foreach (var pet in loadedPets)
      {
        pet.PetView.transform.position = new Vector3(pet.PetView.transform.position.x + offset * Time.deltaTime, 0, 0);
      }
      yield return null;
    }

    // Mirror of LoadNext's wrap: a negative current is raised by the list size before current-5 is
    // read.
    if (current - 5 < 0)
      current += preGeneratedGenoms.Count;

    var newPet = PetLoader.InstantiateBlancPetView(preGeneratedGenoms[current - 5], lastPosition, Quaternion.Euler(0, 0, 0));
    current--;
    newPet.PetView.transform.localScale = new Vector3(petScale, petScale, petScale);
    loadedPets.Insert(0, newPet);

    isInitialized = true;
  }
}
