/*
 * Drag-drop strategy for items on the rigging screen, both worn and in the bag. At DRAG_START it
 * remembers and clears the item's slot, shows the recycle bin for items not in a RigSlot, and
 * locks equipment slots the item can't enter. DRAG_DROP onto another item swaps the two when both
 * are in the bag. It also swaps when types match, the target slot is unlocked and the pet
 * validates the target item. DRAG_CANCEL puts the item back into the remembered slot, and both
 * swaps and restores end by unlocking slots and recalculating the pet's effects.
 */
using System.Collections;
using UnityEngine;

public class RiggingItemStrategy : IDroppable
{
    private const float TimeToMove = 0.5f;
    
    private RiggingView riggingView;
    
    /// <summary>
    /// Slot the dragged item held at DRAG_START. It is read by the cancel path here and by
    /// RecyclebinView, and cleared when the item is dropped onto another item or restored.
    /// </summary>
    public Slot lastSlot;
    
    public float holdToDelete = 1.0f;
    private float pressTime = 0;
    
    public RiggingItemStrategy(BaseItemController controller)
    {
        // The controller must be a RiggingView; any other type makes this cast throw.
        this.riggingView = (RiggingView)controller;
    }

    public void OnEZDragDrop(EZDragDropParams param, ItemView itemView)
    {
        var pet = Game.MyPet;
        // srcItemView is the dragged view and dstItemView the one receiving the event; both items
        // must be RigItems or the casts throw.
        ItemView srcItemView = (ItemView)param.dragObj;
        ItemView dstItemView = itemView;
        RigItem sourceItem = (RigItem)srcItemView.Item;
        RigItem destinationItem = (RigItem)dstItemView.Item;

        switch (param.evt)
        {
            case EZDragDropEvent.DRAG_START:
                // The item under the drag is its own view here, so destination and source are the
                // same item at DRAG_START.
                lastSlot = destinationItem.Slot;
                // The bin is shown only when the old slot is not a RigSlot, so worn items never
                // bring it up.
                if(!(lastSlot is RigSlot))
                {
                    riggingView.recyclebin.SetActiveRecursively(true);
                }
                // The slot is emptied and effects recomputed before ValidateItem checks the item.
                destinationItem.Slot.ClearSlot();
                Game.MyPet.RecalculateEffects();
                if (Game.MyPet.ValidateItem(destinationItem))
                {
                    // Index i pairs pet.Rigging.RigSlots with riggingView.RigSlotViews, so both
                    // need the same order and at least as many views as slots. A valid item leaves
                    // open only slots of its own RigType, and all slots are highlighted.
                    for (int i = 0; i < pet.Rigging.RigSlots.Count; i++)
                    {
                        if (destinationItem.RigType != pet.Rigging.RigSlots[i].RigType)
                        {
                            riggingView.RigSlotViews[i].RigSlot.Lock();
                        }
                        riggingView.RigSlotViews[i].HighlightSlot();
                    }
                }
                else
                {
                    for (int i = 0; i < pet.Rigging.RigSlots.Count; i++)
                    {
                        riggingView.RigSlotViews[i].RigSlot.Lock();
                        riggingView.RigSlotViews[i].HighlightSlot();
                    }
                }
                break;
            case EZDragDropEvent.DRAG_DROP:
                riggingView.recyclebin.SetActiveRecursively(false);
                // A drop onto the item's own view only hides the bin. Otherwise lastSlot is
                // cleared, so a later cancel restores nothing.
                if (srcItemView != dstItemView)
                {
                    lastSlot = null;
                    // Bag-to-bag swaps skip the type and lock checks that equipment slots need, and
                    // dress nothing, since neither item is worn.
                    if (!(sourceItem.Slot is RigSlot) && !(destinationItem.Slot is RigSlot))
                    {
                        this.SwapItems(srcItemView, dstItemView, param);
                        riggingView.UndressItem(destinationItem);
                    }
                    else if (sourceItem.RigType == destinationItem.RigType && destinationItem.Slot.IsLocked == false)
                    {
                        // Reached when either item is worn, both share a RigType and the target
                        // slot is unlocked. If the pet rejects the target item, nothing moves and
                        // the drop stays unhandled.
                        if (Game.MyPet.ValidateItem(destinationItem))
                        {
                            this.SwapItems(srcItemView, dstItemView, param);
                            riggingView.UndressItem(destinationItem);
                            riggingView.DressItem(sourceItem);
                        }
                    }
                }
                break;
            case EZDragDropEvent.DRAG_CANCEL:
                riggingView.recyclebin.SetActiveRecursively(false);
                // Cancel puts the item back into the slot saved at DRAG_START; if no slot is
                // saved, nothing is restored and slots stay locked.
                if (lastSlot != null)
                {
                    // RigSlot is tested first because, as a BagSlot subtype, it would also pass
                    // the BagSlot test.
                    if (lastSlot is RigSlot)
                    {
                        ((RigSlot)lastSlot).RigItem = sourceItem;
                        sourceItem.Slot = lastSlot;
                        srcItemView.transform.parent = itemView.transform;
                        param.dragObj.DropHandled = true;
                        lastSlot = null;
                    }
                    else if (lastSlot is BagSlot)
                    {
                        ((BagSlot)lastSlot).RigItem = sourceItem;
                        sourceItem.Slot = lastSlot;
                        srcItemView.transform.parent = itemView.transform;
                        srcItemView.DropHandled = true;
                        lastSlot = null;
                    }
                    riggingView.UnlockSlots();
                    Game.MyPet.RecalculateEffects();
                }
                break;
        }
    }

