/*
 * Acts as the crafting table's drop target. An item view dropped here that is not yet a child of
 * the table is handed to LabCraftingController, which takes it out of the chest and adds it to the
 * table. Membership is judged by transform parent, and the added views are also kept in a list
 * exposed through ItemsCount and the indexer. The box collider is shrunk from its Start size on
 * Start and on every input and drag event.
 */
using UnityEngine;
using System.Collections.Generic;

public class CraftTable : UIButton
{
    public LabCraftingController LabCraftingController;
    private Vector3 boxColliderSize;

    private IList<ItemView> items = new List<ItemView>();

    #region Overrides

    public override void Start()
    {
        base.Start();
        var boxCollider = gameObject.GetComponent<BoxCollider>();
        if (boxCollider != null)
        {
            boxColliderSize = boxCollider.size;
            ResizeBoxCollider();
        }
    }

    public override void OnInput(POINTER_INFO ptr)
    {
        base.OnInput(ptr);
        ResizeBoxCollider();
    }

    public void OnEZDragDrop(EZDragDropParams param)
    {
        ResizeBoxCollider();
        if (param.evt == EZDragDropEvent.DRAG_DROP)
        {
            var item = param.dragObj.gameObject.GetComponent<ItemView>();

            // A new item is moved through the controller so that the chest and the table stay in
            // step.
            if (item != null && !IsInTable(item))
            {
                LabCraftingController.MoveItemFromInventoryToTable(item);
                param.dragObj.DropHandled = true;
            }
            else
            {
                // Dropping an item that is already on the table is marked handled without moving
                // anything.
                if (item != null && IsInTable(item))
                {
                    param.dragObj.DropHandled = true;
                }
            }
        }
    }

    #endregion

    public void AddItem(ItemView item)
    {
        AssertUtils.NotNull(item, "item");
        item.transform.parent = transform;
        items.Add(item);
    }

    public void RemoveItem(ItemView item)
    {
        AssertUtils.NotNull(item, "item");
        items.Remove(item);
        // Removing also destroys the view's game object, so callers must not use the view
        // afterward.
        Destroy(item.gameObject);
    }

    public int ItemsCount
    {
        get { return items.Count; }
    }

    public ItemView this[int index]
    {
        get { return items[index]; }
    }

    public bool IsInTable(ItemView itemView)
    {
        AssertUtils.NotNull(itemView, "itemView");
        // Checks the transform parent, not the items list.
        return itemView.transform.parent == this.transform;
    }

    private void ResizeBoxCollider()
    {
        var boxCollider = gameObject.GetComponent<BoxCollider>();
        // Always starts from the size recorded in Start, so repeated calls give the same result
        // instead of shrinking further. For example, a size of (300, 250) becomes (200, 160).
        boxCollider.size = new Vector3(boxColliderSize.x - 100, boxColliderSize.y - 90, boxColliderSize.z);
    }
}
