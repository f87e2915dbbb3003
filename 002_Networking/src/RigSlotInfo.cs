/*
 * One equipment slot: its RigType, the equipped item ID, a short index and a lock flag.
 */
using renbeMex.iPet.Common;

public class RigSlotInfo
{
    public RigType RigType { get; set; }
    public string ItemID { get; set; }
    public short Index { get; set; }
    public bool IsLocked { get; set; }
}
