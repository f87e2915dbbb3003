using System;
using System.Collections.Generic;
using renbeMex.iPet.ConfigSchema;
using UnityEngine;

/// <summary>
/// Class for House logic control
/// </summary>
public class House
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="houseInfo">House info from dir</param>
    public House(HouseInfo houseInfo)
    {
        // Built in the constructor; the rooms come only from the given config.
        this.Rooms = new List<Room>();
        LoadRoomsFromConfig(houseInfo);
    }

    /// <summary>
    /// Property which contants info about all rooms and there slots inside
    /// </summary>
    public List<Room> Rooms { get; set; }

    /// <summary>
    /// Get room by it's Index
    /// </summary>
    /// <param name="index">Index to search</param>
    /// <returns>Room if success, null if havnt been finded</returns>
    public Room GetRoomByIndex(int index)
    {
        // Returns the first room with that index, or null if there is none.
        foreach (Room room in this.Rooms)
        {
            if (room.RoomIndex == index)
            {
                return room;
            }
        }

        return null;
    }

    /// <summary>
    /// Load all rooms from serialization config
    /// </summary>
    void LoadRoomsFromConfig(HouseInfo houseInfo)
    {
        // Without a config the error is logged and the house stays without rooms.
        if (houseInfo == null)
        {
            Debug.LogError("Could not load house config. No way to proceed.");
            return;
        }

        foreach (RoomInfo ri in houseInfo.Rooms)
        {
            Room newRoom = new Room();
            newRoom.HouseSlots = new List<HouseSlot>();
            newRoom.RoomIndex = ri.RoomIndex;
            newRoom.RoomName = ri.RoomName;
            foreach (HouseSlotInfo hsi in ri.HouseSlots)
            {
                HouseSlot hs = new HouseSlot();
                hs.SlotType = hsi.SlotType;
                hs.Index = hsi.SlotIndex;
                // Each slot keeps its room's index so it can be linked back to the room.
                hs.RoomIndex = newRoom.RoomIndex;

                // An empty or null item ID means the slot is empty; anything else must resolve to
                // a ChestItem, or the cast throws.
                if (!String.IsNullOrEmpty(hsi.ItemID))
                {
                    ChestItem item = (ChestItem)ItemsFactory.GetItemByID(hsi.ItemID);
                    hs.Item = item;
                }
                else
                {
                    hs.Item = null;
                }
                newRoom.HouseSlots.Add(hs);
            }
            this.Rooms.Add(newRoom);
        }
    }
}
