/*
 * Describes a house as a list of rooms; each room has an index, a name and a list of item slots,
 * and each slot records its slot index, room index and slot type. The constructors create empty
 * lists, so a new house or room has no null collections.
 */
using System.Collections.Generic;
using UnityEngine;

public class HouseSlotInfo
{
    public string ItemID { get; set; }
    public int SlotIndex { get; set; }
    public int RoomIndex { get; set; }
    public HouseSlotType SlotType { get; set; }
}
    
public class RoomInfo
{
    public RoomInfo()
    {
        HouseSlots = new List<HouseSlotInfo>();
        RoomIndex = 0;
        RoomName = string.Empty;
    }
    public List<HouseSlotInfo> HouseSlots { get; set; }
    public int RoomIndex { get; set; }
    public string RoomName { get; set; }
}

public class HouseInfo
{
    public HouseInfo()
    {
        Rooms = new List<RoomInfo>();
    }
    public List<RoomInfo> Rooms { get; set; }
}
