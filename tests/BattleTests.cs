extern alias Stand;
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using renbeMex.iPet.Client.Networking;
using renbeMex.iPet.Common.DataCodes;
using renbeMex.iPet.Common.DataContracts;
using renbeMex.iPet.Common.EventCodes;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static PlayerSteps;

/// <summary>J19 arena, J20 tower and J21 battle (with the turn rules) through the player against the stand-in
/// server, which plays the other side; the result rules BattleController takes from the server's events.</summary>
public class BattleTests : IDisposable
{
    /// <summary>
    /// Created once for all tests of the class; J19 starts a server of its own instead.
    /// </summary>
    private static readonly Stand::GameServer.Server server = Serve(0);
    /// <summary>
    /// Names of the turn events in the order they were raised; J21 compares the whole list exactly,
    /// so each new instance starts it empty.
    /// </summary>
    private readonly List<string> raised = new List<string>();
    private readonly EventHandler switched;
    private readonly EventHandler<BattleOperationEventArgs> timeout;
    private readonly EventHandler<Match3GridEventArgs> generated;
    /// <summary>
    /// The last grid the client announced through GridGenerated; Move tries its candidate swaps on
    /// copies of it.
    /// </summary>
    private Match3Item[][] board;

    public BattleTests()
    {
        server.EnemyMoveDelay = TimeSpan.FromSeconds(0.3);
        BattleController.TurnSwitched += switched = (s, e) => raised.Add("TurnSwitched");
        // On the first timeout the turn limit goes back up to 30 seconds, so a single timeout
        // happens and the rest of the battle is played without one.
        BattleController.TurnTimeout += timeout = (s, e) => { raised.Add("TurnTimeout"); server.TurnTimeout = TimeSpan.FromSeconds(30); };
        Match3Controller.GridGenerated += generated = (s, e) => board = e.Grid;
    }

    public void Dispose()
    {
        BattleController.TurnSwitched -= switched;
        BattleController.TurnTimeout -= timeout;
        Match3Controller.GridGenerated -= generated;
        Unhook();
    }

    /// <summary>A fresh client registers a new user and creates its pet; returns the name.</summary>
    private static string NewPlayer()
    {
        Restart(server, null);
        return NewPet();
    }

    /// <summary>From the house over the map to the location (or to the battle it leads to), once started.</summary>
    private static void Open(string location)
    {
        // Battle is not reached over the map, because a fight started elsewhere loads it, so for
        // it only the wait for the scene and the extra frames remain.
        if (location != "Battle")
        {
            Run("tap BackToMainMenu");
            Until(() => Application.loadedLevelName == "Map");
            Run("tap " + location);
        }
        Until(() => Application.loadedLevelName == location);
        Player.Program.Frames(2);
    }

    /// <summary>
    /// The neighbours whose swap, played on a copy by the client's board rules, collects most skulls
    /// (or, before the skill, brings red or green mana, the skills' costs, highest).
    /// </summary>
    private Point[] Move(bool skulls, IDictionary<BattleManaTypes, int> mana)
    {
        Point[] best = null;
        // The 72 values of i cover the 36 cells twice: first is (i / 12, i % 12 / 2), even i pairs
        // it with the cell to the right and odd i with the cell below. For example, i = 13 gives
        // (1, 0) and (1, 1). top starts at -1, so any legal swap is taken even if it scores 0, and
        // the result is null only when no swap is possible.
        for (int i = 0, top = -1; i < 72; i++)
        {
            Point first = new Point(i / 12, i % 12 / 2), second = i % 2 == 0 ? new Point(first.x + 1, first.y) : new Point(first.x, first.y + 1);
            // The board is copied for each candidate, so the trial swaps never change the grid the
            // client shows.
            var match3 = new Match3(board.Select(c => c.Select(item => new Match3Item(item.Col, item.Row, item.Type)).ToArray()).ToArray(), false, true);
            // Cells past index 5 are outside the 6 by 6 grid.
            if (second.x > 5 || second.y > 5 || !match3.CanSwap(first, second))
            {
                continue;
            }
            // Red and green start from the client's current mana, so the mana-based score is the
            // total after the swap.
            int got = 0, red = mana[BattleManaTypes.Red], green = mana[BattleManaTypes.Green];
            match3.CombinationFound += (s, e) =>
            {
                // Each combination the swap reports adds ten points per skull and one per red or
                // green stone. For example, 3 skulls and 3 red stones score 33.
                got += 10 * e.ObjectsCount[Match3ItemType.Skull] + e.ObjectsCount[Match3ItemType.Red] + e.ObjectsCount[Match3ItemType.Green];
                red += e.ObjectsCount[Match3ItemType.Red];
                green += e.ObjectsCount[Match3ItemType.Green];
            };
            match3.TrySwap(first, second);
            if (!skulls)
            {
                // Before the skill has been used, the score is the higher of the two mana totals
                // after the swap. For example, red 4 and green 2 plus a combination of 3 green
                // stones gives 5.
                got = Math.Max(red, green);
            }
            // The strict comparison keeps the earliest of several equally good swaps.
            if (got > top) { top = got; best = new[] { first, second }; }
        }
        return best;
    }

