/// <summary>
/// Groups of the shop's goods, one for each kind of item sold.
/// </summary>
public enum ShopGroupType
{
    RigItems,
    FoodItems,
    ResoursesItems,
    ElixirItems,
    RecepiesItems,
    MountItems
}
