/*
 * Shows the medals of one MedalType as pages in a scroll list, with a preview, price, description,
 * up to four effect icons and a buy button for the selected medal. Start loads every medal from
 * MedalsFactory, then FillActiveCategory rebuilds the pages and HighlightFirstSlot shows the first
 * medal. SelectCategory repeats those two steps for another category. ShowMedalInfo fills the
 * detail panel and marks the matching slot. The MedalEarned handler is hooked only while the
 * component is enabled, and it rebuilds the list and shows the selected medal again. Effect icons
 * move between the cache transform and the iconPositions slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using renbeMex.iPet.Client;
using renbeMex.iPet.Common.Configuration;
using renbeMex.iPet.Client.Networking;

public class MedalsController : MonoBehaviour
{
    [SerializeField]
    private GameObject listItemPrefab;
    [SerializeField]
    private GameObject diamond;
    [SerializeField]
    private GameObject coin;
    [SerializeField]
    private Transform previewSpot;        
    [SerializeField]
    public Transform[] iconPositions;
    [SerializeField]
    private UIRadioBtn[] tabButtons;
    [SerializeField]
    private UIScrollList scrollList;
    [SerializeField]
    private SpriteText nameLabel;
    [SerializeField]
    private SpriteText priceLabel;
    [SerializeField]
    private SpriteText descrLabel;
    public Transform cache;
    public Transform redInfo;
    public Transform greenInfo;
    public Transform blueInfo;
    public Transform attackInfo;
    public Transform defenceInfo;
    public Transform healthInfo;
    public Transform energyInfo;
    public Transform realInfo;
    public Transform virtualInfo;
    public UIButton buyButton;
    [SerializeField]
    private int itemsOnscreen = 12;
    /// <summary>
    /// Read by MedalsGroupButton.Start to decide which tab starts selected.
    /// </summary>
    public MedalType activeCategory = MedalType.PvE;
    /// <summary>
    /// Filled in Start and filtered by activeCategory on every FillActiveCategory rebuild.
    /// </summary>
    List<Medal> allMedals = new List<Medal>();
    /// <summary>
    /// Index of the page shown. ScrollLeft and ScrollRight keep it between 0 and the page count
    /// minus one, and each rebuild resets it to 0.
    /// </summary>
    int currScreen = 0;

    private GameObject preview;
    /// <summary>
    /// Slots that hold a medal, in category order, so the first entry is the category's first
    /// medal. Empty slots on the last page are left out.
    /// </summary>
    private List<MedalItemView> activeCategorySlots = new List<MedalItemView>();
    // Use this for initialization
    void Start ()
    {
	    // Must run before FillActiveCategory, which filters this list. A failed config load gives
	    // an empty list and so one empty page.
	    allMedals = MedalsFactory.GetAllMedals();
        FillActiveCategory();
        HighlightFirstSlot();
	}

    void OnEnable()
    {
        // Removed again in OnDisable, so a disabled controller gets no refreshes.
        Game.MyPet.MedalEarned += MedalEarned;
    }

    void OnDisable()
    {
        Game.MyPet.MedalEarned -= MedalEarned;
    }

    public void SelectCategory(MedalType category)
    {
        activeCategory = category;
        FillActiveCategory();
        HighlightFirstSlot();
    }

    public void ShowMedalInfo(Medal medal)
    {
        // Kept so MedalEarned can show this medal again and BuyMedal knows which id to send.
        selectedMedal = medal;
        if (preview != null)
        {
            // Only one preview lives under previewSpot, so the old one is destroyed before the new
            // prefab is loaded.
            Destroy(preview);
        }

        // Loads the same Items/ prefab, by medal id, that the list slots use.
        preview = Instantiate(Resources.Load("Items/" + medal.Id)) as GameObject;
        preview.transform.parent = previewSpot;
        preview.transform.localPosition = Vector3.forward;
        nameLabel.Text = medal.Name;

        // A medal with any real cost shows the diamond and the real price, otherwise the coin and
        // the virtual price. For example, Real 0 and Virtual 50 shows the coin and 50.
        if (medal.Cost.Real > 0)
        {
            diamond.SetActiveRecursively(true);
            coin.SetActiveRecursively(false);
            priceLabel.Text = medal.Cost.Real.ToString();
        }
        else
        {
            diamond.SetActiveRecursively(false);
            coin.SetActiveRecursively(true);
            priceLabel.Text = medal.Cost.Virtual.ToString();
        }

        descrLabel.Text = medal.Description;

        DisplayIconInformation(medal);

        // Enabled only when both balances cover both parts of the cost and the pet does not yet
        // own the medal. For example, a virtual balance of 40 against a cost of 50 disables it.
        buyButton.controlIsEnabled = (Game.MyPet.Balance.Real >= medal.Cost.Real && Game.MyPet.Balance.Virtual >= medal.Cost.Virtual && !Game.MyPet.HasMedal(medal.Id));
        if (activeCategorySlots != null)
        {
            // Highlights the slot whose medal id matches and clears every other one, which also
            // restores the mark after a rebuild.
            foreach (MedalItemView itemView in activeCategorySlots)
            {
                if (itemView.Medal.Id == medal.Id)
                {
                    itemView.Highlight(true);
                }
                else
                {
                    itemView.Highlight(false);
                }
            }
        }
    }

    private void HighlightFirstSlot()
    {
        // With an empty category nothing is shown, so the detail panel keeps the previous medal.
        if (activeCategorySlots.Count > 0)
        {
            ShowMedalInfo(activeCategorySlots[0].Medal);
        }
    }

    void MedalEarned(object sender, EventArgs e)
    {
        // Rebuilt so slot states reflect the new medal. The rebuild creates fresh slots, which is
        // why the selection has to be shown again below.
        FillActiveCategory();
        // Nothing is shown again while no medal has been selected.
        if (selectedMedal != null)
        {
            ShowMedalInfo(selectedMedal);
        }

    }

    /// <summary>
    /// Null until ShowMedalInfo first runs.
    /// </summary>
    Medal selectedMedal;
    /// <summary>
    /// Number of iconPositions slots filled by the current medal's effects.
    /// </summary>
    int groupCount;

    void DisplayIconInformation(Medal medal)
    {
        // All icons go back to the cache first, so icons from the previous medal never stay on
        // screen.
        groupCount = 0;
        ResetIconsPosition();

        foreach (var effect in medal.Effects)
        {
            // Zero-valued effects take no slot. Keys outside the cases below hit the empty default
            // and take none either.
            if (effect.Value == 0) continue;
            
            // Slots fill in the order effects are enumerated. For example, Attack 5 then Health 10
            // puts Attack in slot 0 and Health in slot 1.
            switch (effect.Key)
            {
                case "Health":
                    RemoveIconFromCache(healthInfo, effect.Value);
                    break;
                case "Attack":
                    RemoveIconFromCache(attackInfo, effect.Value);
                    break;
                case "Defence":
                    RemoveIconFromCache(defenceInfo, effect.Value);
                    break;
                case "MaxEnergy":
                    RemoveIconFromCache(energyInfo, effect.Value);
                    break;
                case "RedStones":
                    RemoveIconFromCache(redInfo, effect.Value);
                    break;
                case "BlueStones":
                    RemoveIconFromCache(blueInfo, effect.Value);
                    break;
                case "GreenStones":
                    RemoveIconFromCache(greenInfo, effect.Value);
                    break;
                case "RealMoney":
                    RemoveIconFromCache(realInfo, effect.Value);
                    break;
                case "VirtualMoney":
                    RemoveIconFromCache(virtualInfo, effect.Value);
                    break;
                default:
                    break;
            }
        }
    }


    void ResetIconsPosition()
    {
        MoveIconToCahce(attackInfo);
        MoveIconToCahce(defenceInfo);
        MoveIconToCahce(energyInfo);
        MoveIconToCahce(healthInfo);
        MoveIconToCahce(redInfo);
        MoveIconToCahce(greenInfo);
        MoveIconToCahce(blueInfo);
        MoveIconToCahce(realInfo);
        MoveIconToCahce(virtualInfo);
    }

    void MoveIconToCahce(Transform obj)
    {
        // Parks the icon at the cache origin until DisplayIconInformation needs it again.
        obj.parent = cache;
        obj.localPosition = Vector3.zero;
    }

    void RemoveIconFromCache(Transform obj, int value)
    {
        // At most four effects are shown, so iconPositions needs at least four entries. A fifth
        // non-zero effect only logs a warning.
        if (groupCount >= 4)
        {
            Debug.LogWarning("There is no enough slot's to display item's effects");
            return;
        }

        // The label is set first, then the icon moves into slot groupCount, which then advances to
        // the next free slot.
        SetTextToChildObject(obj,  value);
        obj.parent = iconPositions[groupCount];
        obj.localPosition = Vector3.zero;
        groupCount++;
    }
    

    void SetTextToChildObject(Transform parent, int value)
    {
        // Expects the label to be a SpriteText on the icon's first child. If it is missing, an
        // error is logged and the text is left unchanged.
        Transform childObj = parent.GetChild(0);
        if (childObj != null)
        {
            SpriteText text = childObj.GetComponent<SpriteText>();
            if (text != null)
            {
                // A value of 5 shows as +5.
                text.Text = string.Format("+{0}", value);
            }
            else
            {
                Debug.LogError("There are no SpriteText object in IconObj");
            }
        }
        else
        {
            Debug.LogError("There are no child object in IconObj");
        }
    }

    void BuyMedal()
    {
        // With no medal selected nothing is sent, but the click sound still plays.
        if (selectedMedal != null)
        {

            // Only sends the purchase request and changes no local state or view here.
            PhotonServer.Instance.GetStrategy<PetUpdateStrategy>().BuyMedal(selectedMedal.Id);
        }
        SoundPlayer.PlaySound("ButtonClick");

    }

    void FillActiveCategory()
    {
        // The rebuilt list is scrolled to the start below, so the page index restarts at 0 to
        // match.
        currScreen = 0;
        List<Medal> categoryMedals = new List<Medal>();
        scrollList.ClearList(true);
        scrollList.RepositionItems();

        foreach (Medal medal in allMedals)
        {
            if (medal.MedalType == activeCategory)
            {
                categoryMedals.Add(medal);
            }
        }

        // Pages rounded up, e.g. 5 or 12 medals with 12 per screen give 1 page, 13 give 2, and 0
        // medals still give 1 empty page.
        int pageCount = (categoryMedals.Count - 1) / itemsOnscreen + 1;

        // Cleared before refilling, since the slots it held belonged to the pages cleared above.
        activeCategorySlots.Clear();
        for (int j = 0; j < pageCount; j++)
        {
            GameObject obj = Instantiate(listItemPrefab, new Vector3(0, 0, -1), Quaternion.identity) as GameObject;
            MedalItemView[] slots = obj.GetComponentsInChildren<MedalItemView>();

            for (int i = 0; i < slots.Length; i++)
            {
                // The medal index is page times slot count plus slot. For example, 12 slots, page
                // 1 and slot 3 give medal 15. The first slot past the last medal ends this page's
                // loop, leaving the rest empty.
                if (j * slots.Length + i < categoryMedals.Count)
                {
                    Medal medal = categoryMedals[j * slots.Length + i];

                    MedalItemView itemView = slots[i];
                    activeCategorySlots.Add(itemView);

                    itemView.Medal = medal;
                    GameObject gobj = Instantiate(Resources.Load("Items/" + medal.Id), new Vector3(0, 0, -1), Quaternion.identity) as GameObject;

                    ItemView iv = gobj.GetComponent<ItemView>();
                    // Each item gets a strategy bound to this controller and its medal, and it
                    // cannot be dragged.
                    iv.DropStrategy = new MedalItemStrategy(this, medal);
                    iv.IsDraggable = false;
                    gobj.transform.position += Vector3.forward;
                    gobj.transform.parent = slots[i].transform;
                    gobj.transform.localPosition = new Vector3(0, 0, -1);

                    if (Game.MyPet != null)
                    {
                        // Owned medals show as normal and unowned ones as disabled. With no pet
                        // yet, the state is not set.
                        iv.SetControlState(Game.MyPet.HasMedal(medal.Id) ?  UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED);                        
                    }
                }
                else
                {
                    break;
                }
            }
            // Each page is one list item, so scrollList.Count equals the page count that
            // ScrollRight checks.
            scrollList.AddItem(obj);
        }
        scrollList.ScrollListTo(0.0f);
        scrollList.RepositionItems();

    }

    void ScrollRight()
    {
        // Stops at the last page. For example, with 3 pages currScreen never goes past 2.
        if (currScreen < scrollList.Count - 1)
        {
            scrollList.ScrollToItem(++currScreen, 0.5f);
        }
        SoundPlayer.PlaySound("ButtonClick");

    }

    void ScrollLeft()
    {
        // Stops at the first page, index 0.
        if (currScreen > 0)
        {
            scrollList.ScrollToItem(--currScreen, 0.5f);
        }
        SoundPlayer.PlaySound("ButtonClick");
    }


}
