/*
 * Holds an ordered list of bag slots and places rig items into them. The constructor and AddSlots
 * both append slots whose Index equals their position in the list, so AddRig(rig, index) can reach
 * a slot through the list indexer. The parameterless AddRig finds the first empty slot and passes
 * its Index to that overload. Items, ItemsInSlots and GetItemOfType only read the slots and never
 * change them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class Bag
{
    #region Instance Management

    private List<BagSlot> bagSlots;

    public Bag(int capacity)
    {
        this.bagSlots = new List<BagSlot>();

        // Each new slot gets an Index equal to its list position, which AddRig(rig, index) relies
        // on.
        for (short i = 0; i < capacity; i++)
        {
            this.bagSlots.Add(new BagSlot { RigItem = null, Index = i });
        }
    }

    #endregion

    #region Interface Implementation

    [Watchable]
    public int CurrentCapacity
    {
        get
        {
            return this.bagSlots != null ? this.bagSlots.Count : 0;
        }
    }

    [Watchable]
    public List<RigItem> Items
    {
        get
        {
            List<RigItem> itemsInBag = new List<RigItem>();

            foreach (BagSlot slot in this.bagSlots)
            {
                if (slot.RigItem != null)
                {
                    itemsInBag.Add(slot.RigItem);
                }
            }

            return itemsInBag;
        }
    }

    [Watchable]
    public List<BagSlot> BagSlots
    {
        get 
        {
            return this.bagSlots;
        }
    }
    
    public List<ItemInSlot> ItemsInSlots
    {
        get
        {
            List<ItemInSlot> itemsInBag = new List<ItemInSlot>();

            // Builds one entry per slot, empty slots included, and gives empty slots an empty ID.
            // For example, 3 slots with a rig only in slot 1 give an entry with the rig's id at
            // Index 1 and empty IDs at 0 and 2.
            for (int i = 0; i < this.bagSlots.Count; i++)
            {
                ItemInSlot itemInSlot = new ItemInSlot();
                
                itemInSlot.Index = this.bagSlots[i].Index;
                itemInSlot.Proccesed = false;
                itemInSlot.ID = this.bagSlots[i].RigItem != null ? this.bagSlots[i].RigItem.Id : String.Empty;

                itemsInBag.Add(itemInSlot);
            }

            return itemsInBag;
        }
    }

    public BagSlot AddRig(RigItem rig, int index)
    {
        // An index at or past Count returns null, while a negative index reaches the list indexer
        // and throws. Any rig already in the slot is overwritten without being returned.
        if (this.bagSlots.Count > index && this.bagSlots[index] != null)
        {
            bagSlots[index].RigItem = rig;
            // The rig keeps a back-reference to the slot that holds it.
            rig.Slot = bagSlots[index];
            return bagSlots[index];
        }

        return null;
    }

    public void AddSlots(int count)
    {
        // For example, 4 slots plus a count of 2 appends slots with Index 4 and 5, and a count of
        // zero or less adds none.
        int targetCount = this.bagSlots.Count + count;
        for (short i = Convert.ToInt16(this.bagSlots.Count); i < targetCount; i++)
        {
            this.bagSlots.Add(new BagSlot{ Index = i, RigItem = null });
        }
    }

    public BagSlot AddRig(RigItem rig)
    {
        foreach (BagSlot slot in bagSlots)
        {
            if (slot.RigItem == null)
            {
                // Because Index equals list position, this fills the first empty slot. When every
                // slot is full, the loop ends and the method returns null.
                return this.AddRig(rig, slot.Index);
            }
        }

        return null;
    }

    public RigItem GetItemOfType(RigType rigType)
    {
        RigItem rigOUT = null;

        // The loop does not stop at a match, so if several rigs share the type, the one in the
        // highest slot is returned.
        foreach (BagSlot slot in bagSlots)
        {
            if (slot.RigItem != null && slot.RigItem.RigType == rigType)
            {
                rigOUT = slot.RigItem;
            }
        }

        return rigOUT;
    }

    #endregion
}
