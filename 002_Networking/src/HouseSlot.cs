/*
 * A spot in a house room, identified by room index and index, that holds at most one chest item.
 * IsTaken is true while an item is placed, and Unmount empties the spot.
 */
using System;

public class HouseSlot
{
    public bool IsTaken
    {
        get
        {
            return this.Item != null;
        }
    }

    public HouseSlotType SlotType { get; set; }

    public int RoomIndex { get; set; }

    public int Index { get; set; }

    public ChestItem Item { get; set; }

    public void PlaceItem(ChestItem item)
    {
        // Placing an item overwrites the current one and does not compare against SlotType.
        this.Item = item;
    }

    public void Unmount()
    {
        this.Item = null;
    }

    public ChestItem GetItem()
    {
        return this.Item;
    }
}