    [Fact]
    public void J19_ArenaShowsTopFightersAndTheNextEnemyAndInvitesToBattle()
    {
        // A server of its own, where the rival is the only other pet.
        var arena = Serve(0);
        Restart(arena, null);
        var rival = NewPet();
        Restart(arena, null);
        var me = NewPet();
        Open("Arena");
        Run("tap OveralTabButtonPressed");
        Func<List<string>> rows = () => Object.FindObjectsOfType(typeof(TopTenItemView)).Cast<TopTenItemView>().Select(v => v.nickname.Text).ToList();
        // Both pets must appear in the overall top list before the lobby is used.
        Until(() => rows().Contains(me) && rows().Contains(rival));
        var lobby = ((UIArenaController)Object.FindObjectOfType(typeof(UIArenaController))).arenaLobbyView;
        Run("tap FindNext");
        Until(() => lobby.enemy != null);
        Assert.NotEqual(me, lobby.enemy.Name);
        Assert.Equal(lobby.enemy.Name, Label("userName"));

        // With no one to fight the avatar goes; the rival coming back brings it back.
        Func<bool> avatar = () => Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Any(t => t.name.EndsWith("Kid(Clone)"));
        Assert.True(avatar());
        var account = arena.Accounts.First(a => a.Username == rival);
        var pet = account.Pet;
        // The rival's pet is removed and restored under the server's Sync lock, because the server
        // reads its accounts while the test runs.
        lock (arena.Sync)
        {
            account.Pet = null;
        }
        Run("tap FindNext");
        Until(() => Label("userName") == "Нет онлайн игроков" && !avatar());
        lock (arena.Sync)
        {
            account.Pet = pet;
        }
        Run("tap FindNext");
        Until(() => Label("userName") == rival);
        Run("wait 1");
        Assert.True(avatar());
        Run("tap FightWithRandomPet");
        Open("Battle");
        var enemy = ((BattleLocation)Game.CurrentLocation).BattleInfo.EnemyPet;
        // The last pair checks that the enemy is a player pet and not a tower mob.
        Assert.Equal(new object[] { lobby.enemy.Name, LocationNames.Arena, true }, new object[] { enemy.Name, Game.LastLocationName, enemy.Gender != Gender.Mob });
        arena.Stop();
    }

    [Fact]
    public void J20_TowerLevelShowsItsMobAndAFightSpendsEnergyAndStartsTheBattle()
    {
        NewPlayer();
        Open("Tower");
        var mobs = ConfigReader.LoadMobsConfig().Mobs;
        Assert.Equal(mobs[0].Name, Label("mobName"));
        // Levels count from 1, so two steps up and one down show level 2 and the second mob.
        Run("tap UpButtonPressed", "tap UpButtonPressed", "tap DownButtonPressed");
        Assert.Equal(new[] { "Уровень 2", mobs[1].Name }, new[] { Label("levelLabel"), Label("mobName") });
        int energy = Game.MyPet.Energy;
        Run("tap MobFight");
        Assert.Equal(energy - Game.LevelDependentConfig.TowerEnergyFlow[0], Game.MyPet.Energy);
        Open("Battle");
        var enemy = ((BattleLocation)Game.CurrentLocation).BattleInfo.EnemyPet;
        // The chosen tower level is also kept in PlayerPrefs under TowerLevelKey.
        Assert.Equal(new object[] { mobs[1].Name, Gender.Mob, 2 }, new object[] { enemy.Name, enemy.Gender, PlayerPrefs.GetInt("TowerLevelKey", 0) });
    }

