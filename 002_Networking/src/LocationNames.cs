/// <summary>
/// The name is the location's scene and config name; Unknown means no location yet.
/// </summary>
public enum LocationNames
{
    Unknown,
    Arena,
    Battle,
    FriendsHouse,
    House_Room00,
    House_Room01,
    Lab,
    LabMiniGame,
    LabCraft,
    Map,
    Training,
    Shop,
    Tower,
    Bank
}
