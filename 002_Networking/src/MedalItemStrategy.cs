/*
 * Medal behaviour for an item view: dragging or dropping does nothing, and a tap asks the
 * MedalsController to show the medal's info.
 */
using UnityEngine;

public class MedalItemStrategy : IDroppable
{
    public MedalItemStrategy(MedalsController controller, Medal medal)
    {
        this.MedalsController = controller;
        this.Medal = medal;
    }

    public MedalsController MedalsController { get; private set; }

    public Medal Medal { get; private set; }

    /// <summary>
    /// Dropping a medal has no effect.
    /// </summary>
    public void OnEZDragDrop(EZDragDropParams param, ItemView item)
    {
    }

    public void OnInput(POINTER_INFO ptr, ItemView item)
    {
        // Only a tap opens the medal's info.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.MedalsController.ShowMedalInfo(this.Medal);
            // The click sound plays only on a tap, after the info is shown.
            SoundPlayer.PlaySound("ButtonClick");
        }
    }
}
