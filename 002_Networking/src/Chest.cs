/*
 * Keeps one chest slot per distinct item id, each with a stack count. AddItem adds to an existing
 * stack with the same id or appends a new slot. RemoveItem takes one unit off a stack and drops
 * the slot when only one was left. Both methods update the list first and then raise ChestChanged
 * with the action, id and count. HasItem and GetElixirs only read the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class Chest
{
    private List<ChestSlot> slots;

    public Chest()
    {
        this.slots = new List<ChestSlot>();
    }

    public event EventHandler<ChestChangedEventArgs> ChestChanged;

    public ChestSlot AddItem(ChestItem item, int count)
    {
        foreach (var chestSlot in slots)
        {
            // Slots are matched by item id rather than by reference, so separate clones of the
            // same item stack together. For example, a stack of 5 plus a count of 3 becomes 8.
            if (chestSlot.ChestItem.Id == item.Id)
            {
                chestSlot.ItemsCount += (short)count;
                iPetLogger.Log(iPetLogger.LogTypes.Domain, "Item \"{0}\" added to chest.", item.Name);
                this.OnChestChanged(new ChestChangedEventArgs { Action = ChestAction.Add, Count = count, Id = item.Id });
                return chestSlot;
            }
        }

        ChestSlot slot = new ChestSlot();
        slot.ChestCategory = item.Category;
        slot.ChestItem = item;
        slot.ItemsCount = (short)count;
        slots.Add(slot);

        iPetLogger.Log(iPetLogger.LogTypes.UI, "Item \"{0}\" added to chest.", item.Name);
        this.OnChestChanged(new ChestChangedEventArgs { Action = ChestAction.Add, Count = count, Id = item.Id });
        return slot;
    }

    public void RemoveItem(ChestItem item)
    {
        foreach (var chestSlot in slots)
        {
            if (chestSlot.ChestItem != null && chestSlot.ChestItem.Id == item.Id)
            {
                // A stack of 3 drops to 2, while a stack of 1 or less removes the whole slot.
                // Removing from the list inside the foreach is only possible because the method
                // returns right after, before the enumerator advances.
                if (chestSlot.ItemsCount > 1)
                {
                    chestSlot.ItemsCount -= 1;
                }
                else
                {
                    slots.Remove(chestSlot);
                }

                // An id with no matching slot falls through the loop, so nothing changes and no
                // event is raised.
                iPetLogger.Log(iPetLogger.LogTypes.Domain, "Item \"{0}\" removed from chest.", item.Name);

                this.OnChestChanged(new ChestChangedEventArgs { Action = ChestAction.Remove, Count = 1, Id = item.Id });
                return;
            }
        }
    }

    public bool HasItem(ChestItem item)
    {
        foreach (var chestSlot in slots)
        {
            if (chestSlot.ChestItem.Id == item.Id)
            {
                return true;
            }
        }

        return false;
    }

    public IList<ChestSlot> GetElixirs()
    {
        IList<ChestSlot> result = new List<ChestSlot>();

        foreach (var chestSlot in this.slots)
        {
            // The type test also matches any subclass of ElixirItem.
            if (chestSlot.ChestItem is ElixirItem)
            {
                result.Add(chestSlot);
            }
        }

        return result;
    }

    [Watchable]
    public List<ChestSlot> Slots
    {
        get { return this.slots; }
    }

    protected virtual void OnChestChanged(ChestChangedEventArgs args)
    {
        // The event is skipped when no handler is subscribed.
        if (ChestChanged != null)
        {
            ChestChanged(this, args);
        }
    }
}
