/// <summary>
/// Chest slot that holds one chest item as a stack. ItemsCount is how many units the slot stands
/// for, and ChestCategory is set from the item when Chest creates the slot.
/// </summary>
public class ChestSlot : Slot
{
    public ChestCategory ChestCategory { get; set; }

    public ChestItem ChestItem 
    { 
        get
        {
            return (ChestItem)this.ItemInSlot;
        }

        set
        {
            this.ItemInSlot = value;
        }
    }

    public short ItemsCount { get; set; }
}
