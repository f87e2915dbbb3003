/*
 * Checks the rigging panel's comparison of old and new slot states directly on InventoryUtility,
 * and drives the house (J9) and rigging (J10) screens through PlayerSteps commands against a
 * GameServer running in the same process. Each scenario starts with Enter, which creates a user,
 * writes items into the server-side account under server.Sync, restarts and logs in through the
 * UI. The assertions then check both the client's Game.MyPet and the server's account. Dispose
 * calls Unhook after each test.
 */
extern alias Stand;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using renbeMex.iPet.Common.DataContracts;
using Stand::GameServer;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static PlayerSteps;

/// <summary>
/// The rigging panel's state comparison (InventoryUtility -> Move/MoveFrom/Delete actions), and J9
/// (house) and J10 (rigging) through the player against the stand-in server in-process.
/// </summary>
public class HouseTests : IDisposable
{
    /// <summary>
    /// One server is shared by every test in the class; it is created when the class is first used.
    /// </summary>
    private static readonly Server server = Serve(0);

    public void Dispose()
    {
        Unhook();
    }

    /// <summary>
    /// A new user whose pet has the items (rig items in the bag) logs in and is in the house.
    /// </summary>
    private static Account Enter(params string[] items)
    {
        // The second Restart comes after the items are written, so the login that follows starts
        // from an account that already has them.
        Restart(server, null);
        var name = NewPet();
        var account = server.Accounts.First(a => a.Username == name);
        lock (server.Sync)
        {
            foreach (var id in items)
            {
                // Ids starting with "rig_" go into the rig items; all others go into the chest.
                account.AddItem(id, id.StartsWith("rig_") ? "RigItems" : "ChestItems");
            }
            account.Touch();
        }
        Restart(server, null);
        Run("type loginEmail " + name + "@mail.ru", "type loginPass 123", "tap ServerLogin");
        // Waits until the house scene is loaded and the pet's chest or bag holds something, which
        // shows the items have arrived.
        Until(() => Application.loadedLevelName == "House_Room00" && Game.MyPet != null && Game.MyPet.Chest.Slots.Count + Game.MyPet.Bag.Items.Count > 0);
        Run("wait 2");
        return account;
    }

    /// <summary>
    /// Sorts by slot index and joins the entries as "id@slot", e.g. "rig_boots@3,rig_cap@5".
    /// </summary>
    private static string Ids(IEnumerable<RigItemDTO> items)
    {
        return string.Join(",", items.OrderBy(r => r.SlotIndex).Select(r => r.Id + "@" + r.SlotIndex));
    }

    [Fact]
    public void J9_HouseTabsFeedingMountingAndDoor()
    {
        var account = Enter("food_apple", "food_apple", "mount_lamp", "mount_flower", "mount_vase", "mount_picture", "res_wood");
        Run("tap 1");
        // Tab 1 is the food tab: it shows the apple and not the wood, and tab 0 shows the reverse.
        Assert.Equal((int)ChestCategory.Food, InventoryView.Instance.activeTab);
        Assert.NotNull(GameObject.Find("food_apple(Clone)"));
        Assert.Null(GameObject.Find("res_wood(Clone)"));
        Run("tap 0");
        Assert.NotNull(GameObject.Find("res_wood(Clone)"));
        Assert.Null(GameObject.Find("food_apple(Clone)"));

        // Four mounts scroll a page right and back; scrolling an empty tab does nothing.
        var console = Console.Out;
        var screen = new StringWriter();
        Console.SetOut(screen);
        Run("tap 3", "tap ScrollRightButton", "tap ScrollLeftButton", "tap 4", "tap ScrollRightButton", "wait 2");
        Console.SetOut(console);
        // The captured output must print "item 3" before a later "item 0", and no exception may
        // have been printed.
        Assert.Matches(@"item 3\s[\s\S]*item 0\s", screen.ToString());
        Assert.DoesNotContain("[exception]", screen.ToString());

        // Energy is lowered first so that the apple's 10 fits under the maximum. On the server,
        // the apple count drops from 2 to 1.
        Game.MyPet.Energy -= 20;
        int hungry = Game.MyPet.Energy;
        Run("tap 1", "drag food_apple(Clone) pet");
        Until(() => Game.MyPet.Energy == hungry + 10);
        Assert.Equal(1, account.ChestItem("food_apple").ItemsCount);

        Run("tap 3", "drag mount_lamp(Clone) RoomSlot1", "wait 10");
        // The drop on slot 1 was refused, so the server's house is still empty after waiting.
        Assert.Empty(account.Pet.House);
        Run("drag mount_lamp(Clone) RoomSlot0");
        Until(() => RoomView.Instance.GetHouseSlotView(0).Item != null);
        // The server places the lamp in room 0, slot 0, and removes it from the chest.
        Assert.Equal("mount_lamp@0/0", string.Join(",", account.Pet.House.Select(h => h.Id + "@" + h.RoomIndex + "/" + h.SlotIndex)));
        Assert.Null(account.ChestItem("mount_lamp"));

        Run("tap Door");
        Until(() => Application.loadedLevelName == "House_Room01" && RoomView.Instance != null);
        Run("wait 2");
        // Room 1 has its own slots, so its slot 0 is empty. Coming back shows the lamp again in
        // room 0.
        Assert.Null(RoomView.Instance.GetHouseSlotView(0).Item);
        Run("tap Door");
        Until(() => Application.loadedLevelName == "House_Room00" && RoomView.Instance != null);
        Run("wait 2");
        var slot = RoomView.Instance.GetHouseSlotView(0);
        Assert.Equal("mount_lamp", slot.Item.Id);

        Run("hold RoomSlot0 1", "wait 10");
        // A one-second hold is too short to take the mount down; a 1.6-second hold returns it to
        // the chest.
        Assert.NotNull(slot.Item);
        Run("hold RoomSlot0 1.6");
        Until(() => slot.Item == null && !account.Pet.House.Any());
        Assert.Equal(1, account.ChestItem("mount_lamp").ItemsCount);
    }

