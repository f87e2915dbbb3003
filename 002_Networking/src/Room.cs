using System.Collections.Generic;
using renbeMex.iPet.ConfigSchema;

/// <summary>
/// Single room class for let house logic work. Used a lot in saving and loading user House.
/// </summary>
public class Room
{
    /// <summary>
    /// Constructor
    /// </summary>
    public Room()
    {
        // Starts with an empty list so lookups work before any slots are added.
        HouseSlots = new List<HouseSlot>();
    }

    /// <summary>
    /// List of slots in room. Contains their state info.
    /// </summary>
    [Watchable]
    public List<HouseSlot> HouseSlots { get; set; }

    /// <summary>
    /// Index of a room
    /// </summary>
    [Watchable]
    public int RoomIndex { get; set; }

    /// <summary>
    /// Name of a room
    /// </summary>
    [Watchable]
    public string RoomName { get; set; }

    /// <summary>
    /// Get slot by it's Index
    /// </summary>
    /// <param name="id">Index to search</param>
    /// <returns>HouseSlot if success, null if havnt been finded</returns>
    public HouseSlot GetSlotByIndex(int id)
    {
        // Linear search; returns the first slot with that index, or null if there is none.
        foreach (HouseSlot hs in HouseSlots)
        {
            if (hs.Index == id)
            {
                return hs;
            }
        }

        return null;
    }
}
