/*
 * Pairs a chest item ID with how many of it are stored.
 */
using renbeMex.iPet.Common;

public class ChestSlotInfo
{
    public string ItemID { get; set; }
    public int ItemsCount { get; set; }
}
