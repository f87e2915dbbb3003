/*
 * Scroll list item for one inventory or rigging item that passes drag-drop and input events to a
 * replaceable IDroppable strategy. The default strategy, set in Awake, is SimpleIconStrategy.
 */
using UnityEngine;

public class ItemView : UIListItem
{
    protected override void Awake()
    {
        base.Awake();

        DropStrategy = new SimpleIconStrategy(this);
    }

    public Item Item { get; set; }

    public UIScrollList ScrollListContainer { get; set; }

    public IDroppable DropStrategy { get; set; }

    protected void OnEZDragDrop(EZDragDropParams param)
    {
        if (this.DropStrategy != null)
        {
            this.DropStrategy.OnEZDragDrop(param, this);
        }

        if (param.evt == EZDragDropEvent.DRAG_START)
        {
            // Clipped is cleared when a drag starts, after the strategy has handled that event.
            this.Clipped = false;
        }
    }

    public override void OnInput(POINTER_INFO ptr)
    {
        base.OnInput(ptr);

        if (DropStrategy != null)
        {
            DropStrategy.OnInput(ptr, this);
        }
    }

    public void DestroyItem()
    {
        DestroyObject(gameObject);
    }

    public void ZCoordFix()
    {
        // Called by name as the iTween oncomplete in RiggingItemStrategy.SwapItems; lowers local z
        // by one.
        transform.localPosition = new Vector3(
            transform.localPosition.x,
            transform.localPosition.y,
            transform.localPosition.z - 1);
    }
}
