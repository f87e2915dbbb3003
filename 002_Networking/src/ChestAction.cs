/// <summary>
/// Direction of a chest change: an item added or removed.
/// </summary>
public enum ChestAction
{
    Add,
    Remove
}
