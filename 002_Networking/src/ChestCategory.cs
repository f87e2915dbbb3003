/// <summary>
/// The value is the index of the inventory tab that lists the item.
/// </summary>
public enum ChestCategory
{
    Resources,
    Food,
    Recepies,
    Mounts,
    Elixirs
}
