/// <summary>
/// Kinds of floating hints; each names its prefab under UI/Hints.
/// </summary>
public enum HintType
{
    Message,
    Heal,
    Damage,
    Energy
}
