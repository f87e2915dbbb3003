/*
 * Handles the player's gestures on items at the crafting lab table. Dropping one table item onto
 * another asks the crafting controller to combine them. Two quick presses on a table item send it
 * back to the inventory.
 */
using UnityEngine;

/// <summary>
/// Crafting uppon dropping one item with another strategy.
/// </summary>
public class CraftItemStrategy : IDroppable
{
    /// <summary>
    /// Counts presses since the last successful double tap. It is reset only after a move, so after
    /// the first press every later press is timed against the one before it.
    /// </summary>
    private int tap_count;
    private float pressTime = 0.0f;
    private CraftTable craftTable;
    private LabCraftingController labCraftingController;

    public CraftItemStrategy(BaseItemController itemController)
    {
        // The cast throws InvalidCastException unless the controller passed in is a
        // LabCraftingController.
        labCraftingController = (LabCraftingController)itemController;
        craftTable = labCraftingController.Table;
    }

    public void OnEZDragDrop(EZDragDropParams param, ItemView item)
    {
        if (param.evt == EZDragDropEvent.DRAG_DROP && item.DropTarget != null)
        {
            ItemView otherItem = item.DropTarget.GetComponent<ItemView>();
            if (otherItem != null && craftTable.IsInTable(item) && craftTable.IsInTable(otherItem))
            {
                bool crafted = labCraftingController.CraftItem(otherItem, item);
                if (crafted)
                {
                    // DropHandled is set only when crafting succeeds, so a failed craft leaves the
                    // drop unhandled.
                    item.DropHandled = true;
                }
            }
        }
    }

    public void OnInput(POINTER_INFO ptr, ItemView item)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            tap_count++;

            if (tap_count > 1)
            {
                float time_diff = Time.time - pressTime;

                // Example: presses at 10.0 and 10.3 seconds differ by 0.3, which moves the item. A
                // press at 10.5 after one at 10.0 only records the time.
                if (time_diff <= 0.4f && craftTable.IsInTable(item))
                {
                    labCraftingController.MoveItemFromTableToInventory(item);
                    tap_count = 0;
                }
            }
            pressTime = Time.time;
        }
    }
}
