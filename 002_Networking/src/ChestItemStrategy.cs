/*
 * Handles dragging a chest item. On drag start it highlights every empty room slot whose type
 * matches the item, and highlights the player's pet according to whether the pet accepts the item.
 * When the drag stops, is cancelled or collapses, it clears all of those highlights.
 */
using UnityEngine;

/// <summary>
/// Chest item drop handling
/// </summary>
public class ChestItemStrategy : IDroppable
{
    #region IDroppable Members

    /// <summary>
    /// Item as drag object handling
    /// </summary>
    public void OnEZDragDrop(EZDragDropParams param, ItemView itemView)
    {
        if (param.evt == EZDragDropEvent.DRAG_START)
        {
            foreach (RoomSlotView slotView in RoomView.Instance.roomSlotViews)
            {
                // The type check runs once per slot view. A non-chest item highlights no room slot
                // but still reaches the pet check below.
                if (itemView.Item is ChestItem)
                {
                    ChestItem item = (ChestItem)itemView.Item;

                    if (item.SlotType == slotView.slotType && slotView.Item == null)
                    {
                        slotView.Highlight(item);
                    }
                }
            }

            // Highlight(false) is called for a rejected item, so the pet view shows one of two
            // states for the whole drag.
            if (Game.MyPet.ValidateItem(itemView.Item))
            {
                Game.MyPet.PetView.Highlight(true);
            }
            else
            {
                Game.MyPet.PetView.Highlight(false);
            }
        }


        // This is a separate if, not an else, and it covers the three ways a drag can end so that
        // highlights set at drag start get cleared.
        if (param.evt == EZDragDropEvent.DRAG_STOP
            || param.evt == EZDragDropEvent.DRAG_CANCEL
            || param.evt == EZDragDropEvent.DRAG_COLLAPSE)
        {
            foreach (RoomSlotView slotView in RoomView.Instance.roomSlotViews)
            {
                slotView.Dehighlight();
            }

            Game.MyPet.PetView.Dehighlight();
        }
    }
#endregion

    /// <summary>
    /// Pointer input is ignored; only drag events are handled.
    /// </summary>
    public void OnInput(POINTER_INFO ptr, ItemView item)
    {
    }
}