    [Fact]
    public void J10_RiggingDragsRecalculateStatsAndCloseSendsTheChanges()
    {
        var account = Enter("rig_cap", "rig_glasses", "rig_boots", "rig_shirt");
        var pet = Game.MyPet;
        int defence = (int)pet.DefenceWithEffects, attack = (int)pet.AttackWithEffects;
        Run("tap ShowInventory", "drag Кепка RigSlot0", "drag Очки RigSlot1");
        Assert.Equal("rig_cap,rig_glasses", string.Join(",", pet.Rigging.AssignedItems.Select(r => r.Id)));
        // The drop puts the highlighted slots back to their normal colour.
        var rigging = (RiggingView)Object.FindObjectOfType(typeof(RiggingView));
        Assert.All(rigging.RigSlotViews, v => Assert.Equal(new Color(1f, 0.914f, 0.655f), v.renderer.material.color));
        // Both dragged items together add 2 Defence and 2 Attack over the values read before
        // dressing.
        Assert.Equal(defence + 2, (int)pet.DefenceWithEffects);
        Assert.Equal(attack + 2, (int)pet.AttackWithEffects);
        Run("drag Кепка recyclebin");
        // Dropping an assigned item on the recycle bin leaves the rigging unchanged.
        Assert.Equal("rig_cap,rig_glasses", string.Join(",", pet.Rigging.AssignedItems.Select(r => r.Id)));

        Run("drag Ботинки Футболка", "wait 30");
        // A swap in the bag dresses the preview in neither item.
        var preview = rigging.petPosition.GetComponentInChildren<PetView>();
        Assert.DoesNotContain(pet.Bag.Items, preview.IsDressed);
        Run("drag Кепка Slot#5", "wait 30");
        // Moving the cap to bag slot 5 takes off its Defence and appends it to the bag order.
        Assert.Equal(defence, (int)pet.DefenceWithEffects);
        Assert.Equal("rig_shirt,rig_boots,rig_cap", string.Join(",", pet.Bag.Items.Select(r => r.Id)));

        Run("drag Футболка recyclebin", "tap RecycleNoButton", "wait 30");
        // Answering No keeps the item in bag slot 2.
        Assert.Equal("rig_shirt", pet.Bag.BagSlots[2].RigItem.Id);
        Run("drag Футболка recyclebin", "tap RecycleYesButton", "wait 30");
        Assert.Equal("rig_boots,rig_cap", string.Join(",", pet.Bag.Items.Select(r => r.Id)));
        // The server's bag still holds the state from login, because the changes are only sent
        // when the panel closes.
        Assert.Equal("rig_cap@0,rig_glasses@1,rig_boots@2,rig_shirt@3", Ids(account.Pet.Bag));

        Run("tap CloseInventory");
        // After closing, the server has the bag and rigging that resulted from the swap, the move
        // and the deletion.
        Until(() => Ids(account.Pet.Bag) == "rig_boots@3,rig_cap@5");
        Assert.Equal("rig_glasses@1", Ids(account.Pet.Rigging));
    }
    // ---- Rig state comparison: slots are comma-separated item ids, "" an empty slot ----

    private static List<ItemInSlot> Slots(string ids)
    {
        // Empty entries stay as slots with an empty id, each keeping its position as its index.
        return ids.Split(',').Select((id, i) => new ItemInSlot { ID = id, Index = i }).ToList();
    }

    [Theory]
    [InlineData("cap,", ",,,", "cap,", ",,,", "")]
    [InlineData("crown,boots", "cap,,,", "cap,boots", "crown,,,", "MoveFrom Rigging cap 0>0;MoveFrom Bag crown 0>0")]
    [InlineData("glasses,boots", ",,,", "boots,glasses", ",,,", "Move Bag boots 1>0;Move Bag glasses 0>1")]
    [InlineData("cap,cap,", ",,,", "cap,,cap", ",,,", "Move Bag cap 1>2")]
    [InlineData("cap,boots", "shirt,,,", "cap,", ",,,", "Delete Bag boots 1;Delete Rigging shirt 0")]
    public void ComparisonGivesTheActionsFromOldToNewState(string oldBag, string oldRig, string newBag, string newRig, string expected)
    {
        // InventoryUtility keeps its states and actions statically, so each case clears them
        // before saving its own.
        InventoryUtility.ClearRigStates();
        InventoryUtility.SaveRigOldState(Slots(oldBag), Slots(oldRig));
        InventoryUtility.SaveRigNewState(Slots(newBag), Slots(newRig));
        InventoryUtility.CompareRigInventoryStates();

        var actions = InventoryUtility.MoveActions.Select(a => "Move " + a.Source + " " + a.ItemID + " " + a.OldIndex + ">" + a.NewIndex)
            .Concat(InventoryUtility.MoveFromActions.Select(a => "MoveFrom " + a.Source + " " + a.ItemID + " " + a.OldIndex + ">" + a.NewIndex))
            .Concat(InventoryUtility.DeleteActions.Select(a => "Delete " + a.Source + " " + a.ItemID + " " + a.OldIndex));
        // Actions are listed as all Moves, then all MoveFroms, then all Deletes, whatever order
        // they were produced in. In the cap,cap case, only the second cap is reported as moving,
        // 1>2.
        Assert.Equal(expected, string.Join(";", actions));
    }
}