    [Fact]
    public void J21_BattleTurnsStonesSkillElixirChatTimeoutToTheEndAndBack()
    {
        NewPlayer();
        Open("Tower");
        var account = server.Accounts.First(a => a.Pet != null && a.Pet.Id == Game.MyPet.Id);
        // The elixir and the two skills are given both to the server's account and to the client's
        // pet, so that both sides agree on what can be used.
        account.AddItem("elixir_health", "ElixirItems");
        account.Pet.Skills = new List<SkillDTO> { new SkillDTO { Id = "skill_cross", Level = 1 }, new SkillDTO { Id = "skill_square", Level = 1 } };
        Game.MyPet.AddItem(ItemsFactory.GetChestItemByID("elixir_health"));
        foreach (var k in account.Pet.Skills)
        {
            Game.MyPet.LearnedSkills.Learn(SkillFactory.CreateSkill(k.Id, k.Level));
        }
        int money = Game.MyPet.Balance.Virtual, experience = Game.MyPet.TotalExperience;
        // With a half-second limit, the client's first turn runs out, which gives the TurnTimeout
        // event checked below.
        server.TurnTimeout = TimeSpan.FromSeconds(0.5);
        // Four steps up from level 1 before the fight is started.
        Run("tap UpButtonPressed", "tap UpButtonPressed", "tap UpButtonPressed", "tap UpButtonPressed", "tap MobFight");
        Open("Battle");
        var battle = (BattleLocation)Game.CurrentLocation;
        var info = battle.BattleInfo;
        board = battle.Grid;
        Until(() => raised.Contains("TurnTimeout") && battle.IsClientTurn);
        // The timeout hands the turn to the enemy, and its move hands it back.
        Assert.Equal(new[] { "TurnTimeout", "TurnSwitched", "TurnSwitched" }, raised);
        server.TurnTimeout = TimeSpan.FromSeconds(30);
        int health = info.ClientHealth;
        Run("tap elixir_health(Clone)");
        Until(() => Label("itemInfoLabel") == "Я использовал \nЭликсир здоровья");
        // The elixir heals 20 and is used up, and using it raises no turn event, so the turn count
        // stays at 3.
        Assert.Equal(new object[] { health + 20, 0, 3 }, new object[] { info.ClientHealth, Game.MyPet.Chest.GetElixirs().Count, raised.Count(r => r.StartsWith("Turn")) });
        Run("tap SendMessage", "type keyboard Привет");
        Until(() => Label("textMessageLabel") == "Привет");
        var skills = Game.MyPet.LearnedSkills.Cast<ActiveSkill>().ToList();
        Func<bool> ended = () => info.EnemyHealth <= 0 || info.ClientHealth <= 0, skilled = () => Label("skillInfoLabel").StartsWith("Я использовал");
        // Each round waits until it is the client's turn or a pet's health has reached 0.
        for (Until(() => battle.IsClientTurn || ended()); !ended(); Until(() => battle.IsClientTurn || ended()))
        {
            int mana = info.ClientMana.Values.Sum(), enemyHealth = info.EnemyHealth;
            // The first learned skill whose cost is covered for every mana kind; ManaCost is
            // looked up by the mana kind's name.
            var skill = skills.FirstOrDefault(k => info.ClientMana.All(m => m.Value >= k.ManaCost[m.Key.ToString()]));
            if (!skilled() && skill != null)
            {
                // The skill is aimed at the stone in cell (2, 2).
                Run("tap " + skill.Id + "(Clone)", "tap Item_2_2");
                Until(() => Label("skillInfoLabel") == "Я использовал \n" + skill.Name);
                continue;
            }
            Point[] move = null;
            // Move is retried until the current board allows a swap.
            Until(() => (move = Move(skilled(), info.ClientMana)) != null);
            Run("tap Item_" + move[0].x + "_" + move[0].y, "tap Item_" + move[1].x + "_" + move[1].y);
            Until(() => !battle.IsClientTurn);
            // Each swap must either raise the client's total mana or damage the enemy.
            Assert.True(info.ClientMana.Values.Sum() > mana || info.EnemyHealth < enemyHealth);
            // Waits for the red mana label to show the new value before the next round.
            Until(() => Label("myRedManaLabel") == info.ClientMana[BattleManaTypes.Red].ToString());
        }
        // The battle must not end before the skill has been used at least once.
        Assert.True(skilled());
        bool won = info.EnemyHealth <= 0;
        // The result is the queued share message whose text ends as the win or loss text does.
        Func<MessageBoxShare> result = () => MessageBox.GetQueue().Select(m => m.ViewInitializer).OfType<MessageBoxShare>()
            .FirstOrDefault(v => v.Text.EndsWith(". Вы получаете:") || v.Text.EndsWith("! Вы получаете:"));
        Until(() => result() != null);
        Assert.Equal(won ? "Вы победили! Вы получаете:" : "Вы проиграли. Вы получаете:", result().Text);
        // The server pays 30 coins for a win and none for a loss, and the balance and experience
        // grow by exactly the amounts shown.
        Assert.Equal(new[] { won ? 30 : 0, money + result().Coins, experience + result().Experience }, new[] { result().Coins, Game.MyPet.Balance.Virtual, Game.MyPet.TotalExperience });
        // Up to five rounds of OK and a wait are tried, until the battle scene has been left.
        for (int i = 0; i < 5 && Application.loadedLevelName == "Battle"; i++)
        {
            Run("tap okButton", "wait 10");
        }
        Assert.Equal("Tower", Application.loadedLevelName);
    }

