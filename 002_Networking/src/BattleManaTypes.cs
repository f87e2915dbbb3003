/// <summary>
/// The names are the keys of ManaCost.
/// </summary>
public enum BattleManaTypes
{
    Red,
    Green,
    Blue
}
