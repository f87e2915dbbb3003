/// <summary>
/// Kind of a house slot and of the chest item mounted in it; the values come from the configs and
/// scenes.
/// </summary>
public enum HouseSlotType
{
    None,
    Floor,
    Wall
}
