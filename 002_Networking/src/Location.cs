using System;
using renbeMex.iPet.Client.Networking;
using UnityEngine;

/// <summary>
/// Basic class for all game locations.
/// </summary>
public class Location : IDisposable
{
    /// <summary>
    /// Every location subscribes to static server events as soon as it is constructed; Dispose must
    /// be called to unsubscribe, or the old location keeps handling them.
    /// </summary>
    public Location()
    {
        PhotonServer.ServerConnected += PhotonServer_ServerConnected;
        PhotonServer.ServerDisconnected += PhotonServer_ServerDisconnected;
        PhotonServer.ClientSynchronized += PhotonServer_ClientSynchronized;
        AuthorisedStrategy.OperationNotSupported += AuthorisedStrategy_OperationNotSupported;
        CommonAuthorisedStrategy.ClientStateChanged += CommonAuthorisedStrategy_ClientStateChanged;
    }

    /// <summary>
    /// The name of a location
    /// </summary>
    public LocationNames Name { get; set; }

    /// <summary>
    /// The left camera bound
    /// </summary>
    public float LeftBound { get; set; }

    /// <summary>
    /// The right camera bound.
    /// </summary>
    public float RightBound { get; set; }

    /// <summary>
    /// Saves this location's state.
    /// </summary>
    public virtual void Save() { }

    /// <summary>
    /// Changes location and sends one more request to server.
    /// </summary>
    public virtual void ChangeServerStatus() { }

    /// <summary>
    /// Loads this instance.
    /// </summary>
    /// <param name="changeServerStatus">if set to <c>true</c> [change server status].</param>
    /// <param name="param">The misc parameters.</param>
    public virtual void Load(bool changeServerStatus, params object[] param)
    {
		// Loading the location that is already current does nothing, and the screen is not locked.
		if (Game.CurrentLocation != null && Game.CurrentLocation.Name == Name)
        {
			return;
        }
		
		ScreenLocker.Lock("Загрузка, подождите...");
        // With the server path, the scene switch happens later in
        // CommonAuthorisedStrategy_ClientStateChanged once the server confirms the state change.
        // Without it, the scene loads at once.
        if (changeServerStatus)
        {
            ChangeServerStatus();
        }
        else
        {
            Game.CurrentLocation = this;
            LevelLoader.LoadLevel(Name.ToString());
        }
    }

    /// <summary>
    /// Handles server disconnection
    /// </summary>
    protected virtual void HandleServerDisconnected(object sender, EventArgs e)
    {
        iPetLogger.Log(iPetLogger.LogTypes.Domain, "HandleServerDisconnected in Location: " + Name);
        ScreenLocker.Lock("Соединение с сервером...");
        Game.Pause();
    }

    /// <summary>
    /// Handles server connection
    /// </summary>
    protected virtual void HandleServerConnected(object sender, EventArgs e)
    {
        iPetLogger.Log(iPetLogger.LogTypes.Domain, "HandleServerConnected in Location: " + Name);
        PhotonServer.Instance.GetStrategy<AuthenticationStrategy>().ReLogin();
        ScreenLocker.Unlock();
        Game.Resume();
    }

    /// <summary>
    /// Handles photon cloud clientSync
    /// </summary>
    protected virtual void HandleClientSynchronized(object sender, EventArgs e)
    {
        iPetLogger.Log(iPetLogger.LogTypes.Domain, "HandleClientSynchronized in Location: " + Name);
        // After sync the location sends its status again, so the server knows where the player is.
        ChangeServerStatus();
    }

    void CommonAuthorisedStrategy_ClientStateChanged(object sender, EventArgs e)
    {
        // Every live location gets this event; only one that is not yet current takes over and
        // loads its scene.
        if (Game.CurrentLocation != this)
        {
            Game.LastLocationName = Name;
            Game.CurrentLocation = this;
            LevelLoader.LoadLevel(Name.ToString());
        }
    }

