/// <summary>
/// The names are the keys of an item's Restriction.
/// </summary>
public enum Restrictions
{
    RequiredLevel,
    Alive,
    Eatable
}
