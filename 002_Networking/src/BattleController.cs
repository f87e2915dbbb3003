using System;
using System.Collections.Generic;
using renbeMex.iPet.Client.Networking;

/// <summary>
/// The battle's match-3 operations: moves, powers and messages go to the server through
/// BattleStrategy; the server's answers are applied to the board and the battle info and passed on
/// to the battle screens.
/// </summary>
public class BattleController : IMatch3Operations
{
    private BattleLocation location;

    /// <summary>
    /// The current location must be the BattleLocation being loaded.
    /// </summary>
    public BattleController()
    {
        if (Game.CurrentLocation != null)
        {
            location = (BattleLocation)Game.CurrentLocation;
        }

        BattleStrategy.BattleObjectsCollected += BattleStrategy_BattleObjectsCollected;
        BattleStrategy.BattleSkillUsed += BattleStrategy_BattleSkillUsed;
        BattleStrategy.BattleItemUsed += BattleStrategy_BattleItemUsed;
        BattleStrategy.TurnTimeout += BattleStrategy_TurnTimeout;
        BattleStrategy.TextMessageReceived += BattleStrategy_TextMessageReceived;
        BattleStrategy.BattleGridGenerated += BattleStrategy_BattleGridGenerated;
        BattleStrategy.PlayerWinBattle += BattleStrategy_PlayerWinBattle;
        BattleStrategy.EnemyPetOfflineInBattle += BattleStrategy_PlayerWinBattle;
    }

    public static event EventHandler BattleOperationPerformed;
    public static event EventHandler<BattleOperationEventArgs> TurnTimeout;
    public static event EventHandler<BattleObjectsCollectedEventArgs> BattleObjectsCollected;
    public static event EventHandler<BattleSkillUsedEventArgs> BattleSkillUsed;
    public static event EventHandler<BattleItemUsedEventArgs> BattleItemUsed;
    public static event EventHandler<TextMessageEventArgs> MessageReceived;
    public static event EventHandler BattleEnded;
    public static event EventHandler TurnSwitched;

    private BattleStrategy Strategy
    {
        get { return PhotonServer.Instance.GetStrategy<BattleStrategy>(); }
    }

    /// <summary>
    /// The swap is made on the board only when the server sends it back as collected.
    /// </summary>
    public void CollectObjects(Point first, Point second)
    {
        OnBattleOperationPerformed();
        Strategy.CollectBattleObjects(first, second);
    }

    /// <summary>
    /// The server sends a new grid by itself when the board has no moves left.
    /// </summary>
    public void RequestNewGrid()
    {
    }

    public void SendMessage(string message)
    {
        Strategy.SendMessage(message);
    }

    /// <summary>
    /// Skills go with their context; any other power is an elixir.
    /// </summary>
    public void UsePower(IPower power, ContextData context)
    {
        AssertUtils.NotNull(power, "power");
        AssertUtils.NotNull(context, "context");

        OnBattleOperationPerformed();

        if (power is ActiveSkill)
        {
            Strategy.UseBattleSkill((ActiveSkill)power, context);
        }
        else
        {
            Strategy.UseElixir((ElixirItem)power);
        }
    }

    public void Dispose()
    {
        BattleStrategy.BattleObjectsCollected -= BattleStrategy_BattleObjectsCollected;
        BattleStrategy.BattleSkillUsed -= BattleStrategy_BattleSkillUsed;
        BattleStrategy.BattleItemUsed -= BattleStrategy_BattleItemUsed;
        BattleStrategy.TurnTimeout -= BattleStrategy_TurnTimeout;
        BattleStrategy.TextMessageReceived -= BattleStrategy_TextMessageReceived;
        BattleStrategy.BattleGridGenerated -= BattleStrategy_BattleGridGenerated;
        BattleStrategy.PlayerWinBattle -= BattleStrategy_PlayerWinBattle;
        BattleStrategy.EnemyPetOfflineInBattle -= BattleStrategy_PlayerWinBattle;
    }

    /// <summary>
    /// Takes both fighters' health and mana from the server and whose turn it is now; returns
    /// true when the turn passed to the other side.
    /// </summary>
    private bool UpdateBattleInfo(BattleOperationEventArgs e)
    {
        location.BattleInfo.ClientHealth = e.ClientHealth;
        location.BattleInfo.EnemyHealth = e.EnemyHealth;
        location.BattleInfo.ClientMana = new Dictionary<BattleManaTypes, int>(e.ClientMana);
        location.BattleInfo.EnemyMana = new Dictionary<BattleManaTypes, int>(e.EnemyMana);

        bool turnSwitched = location.IsClientTurn != e.IsClientTurn;
        location.IsClientTurn = e.IsClientTurn;
        return turnSwitched;
    }

