/*
 * Wearable item with a rig type, a list of prefabs indexed by body id, and the slot it currently
 * occupies. GetPrefab reads Prefabs by position, so an out-of-range body id makes the list throw.
 * A clone refers to the same Slot and Prefabs list as the item it was copied from.
 */
using System.Collections.Generic;

public class RigItem : Item
{
    public RigItem()
    {
    }

    protected RigItem(RigItem other) : base(other)
    {
        this.RigType = other.RigType;
        this.Slot = other.Slot;
        this.Prefabs = other.Prefabs;
    }

    [Watchable]
    public RigType RigType { get; set; }

    [Watchable]
    public Slot Slot { get; set; }

    public List<RigPrefab> Prefabs { get; set; }

    public string TargetSlotName { get; set; }

    public RigPrefab GetPrefab(int bodyId)
    {
        return this.Prefabs[bodyId];
    }

    override public object Clone()
    {
        return new RigItem(this);
    }
}
