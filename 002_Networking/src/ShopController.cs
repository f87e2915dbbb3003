/*
 * Drives the shop screen. Start asks the ShopStrategy for the available items; when they arrive
 * they are sorted into per-tab lists and the rig tab is shown. Group buttons call SelectGroup to
 * refill the scroll list. A tap on an item calls ShowItemInfo, which shows its name, description,
 * stat icons and buy button. BuyItem confirms through a dialog before sending the purchase, and
 * the ShopStrategy events, subscribed only while enabled, report the result back.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;
using renbeMex.iPet.Common.Domain.Items;
using System.Linq;

public class ShopController : MonoBehaviour
{
    public ShopGroupButton[] buttons;

    public UIScrollList shopList;

    /// <summary>
    /// Количество слотов в контроле
    /// </summary>
    public int slotsCount = 10;

    [SerializeField]
    private GameObject itemPrefab;

    [SerializeField]
    private SpriteText descriptionLabel;

    [SerializeField]
    private SpriteText nameLabel;

    [SerializeField]
    private UIButton buyButton;

    /// <summary>
    /// Item whose info is shown; null when none is, and BuyItem then sends nothing.
    /// </summary>
    private Item selectedItem;

    /// <summary>
    /// Per-tab lists filled by ShopStrategy_ShopItemsReceived and read by SelectGroup.
    /// </summary>
    private List<Item> rigItems = new List<Item>();
    private List<Item> foodItems = new List<Item>();
    private List<Item> resourcesItems = new List<Item>();
    private List<Item> mountItems = new List<Item>();
    private List<Item> recipeItems = new List<Item>();
    private List<Item> elixirItems = new List<Item>();

    /// <summary>
    /// Slot views of the current list in fill order, used to highlight the selected item.
    /// </summary>
    private List<ShopItemView> itemViews = new List<ShopItemView>();

    /// <summary>
    /// RemoveIconFromCache uses indices 0 to 2 of each array, so each array needs three entries
    /// whenever three icons land on one side.
    /// </summary>
    public Transform[] leftIconPositions;
    public Transform[] rightIconPositions;
    /// <summary>
    /// Each is a single icon object moved between the cache and a slot; its first child must carry
    /// the SpriteText for the value.
    /// </summary>
    public Transform redInfo;
    public Transform greenInfo;
    public Transform blueInfo;
    public Transform attackInfo;
    public Transform defenceInfo;
    public Transform healthInfo;
    public Transform energyInfo;
    
    /// <summary>
    /// Объект, который используется как кеш для неиспользуемых иконок
    /// </summary>
    public Transform cache;  
 
    /// <summary>
    /// Number of left and right slots taken for the item shown; reset at the start of
    /// DisplayIconInformation.
    /// </summary>
    private int leftGroupCount;
    private int rightGroupCount;

    void Start()
    {
        // The lists stay empty until ShopItemsReceived fires.
        PhotonServer.Instance.GetStrategy<ShopStrategy>().GetAvailableItems();
        HideItemInfo();
        HighlightCategory(ShopGroupType.RigItems);
    }

    void OnEnable()
    {
        ShopStrategy.ShopItemsReceived += ShopStrategy_ShopItemsReceived;
        ShopStrategy.ItemBought += ShopStrategy_ItemBought;
        ShopStrategy.ImpossibleBuyItem += ShopStrategy_ImpossibleBuyItem;
    }

    void OnDisable()
    {
        ShopStrategy.ShopItemsReceived -= ShopStrategy_ShopItemsReceived;
        ShopStrategy.ItemBought -= ShopStrategy_ItemBought;
        ShopStrategy.ImpossibleBuyItem -= ShopStrategy_ImpossibleBuyItem;
    }

    /// <summary>
    /// An unknown group leaves an empty collection, so only empty slots are shown. Ending with
    /// HideItemInfo means switching tabs clears the selection and disables the buy button.
    /// </summary>
    public void SelectGroup(ShopGroupType groupType)
    {
        IList<Item> itemCollection = new List<Item>();
        switch (groupType)
        {
            case ShopGroupType.RigItems:
                itemCollection = rigItems;
                break;
            case ShopGroupType.FoodItems:
                itemCollection = foodItems;
                break;
            case ShopGroupType.ResoursesItems:
                itemCollection = resourcesItems;
                break;
            case ShopGroupType.ElixirItems:
                itemCollection = elixirItems;
                break;
            case ShopGroupType.RecepiesItems:
                itemCollection = recipeItems;
                break;
            case ShopGroupType.MountItems:
                itemCollection = mountItems;
                break;
            default:
                break;
        }
        HighlightCategory(groupType);
        FillShopList(itemCollection);
        HideItemInfo();
    }

    public void BuyItem()
    {
        if (selectedItem != null)
        {
            MessageBoxConfirm confirm = new MessageBoxConfirm("Вы уверены что хотите купить этот предмет?", MessageBoxButtons.YesNo);
            // The item is captured now, so changing the selection while the dialog is open does
            // not change what is bought.
            StartCoroutine(DecideBuyItem(MessageBox.Show(confirm, false), selectedItem));
        }
        SoundPlayer.PlaySound("ButtonClick");
    }

    public void ShowItemInfo(Item item)
    {
        AssertUtils.NotNull(item, "item");

        // selectedItem must be set before HighlightActiveSlot, which reads its Id.
        DisplayIconInformation(item);

        selectedItem = item;

        descriptionLabel.Text = item.Description;
        nameLabel.Text = item.Name;
        HighlightActiveSlot();
        CheckBuyButton(item);
      
    }
    
    public void HideItemInfo()
    {
        selectedItem = null;
        descriptionLabel.Text = string.Empty;
        nameLabel.Text = string.Empty;
        buyButton.controlIsEnabled = false;
        // Returns every stat icon to the cache so no effects from the previous item stay visible.
        ResetIconsPosition();
    }

    void CheckBuyButton(Item item)
    {
        // Both currencies must cover the cost. With a balance of 5 real and 100 virtual, an item
        // costing 0 real and 150 virtual leaves the button disabled.
        if (Game.MyPet.Balance.Real >= item.Cost.Real && Game.MyPet.Balance.Virtual >= item.Cost.Virtual)
        {
            buyButton.controlIsEnabled = true;
        }
        else
        {
            buyButton.controlIsEnabled = false;
        }
    }

    IEnumerator DecideBuyItem(MessageBox mb, Item item)
    {
        // Polls once per frame until the dialog has an answer; any answer other than Yes sends
        // nothing.
        while (mb.Result == DialogResult.None)
        {
            yield return null;
        }

        if (mb.Result == DialogResult.Yes)
        {
            PhotonServer.Instance.GetStrategy<ShopStrategy>().BuyItem(item.Id);
        }

        yield break;
    }

    private void HighlightActiveSlot()
    {

        foreach (var itemView in itemViews)
        {
            // Matched by Id, so selectedItem must not be null here.
            if (itemView.Item.Id == this.selectedItem.Id)
            {
                itemView.Highlight(true);
            }
            else
            {
                itemView.Highlight(false);
            }
        }
     
    }

    void HighlightCategory(ShopGroupType groupType)
    {
        foreach (var groupButton in buttons)
        {
            // Only buttons whose type matches are toggled on.
            groupButton.Toggle(groupButton.type == groupType);
        }
    }

    void ShopStrategy_ShopItemsReceived(object sender, ShopItemsReceivedEventArgs e)
    {
        // Each id becomes an item through ItemsFactory. Rig items get their own tab, chest items
        // are sorted by category, and any other item or category is dropped.
        foreach (string id in e.ItemIds)
        {
            Item shopItem = ItemsFactory.GetItemByID(id);
            if (shopItem is RigItem)
            {
                rigItems.Add(shopItem);
            }
            else if (shopItem is ChestItem)
            {
                ChestItem chestItem = (ChestItem)shopItem;
                switch (chestItem.Category)
                {
                    case ChestCategory.Resources:
                        resourcesItems.Add(shopItem);
                        break;
                    case ChestCategory.Food:
                        foodItems.Add(shopItem);
                        break;
                    case ChestCategory.Recepies:
                        recipeItems.Add(shopItem);
                        break;
                    case ChestCategory.Mounts:
                        mountItems.Add(shopItem);
                        break;
                    case ChestCategory.Elixirs:
                        elixirItems.Add(shopItem);
                        break;                   
                    default:
                        break;
                }
            }
        }
        // The rig tab is shown after sorting, whichever tab was open before.
        this.HighlightCategory(ShopGroupType.RigItems);
        FillShopList(rigItems);
    }

    void FillShopList(IList<Item> items)
    {
        shopList.ClearList(true);
        itemViews.Clear();

        int index = 0;
        // Slots are created until at least slotsCount positions exist and every item has one. Each
        // slot prefab may hold several ShopItemView entries, and each entry takes one index.
        // Example: with slotsCount 10, two views per slot and 13 items, seven slots are made and
        // the last view stays empty. The prefab must contain a ShopItemView, or index never grows.
        while (index < slotsCount || index < items.Count)
        {
            GameObject slotObject = Instantiate(itemPrefab) as GameObject;
            ShopItemView[] views = slotObject.GetComponentsInChildren<ShopItemView>();
            for (int i = 0; i < views.Length; i++ )
            {
                if (index < items.Count)
                {
                    // Needs a prefab named by the item's Id in the Items folder of Resources.
                    GameObject itemObject = (GameObject)Instantiate(Resources.Load("Items/" + items[index].Id));
                    itemObject.transform.parent = views[i].iconPivot;
                    // A z of -1 places the icon in front of its slot.
                    itemObject.transform.localPosition = new Vector3(0, 0, -1.0f);
                    ItemView itemView = itemObject.GetComponent<ItemView>();
                    itemView.Item = ItemsFactory.GetItemByID(items[index].Id);
                    views[i].Item = itemView.Item;
                    
                    if (index == 0)
                    {
                        HighlightActiveSlot();
                    }
                    

                    itemView.ScrollListContainer = shopList;
					itemView.IncludeTextInAutoCollider = false;
                    itemView.IsDraggable = false;

                    // Sends taps on this icon back to ShowItemInfo through ShopItemStrategy.
                    itemView.DropStrategy = new ShopItemStrategy(this);

                    views[i].Setup();
                    itemViews.Add(views[i]);

                    index++;
                }
                else
                {
                    index++;
                }
            }
            // The slot is added even when all its views are empty, which pads the list to
            // slotsCount.
            shopList.AddItem(slotObject);
        }
    }

    void ShopStrategy_ItemBought(object sender, renbeMex.iPet.Client.Networking.ItemBoughtEventArgs e)
    {
        // The pet gets the bought item and the balance sent by the server, and the save uses the
        // server timestamp.
        Game.MyPet.AddItem(e.Item);
        Game.MyPet.SetBalance(e.Balance);
        SavesManager.SavePet(e.ServerTimestamp);
        // Rechecked against the new balance, so a repeat purchase again needs enough funds; with
        // the selection cleared meanwhile there is nothing to recheck.
        if (selectedItem != null)
        {
            CheckBuyButton(selectedItem);
        }
        
        string message = string.Empty;

        // Virtual cost takes precedence in the message; an item that costs nothing in both
        // currencies leaves the message empty.
        if (e.Item.Cost.Virtual > 0)
        {
            message = string.Format("Вы купили {0} за {1} золотых монет!", e.Item.Name, e.Item.Cost.Virtual);
        }
        else if (e.Item.Cost.Real > 0)
        {
            message = string.Format("Вы купили {0} за {1} лирков!", e.Item.Name, e.Item.Cost.Real);
        }
        // Logs a page named Shop.Buy followed by the item Id.
        GoogleAnalyticsHelper.Instance.LogPage("Shop.Buy." + e.Item.Id);

        MessageBoxInfo info = new MessageBoxInfo(message, false, null);
        MessageBox.Show(info, true);
    }

    void ShopStrategy_ImpossibleBuyItem(object sender, System.EventArgs e)
    {
        MessageBoxInfo info = new MessageBoxInfo("Вы не можете купить этот предмет.", false, null);
        MessageBox.Show(info, false);
    }

    void DisplayIconInformation(Item item)
    {
        leftGroupCount = 0;
        rightGroupCount = 0;
        ResetIconsPosition();
        // Zero-valued effects and unknown keys are skipped. Stat effects go to the left and stone
        // effects to the right; MaxEnergy and Energy share the energy icon.
        foreach (var effect in item.Effects)
        {
            if (effect.Value != 0)
            {
                switch (effect.Key)
                {
                    case "Health":
                        RemoveIconFromCache(healthInfo, effect.Value, IconSide.Left);
                        break;
                    case "Attack":
                        RemoveIconFromCache(attackInfo, effect.Value, IconSide.Left);
                        break;
                    case "Defence":
                        RemoveIconFromCache(defenceInfo, effect.Value, IconSide.Left);
                        break;
                    case "MaxEnergy":
                    case "Energy":
                        RemoveIconFromCache(energyInfo, effect.Value, IconSide.Left);
                        break;
                    case "RedStones":
                        RemoveIconFromCache(redInfo, effect.Value, IconSide.Right);
                        break;
                    case "BlueStones":
                        RemoveIconFromCache(blueInfo, effect.Value, IconSide.Right);
                        break;
                    case "GreenStones":
                        RemoveIconFromCache(greenInfo, effect.Value, IconSide.Right);
                        break;
                }
            }
        }
    }

    void SetTextToChildObject(Transform parent, int value)
    {
        Transform child = parent.GetChild(0);
        if (child != null)
        {
            SpriteText text = child.GetComponent<SpriteText>();
            if (text != null)
            {
                // A value of 5 shows as "+ 5".
                text.Text = string.Format("+ {0}", value);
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

    void ResetIconsPosition()
    {
        MoveIconToCahce(attackInfo);
        MoveIconToCahce(defenceInfo);
        MoveIconToCahce(energyInfo);
        MoveIconToCahce(healthInfo);
        MoveIconToCahce(redInfo);
        MoveIconToCahce(greenInfo);
        MoveIconToCahce(blueInfo);
    }

    void MoveIconToCahce(Transform obj)
    {
        // Parks the icon under cache at zero offset until an item needs it again.
        obj.parent = cache;
        obj.localPosition = Vector3.zero;
    }

    void RemoveIconFromCache(Transform obj, int value, IconSide side)
    {
        // Each side has three slots; a fourth icon for a side only logs a warning and stays in the
        // cache.
        if (side == IconSide.Left && leftGroupCount >= 3 || side == IconSide.Right && rightGroupCount >= 3)
        {
            Debug.LogWarning("There is no enough slot's to display item's effects");
            return;
        }
        if (side == IconSide.Left)
        {
            
            obj.parent = leftIconPositions[leftGroupCount];
            leftGroupCount++; 
        }
        else if (side == IconSide.Right)
        {
            obj.parent = rightIconPositions[rightGroupCount];
            rightGroupCount++;
        }
        obj.localPosition = Vector3.zero;

        SetTextToChildObject(obj, value);

    }

    enum IconSide { Right, Left }
}
