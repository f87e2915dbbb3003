namespace renbeMex.iPet.Common.Configuration
{
    /// <summary>
    /// Category of a medal, one medals screen tab each.
    /// </summary>
    public enum MedalType
    {
        PvE,
        PvP,
        Lab
    }
}
