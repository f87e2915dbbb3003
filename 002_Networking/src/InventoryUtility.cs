using System.Collections.Generic;
using renbeMex.iPet.Common.DataContracts;

/// <summary>
/// Keeps the bag and rigging as they were when the rigging panel opened and as they are when it
/// closes, and turns the difference into the actions the server applies.
/// </summary>
public static class InventoryUtility
{
    private static List<ItemInSlot> oldBag;
    private static List<ItemInSlot> oldRig;
    private static List<ItemInSlot> newBag;
    private static List<ItemInSlot> newRig;

    /// <summary>
    /// Items moved to another slot of the same container.
    /// </summary>
    public static List<MoveAction> MoveActions { get; private set; }

    /// <summary>
    /// Items moved out of Source into the other container.
    /// </summary>
    public static List<MoveFromAction> MoveFromActions { get; private set; }

    /// <summary>
    /// Items gone from both containers.
    /// </summary>
    public static List<DeleteAction> DeleteActions { get; private set; }

    public static void ClearRigStates()
    {
        oldBag = oldRig = newBag = newRig = null;
        MoveActions = new List<MoveAction>();
        MoveFromActions = new List<MoveFromAction>();
        DeleteActions = new List<DeleteAction>();
    }

    public static void SaveRigOldState(List<ItemInSlot> bag, List<ItemInSlot> rig)
    {
        oldBag = bag;
        oldRig = rig;
    }

    public static void SaveRigNewState(List<ItemInSlot> bag, List<ItemInSlot> rig)
    {
        newBag = bag;
        newRig = rig;
    }

    /// <summary>
    /// Items left in their slots give no action. Every other new item is matched to an old one of
    /// the same id, first in its own container (MoveAction), then in the other (MoveFromAction,
    /// Source = where it was); old items left unmatched give DeleteActions.
    /// </summary>
    public static void CompareRigInventoryStates()
    {
        MoveActions = new List<MoveAction>();
        MoveFromActions = new List<MoveFromAction>();
        DeleteActions = new List<DeleteAction>();

        MarkUnmoved(oldBag, newBag);
        MarkUnmoved(oldRig, newRig);
        FindMoves(newBag, oldBag, oldRig, InventoryItemSource.Bag, InventoryItemSource.Rigging);
        FindMoves(newRig, oldRig, oldBag, InventoryItemSource.Rigging, InventoryItemSource.Bag);
        FindDeletes(oldBag, InventoryItemSource.Bag);
        FindDeletes(oldRig, InventoryItemSource.Rigging);
    }

    private static void MarkUnmoved(List<ItemInSlot> oldState, List<ItemInSlot> newState)
    {
        for (int i = 0; i < newState.Count && i < oldState.Count; i++)
        {
            if (!newState[i].IsEmpty && newState[i].ID == oldState[i].ID)
            {
                newState[i].Proccesed = true;
                oldState[i].Proccesed = true;
            }
        }
    }

    private static void FindMoves(List<ItemInSlot> newState, List<ItemInSlot> sameOld, List<ItemInSlot> otherOld, InventoryItemSource same, InventoryItemSource other)
    {
        foreach (ItemInSlot item in newState)
        {
            if (item.IsEmpty || item.Proccesed)
            {
                continue;
            }

            ItemInSlot from = FindUnprocessed(sameOld, item.ID);
            if (from != null)
            {
                MoveActions.Add(new MoveAction { ItemID = item.ID, Source = same, OldIndex = from.Index, NewIndex = item.Index });
            }
            else
            {
                from = FindUnprocessed(otherOld, item.ID);
                if (from == null)
                {
                    continue;
                }
                MoveFromActions.Add(new MoveFromAction { ItemID = item.ID, Source = other, OldIndex = from.Index, NewIndex = item.Index });
            }
            from.Proccesed = true;
            item.Proccesed = true;
        }
    }

    private static ItemInSlot FindUnprocessed(List<ItemInSlot> state, string id)
    {
        foreach (ItemInSlot item in state)
        {
            if (!item.Proccesed && item.ID == id)
            {
                return item;
            }
        }

        return null;
    }

    private static void FindDeletes(List<ItemInSlot> oldState, InventoryItemSource source)
    {
        foreach (ItemInSlot item in oldState)
        {
            if (!item.IsEmpty && !item.Proccesed)
            {
                DeleteActions.Add(new DeleteAction { ItemID = item.ID, Source = source, OldIndex = item.Index });
            }
        }
    }
}
