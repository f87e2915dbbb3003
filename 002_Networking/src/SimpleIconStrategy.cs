/*
 * Default drop strategy: turns off dragging on the given view when created, then ignores every
 * drag and input event.
 */
using UnityEngine;

public class SimpleIconStrategy : IDroppable
{
    public SimpleIconStrategy(ItemView itemView)
    {
        itemView.IsDraggable = false;
    }

    public virtual void OnEZDragDrop(EZDragDropParams param, ItemView item)
    {
    }

    public virtual void OnInput(POINTER_INFO ptr, ItemView item)
    {
    }
}
