/*
 * Input handler for shop item icons: drag-drop events are ignored, and a tap shows the item's info
 * in the owning ShopController and plays the click sound.
 */
using UnityEngine;

public class ShopItemStrategy : IDroppable
{
    public ShopItemStrategy(ShopController controller)
    {
        this.ShopController = controller;
    }

    public ShopController ShopController { get; private set; }

    public void OnEZDragDrop(EZDragDropParams param, ItemView item)
    {
    }

    public void OnInput(POINTER_INFO ptr, ItemView item)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            this.ShopController.ShowItemInfo(item.Item);
            SoundPlayer.PlaySound("ButtonClick");
        }
    }
}
