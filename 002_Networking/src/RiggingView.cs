/*
 * Builds the pet dressing screen. It creates one view per rig slot from the children of
 * rigSlotsPositions, a vertical scroll list of bag slots grouped two per row, and a scaled preview
 * pet on the UI layer. Each equipped or bagged item gets a draggable ItemView whose drop strategy
 * calls back into this view. Created item objects are tracked so RefreshView can destroy them and
 * rebuild all three parts. The stat labels update on the pet's StatsUpdated event while enabled,
 * and Start picks the pet scale by age before the first build.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using renbeMex.iPet.Client.Networking;

public class RiggingView : BaseItemController
{
    /// <summary>
    /// Bag slots are grouped into rows of this many. ItemWidth and ItemSpacing set each slot's
    /// horizontal offset inside its row.
    /// </summary>
    private const int ItemsInRow = 2;
    private const int VisibleItems = 2;
    private const int ItemWidth = 90;
    private const int ItemSpacing = 2;

	public Transform rigSlotsPositions;
    public UISlider slider;
	public SpriteText statLabel;
	public SpriteText levelLabel;
    public UIProgressBar expProgress;
    public Transform petPosition;
	public GameObject bagSlotPattern;
	public UIScrollListExtended bagSlotsList;
	public GameObject recyclebin;
	
	private int currentInventoryCapacity;
	
    private PreviewPet previewPet;
    /// <summary>
    /// Kept for any age other than Teen or Adult.
    /// </summary>
    public float petScale = 38;
    public float petScaleYoung = 34;
    public float petScaleAdult = 30;

    /// <summary>
    /// Item objects created for rig and bag slots, destroyed on RefreshView.
    /// </summary>
    private List<GameObject> itemViews = new List<GameObject>();
    private List<Renderer> renderers = new List<Renderer>();
 
	public List<RigSlotView> RigSlotViews { get; set; }


    protected void OnEnable()
    {
        Game.MyPet.StatsUpdated += UpdateStats;
    }

    protected void OnDisable()
    {
        Game.MyPet.StatsUpdated -= UpdateStats;
    }

    protected void Start()
    {
        recyclebin.SetActiveRecursively(false);
        bagSlotsList.itemSpacing = ItemSpacing;
        bagSlotsList.visibleItemsCount = VisibleItems;
        bagSlotsList.orientation = UIScrollList.ORIENTATION.VERTICAL;
        // Configures the list in code before the first slots are added.
        bagSlotsList.extraEndSpacing = -1;
        
        InitializeRigSlotViews();
        InitializeBagSlotViews();

        switch (Game.MyPet.Age)
        {
            case Age.Teen:
                petScale = petScaleYoung;
                break;
            case Age.Adult:
                petScale = petScaleAdult;
                break;
        }
        InitializePetView();
    }

    public void RefreshView()
    {
		// Destroys from the end so RemoveAt never shifts an index still to be visited.
		if (itemViews.Count > 0)
		{
			for (int i = itemViews.Count - 1; i >= 0; i--)
	        {
	            Destroy(itemViews[i]);
	            itemViews.RemoveAt(i);
	        }
		}
		itemViews.Clear();
		
		bagSlotsList.ClearList(true);
		
		InitializeRigSlotViews();
		InitializeBagSlotViews();
		InitializePetView();
    }

    public void UnlockSlots()
    {
        // Indexes RigSlotViews by rig slot index, so it relies on the views built by
        // InitializeRigSlotViews matching the rig slots one to one.
        for (int i = 0; i < Game.MyPet.Rigging.RigSlots.Count; i++)
        {
            RigSlotViews[i].RigSlot.Unlock();
            RigSlotViews[i].SetNormalState();
        }
    }

    public void DressItem(RigItem item)
    {
        if (!previewPet.PetView.IsDressed(item))
        {
            // Dresses only if the item is not already worn, using the "Idle003" animation name.
            // The layer is then reapplied so that objects added by dressing are also on the UI
            // layer.
            previewPet.PetView.Dress(item, "Idle003");
        }

        previewPet.PetView.transform.SetLayerRecursively("UI");
    }

    public void UndressItem(RigItem item)
    {
        if (previewPet.PetView.IsDressed(item))
        {
            previewPet.PetView.Undress(item);
        }
    }

    public void ApplyRigItems()
    {
        previewPet.PetView.DressAll();
        // Reapplies the UI layer after dressing everything, as DressItem does.
        previewPet.PetView.transform.SetLayerRecursively("UI");
    }

    public void RepositionBagItems()
    {
        // Keeps the slider position across the rebuild of the bag list.
        var sliderValue = slider.Value;
		bagSlotsList.ClearList(true);
        InitializeBagSlotViews();
        slider.Value = sliderValue;
    }

    /// <summary>
    /// Same rebuild, run after the given number of seconds through a coroutine.
    /// </summary>
    public void RepositionBagItems(float time)
    {
        StartCoroutine(RepositionWithDelay(time));
    }

    public void FadeIn()
    {
        // Tweens each stored renderer's color to alpha 1 over half a second. FadeOut does the same
        // toward alpha 0.
        foreach (var r in renderers)
        {
            var c = r.material.color;
            c = c.A(1);
            iTween.ColorTo(r.gameObject, c, 0.5f);
        }
    }

    public void FadeOut()
    {
        foreach (var r in renderers)
        {
            var c = r.material.color;
            c = c.A(0);
            iTween.ColorTo(r.gameObject, c, 0.5f);
        }
    }

    /// <summary>
    /// Depth-first walk that adds every Renderer under obj, including obj itself, to the renderers
    /// list.
    /// </summary>
    private void GetAllRenderers(Transform obj)
    {
        var renderer = obj.GetComponent<Renderer>();
        if (renderer != null)
        {
            renderers.Add(renderer);
        }

        for (int i = 0; i < obj.childCount; i++)
        {
            GetAllRenderers(obj.GetChild(i));
        }
    }

    private IEnumerator RepositionWithDelay(float time)
    {
        yield return new WaitForSeconds(time);
        RepositionBagItems();
    }

    private void UpdateStats(object sender, EventArgs e)
    {
        var pet = Game.MyPet;

        // Health, then energy over max energy, experience over max, defence and attack, each on
        // its own line. Defence and attack are truncated to int.
        statLabel.Text = string.Format(
                "{0}\n{1}/{2}\n{3}/{4}\n{5}\n{6}",
                pet.HealthWithEffects, pet.Energy, pet.MaxEnergyWithEffects,
                pet.Experience, pet.MaxLevelExperience, (int) pet.DefenceWithEffects,
                (int) pet.AttackWithEffects);
        levelLabel.Text = pet.Level.ToString();
        expProgress.Value = pet.GetExpPercentage();
    }

    private void InitializePetView()
    {
        // A second call destroys the existing preview and calls itself once. The field is then
        // null, so a fresh preview is built with the current petScale.
        if (previewPet == null)
        {
            previewPet = PetLoader.InstantiatePreviewPetView(Game.MyPet, petPosition.position, petPosition.rotation);
            previewPet.PetView.transform.parent = petPosition;
            previewPet.PetView.transform.localScale = new Vector3(petScale, petScale, petScale);
            previewPet.PetView.transform.SetLayerRecursively(LayerMask.NameToLayer("UI"));
			Destroy(previewPet.PetView.collider);
        }
        else
        {
            Destroy(previewPet.PetView.gameObject);
            previewPet = null;
            InitializePetView();
        }
    }

    private void InitializeBagSlotViews()
    {
		currentInventoryCapacity = Game.MyPet.Bag.CurrentCapacity;
		
        //create groups objects
        var groupsCount = currentInventoryCapacity/ItemsInRow;
        for (var i = 0; i < groupsCount; i++)
        {
            var parent = new GameObject("Group#" + i);
            parent.AddComponent(typeof (UIListItemContainer));
            
            //create slots inside groups
            for (var j = 0; j < ItemsInRow; j++)
            {
                // Row-major index. For example, group 1, column 1 gives slot 3.
                var slotIndex = i * ItemsInRow + j;
                var bagObj = (GameObject) Instantiate(bagSlotPattern);
                bagObj.name = "Slot#" + slotIndex;
                bagObj.transform.parent = parent.transform;
                var bagSlotView = bagObj.GetComponent<BagSlotView>();
                // The offset is (90 + 2) * 0.5 = 46, so column 0 sits at x = +46 and column 1 at x
                // = -46. The parent is a fresh object at the origin, so this world position is
                // also the local offset.
                bagObj.transform.position = new Vector3(Mathf.Pow(-1, j) * (ItemWidth+ItemSpacing) * 0.5f, 0, 0);
                bagSlotView.RiggingView = this;
                bagSlotView.BagSlot = Game.MyPet.Bag.BagSlots[slotIndex];

                if (bagSlotView.BagSlot.RigItem != null)
                {
                    var rigItemObj = CreateRigItemView(bagSlotView.BagSlot.RigItem);
                    rigItemObj.transform.parent = bagSlotView.transform;
                    // Puts the item at z -1 relative to its slot.
                    rigItemObj.transform.localPosition = new Vector3(0, 0, -1);
                    itemViews.Add(rigItemObj);
                }    
            }
            bagSlotsList.AddItem(parent);
        }
    }

    private void InitializeRigSlotViews()
    {
        RigSlotViews = new List<RigSlotView>();

        var rigSlots = Game.MyPet.Rigging.RigSlots;
        for (var i = 0; i < rigSlots.Count; i++)
        {
            var rigSlot = rigSlots[i];

			// Expects child i of rigSlotsPositions to exist and carry a RigSlotView for rig slot
			// i.
			var currentTransform = rigSlotsPositions.GetChild(i);
            var rigSlotView = currentTransform.GetComponent<RigSlotView>();
			
            RigSlotViews.Add(rigSlotView);
            rigSlotView.RiggingView = this;
            rigSlotView.RigSlot = rigSlot;

            if (rigSlot.RigItem != null)
            {
                var rigItemObj = CreateRigItemView(rigSlot.RigItem);
                rigItemObj.transform.parent = currentTransform.transform;
                rigItemObj.transform.localPosition = new Vector3(0, 0, -1);
                itemViews.Add(rigItemObj);
            }
            rigSlotView.SetNormalState();
        }
    }

    private GameObject CreateRigItemView(RigItem rigItemToCreate)
    {
        // Loads from "Items/" plus the item id, and asserts a result using the id as the message.
        var resource = Resources.Load("Items/" + rigItemToCreate.Id) as GameObject;
        AssertUtils.NotNull(resource, rigItemToCreate.Id);
        GameObject item = Instantiate(resource) as GameObject;
        
        var rigItemView = item.GetComponent<ItemView>();
        // Makes the item draggable with drag offset 250, and sets a rigging drop strategy that
        // refers back to this view.
        rigItemView.DragOffset = 250;
        rigItemView.IsDraggable = true;        
        
        rigItemView.Item = rigItemToCreate;
        
        
        rigItemView.DropStrategy = new RiggingItemStrategy(this);
        rigItemView.transform.name = rigItemToCreate.Name;
        
        return item;
    }
}