    /// <summary>A battle loaded as BattleConfirmed loads it, own pet "me", client's turn (no scene).</summary>
    private static BattleLocation LoadBattle()
    {
        Quit();
        // With no scene loader, the location is loaded without a scene.
        Host.LoadScene = null;
        Game.PlayerInfo = new AuthInfo { ID = "u" };
        SavesManager.UserSaveData = new UserSaveData();
        Game.MyPet = TypesConverter.PetDtoToPlayerPet(new PetDTO { Id = "me", Nickname = "Rex", Genome = "_0_0_0_0", Rigging = new List<RigItemDTO>() });
        var mana = Enum.GetValues(typeof(BattleManaTypes)).Cast<BattleManaTypes>().ToDictionary(m => m, m => 0);
        var location = (BattleLocation)new LocationFactory().CreateGameLocation(LocationNames.Battle);
        location.Load(false, new BattleInfo { ClientHealth = 100, EnemyHealth = 100, ClientMana = mana, EnemyMana = mana, EnemyPet = new EnemyPet("Enemy", new Genom("_0_0_0_0")),
            ItemsMartix = TypesConverter.CreateMatch3Grid(Enumerable.Range(0, 36).Select(i => (BattleObjectKind)(1 + (i + i / 6) % 4)).ToArray(), 6, 6) }, true);
        return location;
    }

    private static void Raise(BattleEvents code, params object[] p)
    {
        var parameters = new Dictionary<byte, object>();
        // p holds pairs of a data code and its value, so the codes are at even places.
        for (int i = 0; i < p.Length; i += 2)
        {
            parameters[Convert.ToByte(p[i])] = p[i + 1];
        }
        new BattleStrategy(null).HandleEvent(new EventHandlingData(new EventData { Code = (byte)code, Parameters = parameters }));
    }

    [Theory]
    [InlineData(BattleEvents.PlayerWinBattle, "enemy", "Вы победили! Вы получаете:")]
    [InlineData(BattleEvents.EnemyPetOffline, "enemy", "Вы победили! Вы получаете:")]
    [InlineData(BattleEvents.PlayerWinBattle, "me", "Вы проиграли. Вы получаете:")]
    public void TheBattleIsLostOnlyWhenTheBeatenPetIsOwnAndTheAwardsSentAreAdded(BattleEvents code, string beaten, string text)
    {
        var battle = LoadBattle();
        int experience = Game.MyPet.TotalExperience, money = Game.MyPet.Balance.Virtual;
        // The awards are sent as shorts: 30 experience and 15 coins.
        Raise(code, PetDataCodes.PetId, beaten, PetDataCodes.Experience, (short)30, PetDataCodes.VirtualMoney, (short)15);
        Match3Event ended;
        while ((ended = battle.Match3Controller.GetNextEvent()).Type != Match3EventType.GameEnded) { }
        var view = (MessageBoxShare)((Match3GameEndedEventArgs)ended.Args).ViewData;
        Assert.Equal(text, view.Text);
        // The awards sent are shown and added whether the battle was won or lost.
        Assert.Equal(new[] { 15, 30, money + 15, experience + 30 }, new[] { view.Coins, view.Experience, Game.MyPet.Balance.Virtual, Game.MyPet.TotalExperience });
    }
}
