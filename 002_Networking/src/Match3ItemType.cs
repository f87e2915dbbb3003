/// <summary>
/// Kinds of match-3 stones; Red..Yellow are contiguous, so a random stone is drawn from that range.
/// </summary>
public enum Match3ItemType
{
    None,
    Red,
    Green,
    Blue,
    Skull,
    Yellow
}
