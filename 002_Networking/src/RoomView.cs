/*
 * Shows the furniture of one room of the pet's house by mounting the item of each taken house slot
 * into the scene's matching RoomSlotView. A single instance is kept as Instance. Start fills
 * roomSlotViews and mounts items only when the pet and its house exist, and RedrawRoom later
 * rebuilds the view from a given house.
 */
#region

using System;
using Assets.Scripts.UI.Common;
using UnityEngine;
using renbeMex.iPet.Common;

#endregion

public class RoomView : MonoBehaviour
{
    /// <summary>
    /// Not assigned in this class, so it stays 0 and room 0 is the one shown.
    /// </summary>
    private int roomIndex;
    public RoomSlotView[] roomSlotViews;
    private static RoomView instance;

    public static RoomView Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        // If the instance reference has not been set, yet, 
        // set it to this instance.
        if (instance == null)
        {
            instance = this;
        }
        // If the instance has already been set, show an error (you could also 
        // destory this instance, but this error will help you to notice if you 
        // have accidently included another RoomView instance in you scene).
        else
        {
            Debug.LogError("Only one RoomView handler allowed in scene");

            // A duplicate removes only this component, not its GameObject, and leaves the first
            // instance in place.
            Destroy(this);

            return;
        }
    }

    private void Start()
    {
        if (Game.MyPet != null)
        {
            if (Game.MyPet.House != null)
            {
                Initialize();
            }
            else
            {
                iPetLogger.LogWarning(iPetLogger.LogTypes.UI,
                                      "HouseView: Critical error! Pet's house is not initialized yet!");
            }
        }
        else
        {
            iPetLogger.LogWarning(iPetLogger.LogTypes.UI,
                                  "HouseView: Critical error! Pet is not initialized yet!");
        }
    }

    private void Initialize()
    {
        // Gathers every active RoomSlotView in the scene; all mounting and lookups below rely on
        // this array.
        roomSlotViews = FindObjectsOfType(typeof (RoomSlotView)) as RoomSlotView[];

        InitMountSlots();

        iPetLogger.Log(iPetLogger.LogTypes.UI, "HouseView: Initializing mount slots");
    }

    private void InitMountSlots()
    {
        if (Game.MyPet.House != null)
        {
            Room room = Game.MyPet.House.GetRoomByIndex(roomIndex);

            foreach (HouseSlot houseSlot in room.HouseSlots)
            {
                if (houseSlot.IsTaken)
                    MountItem(houseSlot);
            }
        }
        else
        {
            iPetLogger.LogWarning(iPetLogger.LogTypes.UI,
                                  "HouseView: Pet's house is null!");
        }
    }

    /// <summary>
    /// Linear search that returns the first view with the given slotIndex, or null when none
    /// matches.
    /// </summary>
    public RoomSlotView GetHouseSlotView(int slotIndex)
    {
        foreach (RoomSlotView slot in roomSlotViews)
        {
            if (slot.slotIndex == slotIndex)
            {
                return slot;
            }
        }

        return null;
    }

    /// <summary>
    /// Throws InvalidOperationException when no view has that index, unlike GetHouseSlotView, which
    /// returns null; MountItem behaves the same way.
    /// </summary>
    public void UnmountItem(int slotIndex)
    {
        RoomSlotView roomSlotView = GetHouseSlotView(slotIndex);

        if (roomSlotView != null)
            roomSlotView.UnmountItem();
        else
            throw new InvalidOperationException("Could not find slot to unmount item");
    }

    public void MountItem(HouseSlot houseSlot)
    {
        RoomSlotView roomSlotView = GetHouseSlotView(houseSlot.Index);

        if (roomSlotView != null)
            roomSlotView.PlaceItemInSlot(houseSlot.Item);
        else
            throw new InvalidOperationException("Could not find slot to mount item");
    }

    /// <summary>
    /// Needs roomSlotViews to have been filled by Initialize. Every view is emptied first, so slots
    /// that are now free in the house don't keep their old items. Then each view's slot is looked
    /// up in the given house and filled if it is taken.
    /// </summary>
    public void RedrawRoom(House house)
    {
        //Unmounting items from view
        foreach (RoomSlotView slot in roomSlotViews)
        {
            UnmountItem(slot.slotIndex);
        }

        //Getting room from house
        Room room = house.GetRoomByIndex(roomIndex);

        //Redraw room in our view
        foreach (RoomSlotView slotView in roomSlotViews)
        {
            HouseSlot houseSlot = room.GetSlotByIndex(slotView.slotIndex);

            if (houseSlot.IsTaken)
            {
                MountItem(houseSlot);
            }
        }
    }
}
