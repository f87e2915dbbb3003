using renbeMex.iPet.Client.Networking;

/// <summary>
/// Location management
/// </summary>
public static class LocationManager
{
	/// <summary>
    /// The location factory.
    /// </summary>
    private static ILocationFactory locationFactory = new LocationFactory();

    /// <summary>
    /// Changes the location.
    /// </summary>
    /// <param name="locationName">The name of new location.</param>
    /// <param name="param">The misc parameters.</param>
    /// <returns>New location.</returns>
    public static Location ChangeLocation(LocationNames locationName, params object[] param)
    {
        // By default the server is told about the move.
        return ChangeLocation(locationName, true, param);
    }

    /// <summary>
    /// Changes location.
    /// </summary>
    /// <param name="locationName">The name of new location.</param>
    /// <param name="changeServerStatus">if set to <c>true</c> [change server status].</param>
    /// <param name="param">The misc parameters.</param>
    /// <returns>New location.</returns>
    public static Location ChangeLocation(LocationNames locationName, bool changeServerStatus, params object[] param)
    {
        // Needs a current location; this throws if Game.CurrentLocation is null.
        iPetLogger.Log(iPetLogger.LogTypes.Domain, "Changing location from " + Game.CurrentLocation.Name + " to " + locationName);
        GoogleAnalyticsHelper.Instance.LogPage("Location." + locationName.ToString());
        // The location that is already current stays as it is.
        if (Game.CurrentLocation.Name == locationName)
        {
            return Game.CurrentLocation;
        }

        // A location the factory can't build leaves the current one as it is.
        Location newLocation = locationFactory.CreateGameLocation(locationName);
        if (newLocation == null)
        {
            return null;
        }

        // The old location saves and unsubscribes from server events before the new one loads,
        // so it cannot react to the coming state change.
        Game.CurrentLocation.Save();
        Game.CurrentLocation.Dispose();

        newLocation.Load(changeServerStatus, param);

        return newLocation;
    }

    /// <summary>
    /// Exits to start menu.
    /// </summary>
    public static void ExitToStartMenu()
    {
        if (Game.CurrentLocation != null)
        {
			GoogleAnalyticsHelper.Instance.LogPage("Location.Exit");
            iPetLogger.Log(iPetLogger.LogTypes.Domain, "Exiting to Start menu from " + Game.CurrentLocation.Name);
            Game.CurrentLocation.Save();
            Game.CurrentLocation.Dispose();
            // Cleared before logout and the scene load, so later location calls see no current
            // location.
            Game.CurrentLocation = null;
            PhotonServer.Instance.GetStrategy<CommonAuthorisedStrategy>().Logout();
            ScreenLocker.Lock("Выход из игры...");
            LevelLoader.LoadLevel("Start");
        }
        else
        {
            iPetLogger.LogWarning(iPetLogger.LogTypes.Domain, "CurrentLocation is null. Try to run app from start scene");
        }
    }

    /// <summary>
    /// Loads pet selection scene.
    /// </summary>
    public static void LoadPetSelection()
    {
        LevelLoader.LoadLevel("PetSelection");
    }

    /// <summary>
    /// Enters to game after login.
    /// </summary>
    /// <param name="locationName">The location name.</param>
    /// <param name="changeServerStatus">if set to <c>true</c> [change server status].</param>
    public static void EnterToGame(LocationNames locationName, bool changeServerStatus)
    {
        GoogleAnalyticsHelper.Instance.LogPage("Location.Enter.to.game");
        iPetLogger.Log(iPetLogger.LogTypes.Domain, "Entering to the game. Location name " + locationName);
        Location newLocation = locationFactory.CreateGameLocation(locationName);
        // Unlike ChangeLocation, nothing is saved or disposed here, because there is no previous
        // location at this point.
        if (newLocation != null)
        {
            newLocation.Load(changeServerStatus);
        }
    }
}