    public virtual void OnInput(POINTER_INFO ptr, ItemView item)
    {
    }

    /// <summary>
    /// Swaps two views' parents with a 0.5 s tween each, then swaps slot ownership. Both slots are
    /// cast to BagSlot, which RigSlot derives from.
    /// </summary>
    private void SwapItems(ItemView srcItemView, ItemView dstItemView, EZDragDropParams param)
    {
        var srcContainer = srcItemView.transform.parent;
        var dstContainer = dstItemView.transform.parent;
        var srcItem = (RigItem)srcItemView.Item;
        var dstItem = (RigItem)dstItemView.Item;
        Slot sourseSlot, destinationSlot;

        // Each view moves into the other's container. Only the view entering the lower-z container
        // is passed that container's z through Z before the tweens are set up.
        if (srcContainer.position.z < dstContainer.position.z)
        {
            dstItemView.transform.Z(srcContainer.position.z);
        }
        else
        {
            srcItemView.transform.Z(dstContainer.position.z);
        }

        srcItemView.transform.parent = dstContainer;
        Hashtable hash = new Hashtable();
        // Tween targets take the container's x and y and the view's current z minus one, e.g. 0
        // becomes −1. ZCoordFix then lowers local z by one more when the tween ends.
        hash.Add("position", new Vector3(dstContainer.position.x, dstContainer.position.y, srcItemView.transform.position.z - 1));
        hash.Add("easetype", iTween.EaseType.easeOutExpo);
        hash.Add("time", TimeToMove);
        hash.Add("oncomplete", "ZCoordFix");
        hash.Add("oncompletetarget", srcItemView.gameObject);
        iTween.MoveTo(srcItemView.gameObject, hash);

        dstItemView.transform.parent = srcContainer;
        hash = new Hashtable();
        hash.Add("position", new Vector3(srcContainer.position.x, srcContainer.position.y, dstItemView.transform.position.z - 1));
        hash.Add("easetype", iTween.EaseType.easeOutExpo);
        hash.Add("time", TimeToMove);
        hash.Add("oncomplete", "ZCoordFix");
        hash.Add("oncompletetarget", dstItemView.gameObject);
        iTween.MoveTo(dstItemView.gameObject, hash);

        // Both slots are read before any reassignment so each item can take the other's old slot,
        // e.g. items in A and B end up in B and A.
        sourseSlot = srcItem.Slot;
        destinationSlot = dstItem.Slot;
        ((BagSlot)sourseSlot).RigItem = dstItem;
        ((BagSlot)destinationSlot).RigItem = srcItem;
        srcItem.Slot = destinationSlot;
        dstItem.Slot = sourseSlot;

        riggingView.UnlockSlots();
        Game.MyPet.RecalculateEffects();
        // Passes TimeToMove + 0.1, that is 0.6, a tenth more than the tween time.
        riggingView.RepositionBagItems(TimeToMove + 0.1f);
        param.dragObj.DropHandled = true;
    }
}
