/*
 * Runs crafting in the lab. It moves item views between the pet's chest and the CraftTable, checks
 * a pair against the crafting rules and the pet's energy, and sends the request through
 * LabStrategy. The two items and the energy cost are kept in fields until the server answers
 * through the CraftingItem event, which is handled only while enabled. The answer deducts energy,
 * adds the item and any new recipe, saves the pet, removes both items from the table and shows a
 * message. Crafting state is cleared at the start of every request and after every reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LabCraftingController : BaseItemController
{
    private static CraftingConfig craftConfig;

    public CraftTable Table;
    public CraftNotification Notification;
    public Vector2 ItemSize;
    public DateTime? SaveTime;
    public CraftRecipesController CraftRecipesController;
    private ItemView craftingItem1;
    private ItemView craftingItem2;
    private int resultEnergy;

    private void OnEnable()
    {
        LabStrategy.CraftingItem += LabStrategy_CraftingItem;
    }

    private void OnDisable()
    {
        LabStrategy.CraftingItem -= LabStrategy_CraftingItem;
    }

    #region Unity events

    private void Start()
    {
        // Throws if the shared static config cannot be loaded. Then it builds the recipe list and
        // opens the inventory on the chest with a strategy that calls back into this controller.
        TryLoadCraftingConfig();
        CraftRecipesController.CreateRecipes();

        InventoryView.Instance.Initialize(Game.MyPet.Chest, new CraftItemStrategy(this));
    }

    #endregion
    /// <summary>
    /// Returns true only when the request was sent. The outcome arrives later in
    /// LabStrategy_CraftingItem.
    /// </summary>
    public bool CraftItem(ItemView items1, ItemView items2)
    {
        ClearCraftingData();

        return TryCraftItem(items1, items2);
    }

    public void MoveItemFromTableToInventory(ItemView craftItem)
    {
        // Puts one unit of the item back into the chest, then removes the view from the table,
        // which destroys it.
        var chestItem = (ChestItem) craftItem.Item;
        craftItem.IsDraggable = false;
        iTween.MoveTo(craftItem.gameObject, iTween.Hash("position",
                                                        new Vector3(transform.position.x, transform.position.y, 0),
                                                        "time", 0.2f,
                                                        "easetype", "linear"));

        Game.MyPet.Chest.AddItem(chestItem, 1);
        Table.RemoveItem(craftItem);
    }

    public void MoveItemFromInventoryToTable(ItemView craftItem)
    {
        var chestItem = (ChestItem) craftItem.Item;
        Game.MyPet.Chest.RemoveItem(chestItem);
        Table.AddItem(craftItem);
    }

    public void ReturnAllItemFromTableToInventory()
    {
        // Always takes index 0, because each move removes that entry from the table's list. The
        // loop ends when the table is empty.
        while (Table.ItemsCount > 0)
        {
            var itemView = Table[0];
            MoveItemFromTableToInventory(itemView);
        }
    }

    private static void TryLoadCraftingConfig()
    {
        if (craftConfig == null)
        {
            craftConfig = ConfigReader.LoadCraftingConfig();
            if (craftConfig == null)
            {
                throw new InvalidOperationException("Crafting config not loaded");
            }
        }
    }

    private void ClearCraftingData()
    {
        craftingItem1 = null;
        craftingItem2 = null;
        resultEnergy = 0;
    }

    private bool TryCraftItem(ItemView item1, ItemView item2)
    {
        var ids = new List<string> { item1.Item.Id, item2.Item.Id };

        var rule = craftConfig.FindRule(ids);

        if (rule != null)
        {
            // Energy must be strictly greater than the cost. With a cost of 10 and energy of 10,
            // the request is refused and a not-enough-energy message shows the cost.
            if (Game.MyPet.Energy > rule.Energy)
            {
                // If no LabStrategy is registered, nothing is stored and the method returns false
                // without a message.
                if (PhotonServer.Instance.GetStrategy<LabStrategy>() != null)
                {
                    PhotonServer.Instance.GetStrategy<LabStrategy>().TryCraftItem(ids, rule.ResultItemId);
                    craftingItem1 = item1;
                    craftingItem2 = item2;
                    resultEnergy = rule.Energy;
                    return true;
                }
            }
            else
            {
                var messageBoxInfo = new MessageBoxInfo(string.Format("Недостаточно энергии. Необходимо более {0}", rule.Energy), false, null);
                MessageBox.Show(messageBoxInfo, false);
            }   
        }

        return false;
    }

    /// <summary>
    /// Only a ChestItem result applies changes. The energy deducted is the cost stored when the
    /// request was sent. Any other result just clears the crafting state.
    /// </summary>
    private void LabStrategy_CraftingItem(object sender, CraftItemReceivedEventArgs e)
    {
        var item = e.Item;
        if (item is ChestItem)
        {
            Game.MyPet.Energy -= resultEnergy;
            Game.MyPet.AddItem(item);

            if (e.Recipe != null)
            {
                Game.MyPet.AddRecipe(e.Recipe);
            }

            // Saves using the server's timestamp from the reply.
            SavesManager.SavePet(e.ServerTimestamp);
            
            Table.RemoveItem(craftingItem1);            
            Table.RemoveItem(craftingItem2);

            var messageBox = new MessageBoxShare("Поздравляем, вы создали", string.Empty, e.Item, 0, 0, false);
            MessageBox.Show(messageBox, true);
        }
        
        ClearCraftingData();
    }
}
