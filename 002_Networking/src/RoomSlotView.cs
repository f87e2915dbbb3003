/*
 * Furniture slot in a room. When the slot is empty, it accepts a dropped chest item of its slot
 * type by asking the server's PetUpdateStrategy to mount it. A hold that lasts at least
 * holdToDelete seconds and ends in a tap asks the server to unmount the current item.
 * PlaceItemInSlot and UnmountItem create and destroy the mounted object locally. Highlight spawns
 * a preview prefab at the slot, and Dehighlight removes it.
 */
using UnityEngine;
using renbeMex.iPet.Client.Networking;

[RequireComponent(typeof(Collider))]
public class RoomSlotView : MonoBehaviour
{
    public GameObject mountedObject;
    public int slotIndex;
    public int roomIndex;
    public HouseSlotType slotType;
    public float holdToDelete = 1.5f;
    private float pressTime;

    public ChestItem Item { get; private set; }

    private GameObject preview;

    /// <summary>
    /// Loads the item's Prefab path from Resources. On failure it logs an error and returns false,
    /// leaving Item unchanged.
    /// </summary>
    public bool PlaceItemInSlot(ChestItem item)
    {
        var prefab = Resources.Load(item.Prefab);
        if (prefab != null)
        {
            Item = item;
            mountedObject = (GameObject)Instantiate(prefab, transform.position, transform.rotation);
            return true;
        }
        Debug.LogError("Error loading : " + item.Prefab);
        return false;
    }

    public void UnmountItem()
    {
        // Item is cleared only when a mounted object exists.
        if (mountedObject != null)
        {
            Item = null;
            Destroy(mountedObject);
        }
    }

    private void OnEZDragDrop(EZDragDropParams param)
    {
        if (param.evt == EZDragDropEvent.DRAG_DROP)
        {
            var itemView = param.dragObj.transform.GetComponent<ItemView>();
            if (itemView != null && itemView.Item is ChestItem)
            {
                var item = (ChestItem) itemView.Item;
                // The drop is accepted only when the slot types match and the slot is empty. It is
                // marked handled only when the mount request was sent, so with no strategy it
                // stays unhandled. The preview is removed after any completed drop.
                if (item.SlotType == slotType && Item == null)
                {
                    var strategy = PhotonServer.Instance.GetStrategy<PetUpdateStrategy>();
                    if (strategy != null)
                    {
                        strategy.MountChestItem(item.Id, roomIndex, slotIndex);
                        param.dragObj.DropHandled = true;
                    }
                }
            }
            Dehighlight();
        }
    }


    public void OnInput(POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            pressTime = Time.time;
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // For example, a press at 10.0 s and a tap at 11.6 s gives 1.6 s, which is at least
            // the default 1.5, so the unmount request is sent if an item is present.
            if (Time.time - pressTime >= holdToDelete)
            {
                if (Item != null)
                {
                    var strategy = PhotonServer.Instance.GetStrategy<PetUpdateStrategy>();
                    if (strategy != null)
                    {
                        strategy.UnmountChestItem(Item.Id, roomIndex, slotIndex);
                    }
                }
            }
        }
    }

    public void Highlight(ChestItem item)
    {
        // Spawns the item's PreviewPrefab at the slot's position and rotation and keeps it in
        // preview for Dehighlight.
        var prefab = Resources.Load(item.PreviewPrefab);
        preview = (GameObject) Instantiate(prefab, this.transform.position, this.transform.rotation);
    }

    public void Dehighlight()
    {
        if (preview != null)
        {
            Destroy(preview);
        }
    }
}
