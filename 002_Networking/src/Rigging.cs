/*
 * Holds the equipped rig slots, one per configured slot, each tied to a rig type. AddRig puts a
 * rig into the first slot whose type matches and replaces whatever was there. AssignedItems,
 * ItemsInSlots and GetItemOfType only read the slots.
 */
using System;
using System.Collections.Generic;

public class Rigging
{
    #region Instance Management

    private List<RigSlot> rigSlots;

    public Rigging(RigSlotsConfig cfg)
    {
        this.rigSlots = new List<RigSlot>();

        // The config is read by keys "0" through Count-1; for example, 3 entries are looked up
        // under keys 0, 1 and 2. Each slot's Index is its position in the list.
        for (short i = 0; i < cfg.slots.Count; i++)
        {
            RigSlot slot = new RigSlot { RigItem = null, RigType = cfg.slots[i.ToString()], Index = i };
            this.rigSlots.Add(slot);
        }
    }

    #endregion

    #region Interface Implementation

    public List<RigItem> AssignedItems
    {
        get 
        {
            List<RigItem> result = new List<RigItem>();

            foreach (RigSlot slot in this.rigSlots)
            {
                if (slot.RigItem != null)
                {
                    result.Add(slot.RigItem);
                }
            }

            return result;
        }
    }

    public List<RigSlot> RigSlots
    {
        get 
        {
            return this.rigSlots;
        }
    }

    public List<ItemInSlot> ItemsInSlots
    {
        get
        {
            // Produces the same shape as Bag.ItemsInSlots: one entry per slot, with an empty ID
            // where no rig is set.
            List<ItemInSlot> itemsInSlots = new List<ItemInSlot>();

            for (int i = 0; i < this.rigSlots.Count; i++)
            {
                ItemInSlot itemInSlot = new ItemInSlot();

                itemInSlot.Index = this.rigSlots[i].Index;
                itemInSlot.Proccesed = false;
                itemInSlot.ID = this.rigSlots[i].RigItem != null ? this.rigSlots[i].RigItem.Id : String.Empty;
                itemsInSlots.Add(itemInSlot);
            }

            return itemsInSlots;
        }
    }

    public void AddRig(RigItem rig)
    {
        AssertUtils.NotNull(rig, "rig");

        RigSlot slot = this.GetSlotOfType(rig.RigType);
        // When no slot has this type, the rig is not placed and its Slot is left unchanged.
        if (slot != null)
        {
            slot.RigItem = rig;
            rig.Slot = slot;
        }
    }

    public RigItem GetItemOfType(RigType rigType)
    {
        RigItem rigOUT = null;

        // The loop does not stop at a match, so the last match in slot order is returned.
        foreach (RigSlot slot in this.rigSlots)
        {
            if (slot.RigItem != null && slot.RigItem.RigType == rigType)
            {
                rigOUT = slot.RigItem;
            }
        }

        return rigOUT;
    }

    public RigSlot GetSlotOfType(RigType rigType)
    {
        // If the config lists a type twice, the first slot with that type is returned.
        foreach (RigSlot slot in this.rigSlots)
        {
            if (slot.RigType == rigType)
            {
                return slot;
            }
        }

        return null;
    }

    #endregion
}
