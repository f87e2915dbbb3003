using UnityEngine;

/// <summary>
/// What an item view does when it is dragged, dropped or touched.
/// </summary>
public interface IDroppable
{
    void OnEZDragDrop(EZDragDropParams param, ItemView item);

    void OnInput(POINTER_INFO ptr, ItemView item);
}
