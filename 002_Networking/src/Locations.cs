using System;
using System.Collections.Generic;
using renbeMex.iPet.Client.Networking;

/// <summary>
/// Arena location.
/// </summary>
public class ArenaLocation : Location
{
    /// <summary>
    /// Changes status of player on photon server.
    /// </summary>
    public override void ChangeServerStatus()
    {
        PhotonServer.Instance.GetStrategy<CommonAuthorisedStrategy>().EnterToArenaLobby();
    }
}

/// <summary>
/// Bank location.
/// </summary>
public class BankLocation : Location
{
    /// <summary>
    /// Changes status of player on photon server.
    /// </summary>
    public override void ChangeServerStatus()
    {
		PhotonServer.Instance.GetStrategy<CommonAuthorisedStrategy>().EnterToBank();
    }
}

/// <summary>
/// Battle location.
/// </summary>
public class BattleLocation : Match3Location
{
    /// <summary>
    /// Gets or sets the battle info.
    /// </summary>
    /// <value>
    /// The battle info.
    /// </value>
    public BattleInfo BattleInfo { get; set; }
    /// <summary>
    /// Holds the same array as Grid when loaded from BattleInfo, not a copy.
    /// </summary>
    public Match3Item[][] LastGrid { get; set; }
    
    public override void Load(bool changeServerStatus, params object[] param)
    {
        base.Load(changeServerStatus, param);

        // Expects exactly two params: a BattleInfo and then a bool for whose turn it is. Any other
        // count only logs an error and creates no Match3Controller.
        if (param != null && param.Length == 2)
        {
            if (param[0] is BattleInfo)
            {
                BattleInfo = (BattleInfo)param[0];
                Grid = BattleInfo.ItemsMartix;
                LastGrid = BattleInfo.ItemsMartix;
            }
            else
            {
                UnityEngine.Debug.LogError("Loading BattleLocation: Wrong params in BattleLocation object");
            }

            if (param[1] is bool)
            {
                IsClientTurn = (bool)param[1];
            }
            else
            {
                UnityEngine.Debug.LogError("Loading BattleLocation: Wrong params in BattleLocation object");
            }

            // Built even when one of the two params had the wrong type, using whatever Grid and
            // turn values were set.
            Match3Controller = new Match3Controller(new BattleController(), Grid, false, true);
        }
        else
        {
            UnityEngine.Debug.LogError("Loading BattleLocation: Wrong params in BattleLocation object");
        }
    }

    protected override void HandleServerDisconnected(object sender, EventArgs e)
    {
        base.HandleServerDisconnected(sender, e);

        // After a disconnect the player goes back to the last location, without telling the
        // server.
        LocationManager.ChangeLocation(Game.LastLocationName, false);
    }
}

/// <summary>
/// Friends house location.
/// </summary>
public class FriendsHouseLocation : Location
{
}

/// <summary>
/// House location.
/// </summary>
public class HouseRoomLocation : Location
{
    /// <summary>
    /// Changes status of player on photon server.
    /// </summary>
    public override void ChangeServerStatus()
    {
        PhotonServer.Instance.GetStrategy<renbeMex.iPet.Client.Networking.CommonAuthorisedStrategy>().EnterToHouse();
    }
}

/// <summary>
/// Craft location.
/// </summary>
public class LabCraftLocation : Location
{
    /// <summary>
    /// Changes status of player on photon server.
    /// </summary>
    public override void ChangeServerStatus()
    {
        PhotonServer.Instance.GetStrategy<renbeMex.iPet.Client.Networking.CommonAuthorisedStrategy>().EnterToLab();
    }
}

/// <summary>
/// Lab location.
/// </summary>
public class LabLocation : Location
{
    /// <summary>
    /// Changes status of player on photon server.
    /// </summary>
    public override void ChangeServerStatus()
    {
        PhotonServer.Instance.GetStrategy<CommonAuthorisedStrategy>().EnterToLab();
    }
}

public class LabMiniGameLocation : Match3Location
{
    /// <summary>
    /// The lab board is always 6 by 6.
    /// </summary>
    public readonly int Match3GridWidth = 6;
    public readonly int Match3GridHeight = 6;

    public LabMiniGameLocation()
    {
        SelectedBonuses = new List<PowerView>();
        TotalCollected = new Match3ObjectsCount();
    }

    public List<PowerView> SelectedBonuses { get; set; }

    public Match3ObjectsCount TotalCollected { get; set; }

    public override void Load(bool changeServerStatus, params object[] param)
    {
        base.Load(changeServerStatus, param);

        // The lab minigame is single-player, so it is always the client's turn.
        IsClientTurn = true;
    }

    public override void ChangeServerStatus()
    {
        PhotonServer.Instance.GetStrategy<CommonAuthorisedStrategy>().EnterToLab();
    }

    /// <summary>
    /// Builds a fresh board and controller; a controller built earlier is replaced without being
    /// disposed here.
    /// </summary>
    public void InitializeMiniGame()
    {
        LabMatch3GridGenerator generator = new LabMatch3GridGenerator();
        Grid = generator.GenerateGrid(Match3GridWidth, Match3GridHeight);
        Match3Controller = new Match3Controller(new LabMatch3Controller(), Grid, true, false);

        SelectedBonuses.Clear();
        foreach (Bonus bonus in BonusFactory.GetAvailableBonuses(Game.MyPet))
        {
            PowerView view = new UnityEngine.GameObject("Bonus_" + bonus.Id).AddComponent<PowerView>();
            view.Power = bonus;
            SelectedBonuses.Add(view);
        }
    }
}
