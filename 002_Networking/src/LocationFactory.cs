/// <summary>
/// Location factory implementation
/// </summary>
public class LocationFactory : ILocationFactory
{
    /// <summary>
    /// Creates a game location by specified type of location.
    /// </summary>
    /// <param name="name">The name of location.</param>
    /// <returns>The instance of location.</returns>
    public Location CreateGameLocation(LocationNames name)
    {
        // The config is looked up by the enum's name first. A missing config logs a warning, and
        // the method returns null without building a location.
        LocationConfig locationConfig = ConfigReader.LoadLocation(name.ToString());
        Location location = null;
        if (locationConfig != null)
        {
            // Both house room names map to HouseRoomLocation. A name with no case here leaves
            // location null, so the caller gets null even when a config exists.
            switch (name)
            {
                case LocationNames.Arena:
                    location = new ArenaLocation();
                    break;
                case LocationNames.Battle:
                    location = new BattleLocation();
                    break;
                case LocationNames.FriendsHouse:
                    location = new FriendsHouseLocation();
                    break;
                case LocationNames.House_Room00:
                case LocationNames.House_Room01:
                    location = new HouseRoomLocation();
                    break;
                case LocationNames.Lab:
                    location = new LabLocation();
                    break;
                case LocationNames.LabMiniGame:
                    location = new LabMiniGameLocation();
                    break;
                case LocationNames.LabCraft:
                    location = new LabCraftLocation();
                    break;
                case LocationNames.Map:
                    location = new MapLocation();
                    break;
                case LocationNames.Training:
                    location = new TrainingLocation();
                    break;
                case LocationNames.Shop:
                    location = new ShopLocation();
                    break;
                case LocationNames.Tower:
                    location = new TowerLocation();
                    break;
                case LocationNames.Bank:
                    location = new BankLocation();
                    break;
                default:
                    break;
            }
        }
        else
        {
            iPetLogger.LogWarning(iPetLogger.LogTypes.Configs, "Location Config \"{0}\" not found", name);
        }

        // Only a built location is initialized. That also means config is non-null inside, because
        // location stays null whenever the config is missing.
        if (location != null)
        {
            location = InitializeLocation(location, locationConfig, name);
        }
        return location;
    }

    /// <summary>
    /// Inits specified location.
    /// </summary>
    /// <param name="location">The location instance.</param>
    /// <param name="config">The location config.</param>
    /// <param name="name">The name of location.</param>
    /// <returns>Initialized location.</returns>
    private Location InitializeLocation(Location location, LocationConfig config, LocationNames name)
    {
        // The name comes from the requested enum value and the bounds from that name's config. For
        // example, House_Room01 yields a HouseRoomLocation named House_Room01, so rooms sharing a
        // type keep their own name and bounds.
        location.Name = name;
        location.LeftBound = config.LeftBound;
        location.RightBound = config.RightBound;

        return location;
    }
}
