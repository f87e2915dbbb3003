/// <summary>
/// Kind of a rig item and of the rig slot it fits; the values come from the configs and scenes.
/// </summary>
public enum RigType
{
    Hat,
    Glasses,
    Clothes,
    Shoes
}
