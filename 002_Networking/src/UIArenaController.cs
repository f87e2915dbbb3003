/*
 * Runs the arena lobby screen. It asks the server for top fighters on start and fills the top-ten
 * list when the reply event fires. It also sends a battle invite to the lobby's current enemy, or
 * moves on to the next candidate. The handler is subscribed in OnEnable, which Unity runs before
 * Start, so it is in place before the request goes out.
 */
using renbeMex.iPet.Common;

public class UIArenaController : UIRiggingViewController
{
	#region Public memebers
	public ArenaLobbyView arenaLobbyView;
	public TopTenView topTenList;
	#endregion

	#region Unity engine
	protected override void Start()
	{
		base.Start();
		GetTopFighters();
	}

    protected void OnEnable()
    {
        BattleStrategy.TopFightersReceived += BattleStrategy_TopFightersReceived;
    }

    protected void OnDisable()
    {
        BattleStrategy.TopFightersReceived -= BattleStrategy_TopFightersReceived;
    }
	#endregion

	#region Public methods
	public void FightWithRandomPet()
	{
	    iPetLogger.Log(iPetLogger.LogTypes.Domain, "Inviting {0} to battle", arenaLobbyView.enemy.UserId);
        GoogleAnalyticsHelper.Instance.LogPage("Arena.Fight");
		// The fight button is disabled before the energy check and the invite call, and this
		// method never re-enables it.
		arenaLobbyView.fightButton.controlIsEnabled = false;
		InviteToBattle(arenaLobbyView.enemy.UserId);
		SoundPlayer.PlaySound("ButtonClick");
	}

	public void FindNext()
	{
		arenaLobbyView.GetNextUser();
		SoundPlayer.PlaySound("ButtonClick");
	}
	#endregion

	#region Private methods
	// Пригласить в битву
	private void InviteToBattle(string userId)
	{
	    var energyConfig = ConfigReader.LoadLevelDependentStatsConfig();
	    // The energy cost comes from a per-level array indexed by Level - 1, so a level 1 pet
	    // reads index 0. When energy is below the cost, a message box is shown and no invite is
	    // sent.
	    if (Game.MyPet.Energy < energyConfig.BattleEnergyFlow[Game.MyPet.Level - 1])
	    {
	        var messageBoxInfo = new MessageBoxInfo("Недостаточно энергии для приглашения на битву!", false, null);
            MessageBox.Show(messageBoxInfo, false);
	    }
	    else
	    {
		    // If the battle strategy is not available, nothing happens here.
		    var battleStrategy = BaseGenericSingleton<PhotonServer>.Instance.GetStrategy<BattleStrategy>();
		    if (battleStrategy != null)
		    {
		        battleStrategy.InviteToBattle(userId);
		    }
	    }
	}

	// Запросить топы
	private void GetTopFighters()
	{
	    var battleStrategy = BaseGenericSingleton<PhotonServer>.Instance.GetStrategy<BattleStrategy>();
        if (battleStrategy != null)
	    {
            battleStrategy.GetTopFighters();
	    }
	}
	#endregion

    #region Event handlers
    /// <summary>
    /// Fires on the static BattleStrategy event, so the subscription is removed in OnDisable. It
    /// passes both the daily and the total score collections to the list view.
    /// </summary>
    private void BattleStrategy_TopFightersReceived(object sender, TopFightersReceivedEventArgs e)
    {
        topTenList.InitializeLists(e.DayScores, e.TotalScores);
    }
    #endregion
}
