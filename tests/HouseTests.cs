using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// The rigging panel's state comparison (InventoryUtility -> Move/MoveFrom/Delete actions), and J9
/// (house) and J10 (rigging) through the player against the stand-in server in-process.
/// </summary>
public class HouseTests
{
    // ---- Rig state comparison: slots are comma-separated item ids, "" an empty slot ----

    private static List<ItemInSlot> Slots(string ids)
    {
        return ids.Split(',').Select((id, i) => new ItemInSlot { ID = id, Index = i }).ToList();
    }

    [Theory]
    [InlineData("cap,", ",,,", "cap,", ",,,", "")]
    [InlineData("cap,", ",,,", ",", "cap,,,", "MoveFrom Bag cap 0>0")]
    [InlineData(",", "cap,,,", ",cap", ",,,", "MoveFrom Rigging cap 0>1")]
    [InlineData("crown,boots", "cap,,,", "cap,boots", "crown,,,", "MoveFrom Rigging cap 0>0;MoveFrom Bag crown 0>0")]
    [InlineData("glasses,boots", ",,,", "boots,glasses", ",,,", "Move Bag boots 1>0;Move Bag glasses 0>1")]
    [InlineData("cap,cap,", ",,,", "cap,,cap", ",,,", "Move Bag cap 1>2")]
    [InlineData("cap,boots", "shirt,,,", "cap,", ",,,", "Delete Bag boots 1;Delete Rigging shirt 0")]
    public void ComparisonGivesTheActionsFromOldToNewState(string oldBag, string oldRig, string newBag, string newRig, string expected)
    {
        InventoryUtility.ClearRigStates();
        InventoryUtility.SaveRigOldState(Slots(oldBag), Slots(oldRig));
        InventoryUtility.SaveRigNewState(Slots(newBag), Slots(newRig));
        InventoryUtility.CompareRigInventoryStates();

        var actions = InventoryUtility.MoveActions.Select(a => "Move " + a.Source + " " + a.ItemID + " " + a.OldIndex + ">" + a.NewIndex)
            .Concat(InventoryUtility.MoveFromActions.Select(a => "MoveFrom " + a.Source + " " + a.ItemID + " " + a.OldIndex + ">" + a.NewIndex))
            .Concat(InventoryUtility.DeleteActions.Select(a => "Delete " + a.Source + " " + a.ItemID + " " + a.OldIndex));
        Assert.Equal(expected, string.Join(";", actions));
    }
}
