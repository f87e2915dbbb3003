/*
 * Recycle bin button that takes a dragged rigging item, hides it and asks for confirmation through
 * messageBox. YesResult empties the item's former bag slot and destroys the object. NoResult
 * reactivates it and puts it back into that slot. Both then hide the box and the bin, and both
 * read the former slot from the item's RiggingItemStrategy.
 */
using UnityEngine;

public class RecyclebinView : UIButton
{
    public RiggingView riggingView;

    private GameObject objectToDelete;
    public GameObject messageBox;

    public override void Start()
    {
        base.Start();
        messageBox.SetActiveRecursively(false);
    }

    protected void OnEZDragDrop(EZDragDropParams parms)
    {
        // The button is disabled while an item hovers over it and enabled again when the item
        // leaves or is dropped.
        if (parms.evt == EZDragDropEvent.DragEnter)
        {
            controlIsEnabled = false;
        }
        if (parms.evt == EZDragDropEvent.DragExit)
        {
            controlIsEnabled = true;
        }
        if (parms.evt == EZDragDropEvent.DRAG_DROP)
        {
            DropHandled = true;
            parms.dragObj.DropHandled = true;
            objectToDelete = parms.dragObj.gameObject;
            objectToDelete.SetActiveRecursively(false);
            messageBox.SetActiveRecursively(true);
            riggingView.UnlockSlots();
            controlIsEnabled = true;
        }
    }

    protected void YesResult()
    {
        ItemView itemView = objectToDelete.GetComponent<ItemView>();
        // The casts require the item's strategy to be a RiggingItemStrategy whose lastSlot is a
        // BagSlot.
        BagSlot bagSlot = (BagSlot)((RiggingItemStrategy)itemView.DropStrategy).lastSlot;
        bagSlot.RigItem = null;
        riggingView.RepositionBagItems();
        Destroy(objectToDelete);
        messageBox.SetActiveRecursively(false);
        gameObject.SetActiveRecursively(false);
    }

    protected void NoResult()
    {
        objectToDelete.SetActiveRecursively(true);
        ItemView itemView = objectToDelete.GetComponent<ItemView>();
        BagSlot bagSlot = (BagSlot)((RiggingItemStrategy)itemView.DropStrategy).lastSlot;
        bagSlot.RigItem = (RigItem)itemView.Item;
        ((RigItem)itemView.Item).Slot = bagSlot;
        riggingView.RepositionBagItems();
        messageBox.SetActiveRecursively(false);
        gameObject.SetActiveRecursively(false);
    }
}
