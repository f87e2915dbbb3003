/// <summary>
/// Item that can sit in the chest and in house slots. It adds a category, a house slot type and a
/// preview prefab name, and Clone copies them through the protected copy constructor.
/// </summary>
public class ChestItem : Item
{
    public ChestItem()
    {
        
    }

    protected ChestItem(ChestItem other) : base(other)
    {
        this.Category = other.Category;
        this.SlotType = other.SlotType;
        this.PreviewPrefab = other.PreviewPrefab;
    }

    public HouseSlotType SlotType { get; set; }

    public string PreviewPrefab { get; set; }

    [Watchable]
    public ChestCategory Category { get; set; }

    override public object Clone()
    {
        return new ChestItem(this);
    }
}
