public class BagSlot : Slot
{
    [Watchable]
    public RigItem RigItem
    {
        get
        {
            return (RigItem)this.ItemInSlot;
        }

        set
        {
            this.ItemInSlot = value;
        }
    }
}