    private void BattleStrategy_BattleObjectsCollected(object sender, BattleObjectsCollectedEventArgs e)
    {
        bool turnSwitched = UpdateBattleInfo(e);
        location.Match3Controller.Swap(e.First, e.Second);

        if (BattleObjectsCollected != null)
        {
            BattleObjectsCollected(this, e);
        }
        OnTurnSwitched(turnSwitched);
    }

    /// <summary>
    /// Effects on the board are played with the skill's context; health and mana come from the
    /// server, so effects that need the pet are not applied here.
    /// </summary>
    private void BattleStrategy_BattleSkillUsed(object sender, BattleSkillUsedEventArgs e)
    {
        bool turnSwitched = UpdateBattleInfo(e);
        e.ContextData.Set("Location", location);
        if (e.ActiveSkill.CanApply(e.ContextData))
        {
            e.ActiveSkill.Apply(e.ContextData);
        }

        if (BattleSkillUsed != null)
        {
            BattleSkillUsed(this, e);
        }
        OnTurnSwitched(turnSwitched);
    }

    /// <summary>
    /// The player's own elixir is used up from the chest and the pet saved with the server's time.
    /// </summary>
    private void BattleStrategy_BattleItemUsed(object sender, BattleItemUsedEventArgs e)
    {
        bool turnSwitched = UpdateBattleInfo(e);
        if (e.PetId == Game.MyPet.Id)
        {
            ContextData context = new ContextData();
            context.Set("PlayerPet", Game.MyPet);
            e.Item.Apply(context);
            SavesManager.SavePet(e.ServerTimestamp);
        }

        if (BattleItemUsed != null)
        {
            BattleItemUsed(this, e);
        }
        OnTurnSwitched(turnSwitched);
    }

    private void BattleStrategy_TurnTimeout(object sender, BattleOperationEventArgs e)
    {
        bool turnSwitched = UpdateBattleInfo(e);

        if (TurnTimeout != null)
        {
            TurnTimeout(this, e);
        }
        OnTurnSwitched(turnSwitched);
    }

    private void BattleStrategy_TextMessageReceived(object sender, TextMessageEventArgs e)
    {
        if (MessageReceived != null)
        {
            MessageReceived(this, e);
        }
    }

    private void BattleStrategy_BattleGridGenerated(object sender, GridGeneratedEventArgs e)
    {
        location.Match3Controller.SetNewGrid(e.Grid);
    }

    /// <summary>
    /// Ends the battle for a win and for an enemy gone offline alike: EnemyPetId names the beaten
    /// pet, so the player lost when it is their own. Awards are added and saved, and the result is
    /// shown when the board gets to it.
    /// </summary>
    private void BattleStrategy_PlayerWinBattle(object sender, PlayerWinBattleEventArgs e)
    {
        int coins = 0;
        Game.MyPet.TotalExperience += e.Experience;
        if (e.Money != null)
        {
            Game.MyPet.AddMoney(e.Money);
            coins = e.Money.Virtual;
        }
        if (e.Item != null)
        {
            Game.MyPet.AddItem(e.Item);
        }
        SavesManager.SavePet(e.ServerTimestamp);

        string text = e.EnemyPetId == Game.MyPet.Id ? "Вы проиграли. Вы получаете:" : "Вы победили! Вы получаете:";
        MessageBoxViewData viewData = new MessageBoxShare(text, null, e.Item, coins, e.Experience, false);
        location.Match3Controller.EndGame(new Match3GameEndedEventArgs { ViewData = viewData, IsImpotrant = true });

        if (BattleEnded != null)
        {
            BattleEnded(this, EventArgs.Empty);
        }
    }

    private void OnBattleOperationPerformed()
    {
        if (BattleOperationPerformed != null)
        {
            BattleOperationPerformed(this, EventArgs.Empty);
        }
    }

    private void OnTurnSwitched(bool turnSwitched)
    {
        if (turnSwitched && TurnSwitched != null)
        {
            TurnSwitched(this, EventArgs.Empty);
        }
    }
}
