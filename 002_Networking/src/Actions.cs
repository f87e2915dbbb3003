/*
 * Plain data records describing one inventory change: the item id, where it comes from and its old
 * index, with a new index added for moves.
 */
using renbeMex.iPet.Common.DataContracts;

public class DeleteAction : InventoryAction
{
}

public class InventoryAction
{
    public int OldIndex { get; set; }

    public string ItemID { get; set; }

    public InventoryItemSource Source { get; set; }
}

public class MoveAction : InventoryAction
{
    public int NewIndex { get; set; }
}

public class MoveFromAction : MoveAction
{
}