    void PhotonServer_ServerConnected(object sender, EventArgs e)
    {
        HandleServerConnected(sender, e);
    }

    void PhotonServer_ServerDisconnected(object sender, EventArgs e)
    {
        HandleServerDisconnected(sender, e);
    }

    void PhotonServer_ClientSynchronized(object sender, EventArgs e)
    {
        HandleClientSynchronized(sender, e);
    }

    void AuthorisedStrategy_OperationNotSupported(object sender, EventArgs e)
    {
        // The lock from Load would otherwise stay up if the server rejects the request.
        ScreenLocker.Unlock();
    }

    #region Члены IDisposable

    public virtual void Dispose()
    {
        PhotonServer.ServerConnected -= PhotonServer_ServerConnected;
        PhotonServer.ServerDisconnected -= PhotonServer_ServerDisconnected;
        PhotonServer.ClientSynchronized -= PhotonServer_ClientSynchronized;
        AuthorisedStrategy.OperationNotSupported -= AuthorisedStrategy_OperationNotSupported;
        CommonAuthorisedStrategy.ClientStateChanged -= CommonAuthorisedStrategy_ClientStateChanged;
    }
    #endregion
}

/// <summary>
/// Map location.
/// </summary>
public class MapLocation : Location
{
    /// <summary>
    /// Changes status of player on photon server.
    /// </summary>
    public override void ChangeServerStatus()
    {
        PhotonServer.Instance.GetStrategy<renbeMex.iPet.Client.Networking.CommonAuthorisedStrategy>().EnterToMap();
    }
}

public class Match3Location : Location
{
    public bool IsClientTurn { get; set; }

    public Match3Item[][] Grid { get; set; }

    public Match3Controller Match3Controller { get; protected set; }

    /// <summary>
    /// Unsubscribes from the base events first, then releases the board controller if one was
    /// created.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        if (Match3Controller != null)
        {
            Match3Controller.Dispose();
        }
    }
}

/// <summary>
/// Ocean location.
/// </summary>
public class OceanLocation : Location
{
}

/// <summary>
/// Park location.
/// </summary>
public class ParkLocation : Location
{
    /// <summary>
    /// Changes status of player on photon server.
    /// </summary>
    public override void ChangeServerStatus()
    {
        // Sends random coordinates: longitude between -180 and 180, latitude between -90 and 90,
        // converted from float to decimal.
        decimal lon = (decimal)UnityEngine.Random.Range(-180f, 180f);
        decimal lat = (decimal)UnityEngine.Random.Range(-90f, 90f);
        PhotonServer.Instance.GetStrategy<renbeMex.iPet.Client.Networking.CommonAuthorisedStrategy>().EnterToPark(lon, lat);
    }
}

/// <summary>
/// Shop location.
/// </summary>
public class ShopLocation : Location
{
    /// <summary>
    /// Changes status of player on photon server.
    /// </summary>
    public override void ChangeServerStatus()
    {
        PhotonServer.Instance.GetStrategy<renbeMex.iPet.Client.Networking.CommonAuthorisedStrategy>().EnterToShop();
    }
}

/// <summary>
/// Tower location.
/// </summary>
public class TowerLocation : Location
{
    /// <summary>
    /// Changes status of player on photon server.
    /// </summary>
    public override void ChangeServerStatus()
    {
        PhotonServer.Instance.GetStrategy<renbeMex.iPet.Client.Networking.CommonAuthorisedStrategy>().EnterToTower();
    }
}

/// <summary>
/// Training location.
/// </summary>
public class TrainingLocation : Location
{
    /// <summary>
    /// Changes status of player on photon server.
    /// </summary>
    public override void ChangeServerStatus()
    {
        PhotonServer.Instance.GetStrategy<renbeMex.iPet.Client.Networking.CommonAuthorisedStrategy>().EnterToTraining();
    }
}
