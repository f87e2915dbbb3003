/*
 * Equipment slot view that accepts a dropped rig item only when its RigType matches the slot's and
 * the slot is not locked. On success it links item and slot, reparents and tweens the view in, and
 * has the pet and rigging view update.
 */
using System.Collections;
using UnityEngine;

public class RigSlotView : SlotView
{
    public RigSlotView()
    {
    }

    public RigSlot RigSlot
    {
        get { return (RigSlot)Slot; }
        set { Slot = value; }
    }

    public void OnEZDragDrop(EZDragDropParams param)
    {
        if (param.evt == EZDragDropEvent.DRAG_DROP)
        {
            var srcItemView = (ItemView)param.dragObj;
            RigItem item = (RigItem)srcItemView.Item;
            // A mismatched type or a locked slot does nothing here, and DropHandled stays false.
            if (item.RigType == this.RigSlot.RigType && this.RigSlot.IsLocked == false)
            {
                this.RigSlot.RigItem = item;
                item.Slot = RigSlot;
                srcItemView.transform.parent = transform;
                Hashtable hash = new Hashtable();
                hash.Add("position", new Vector3(transform.position.x, transform.position.y, transform.position.z - 1));
                hash.Add("easetype", iTween.EaseType.easeOutExpo);
                hash.Add("time", 0.5f);
                iTween.MoveTo(param.dragObj.gameObject, hash);
                // Effects are recalculated after the slot holds the item and before DressItem
                // runs.
                Game.MyPet.RecalculateEffects();
                RiggingView.UnlockSlots();
                RiggingView.DressItem(item);
                RiggingView.RepositionBagItems();
                param.dragObj.DropHandled = true;
            }
        }
    }
}
