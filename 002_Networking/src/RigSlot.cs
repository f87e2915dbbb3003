/// <summary>
/// Bag slot bound to one rig type, which Rigging uses to decide where a rig of that type goes.
/// </summary>
public class RigSlot : BagSlot
{
    public RigSlot()
    {
    }

    public RigType RigType { get; set; }
}
