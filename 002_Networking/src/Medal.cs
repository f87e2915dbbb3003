using renbeMex.iPet.Common.Configuration;

/// <summary>
/// A medal is an item the pet owns once; its Effects add to the pet's stats.
/// </summary>
public class Medal : Item
{
    public Medal()
    {
    }

    protected Medal(Medal other) : base(other)
    {
        this.MedalType = other.MedalType;
    }

    public MedalType MedalType { get; set; }

    override public object Clone()
    {
        return new Medal(this);
    }
}
