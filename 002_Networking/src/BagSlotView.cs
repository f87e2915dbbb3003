/*
 * Handles a rig item dropped onto a bag slot. The dragged view is reparented to the slot, and item
 * and slot are linked both ways. The view then tweens into place, and the rigging view undresses
 * the item, unlocks slots and lays out the bag again.
 */
using System.Collections;
using UnityEngine;

public class BagSlotView : SlotView
{
    public BagSlot BagSlot
    {
        get { return (BagSlot)Slot; }
        set { Slot = value; }
    }

    public void OnEZDragDrop(EZDragDropParams param)
    {
        if (param.evt == EZDragDropEvent.DRAG_DROP)
        {
            var srcItemView = (ItemView)param.dragObj;
            RigItem item = (RigItem)srcItemView.Item;
            srcItemView.transform.parent = transform;
            BagSlot.RigItem = item;
            item.Slot = BagSlot;
            // Unlike RigSlotView, this makes no type or lock check, so every drop event that
            // reaches here is marked handled.
            param.dragObj.DropHandled = true;
            Hashtable hash = new Hashtable();
            // The tween target is the slot's own x and y with z one unit lower, moved over half a
            // second with exponential ease-out.
            hash.Add("position", new Vector3(transform.position.x, transform.position.y, transform.position.z - 1));
            hash.Add("easetype", iTween.EaseType.easeOutExpo);
            hash.Add("time", 0.5f);
            iTween.MoveTo(param.dragObj.gameObject, hash);
            RiggingView.UndressItem(item);
            RiggingView.UnlockSlots();
            RiggingView.RepositionBagItems();
        }        
    }    
}
