extern alias Stand;
using System;
using System.IO;
using System.Linq;
using JsonFx.Json;
using renbeMex.iPet.Client.Networking;
using renbeMex.iPet.Common.DataCodes;
using renbeMex.iPet.Common.EventCodes;
using Stand::GameServer;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using StateChangeOperations = renbeMex.iPet.Common.OperationCodes.CommonGameOperations.StateChangeOperations;
using static PlayerSteps;

/// <summary>
/// J7 map, J8 energy diamonds and J22 notifications and global screens, driven with the player's
/// commands against the stand-in server on a free loopback port; the screen is what the player prints.
/// </summary>
public class MapTests : IDisposable
{
    private static Server server = Serve(0);
    private readonly StringWriter screen = new StringWriter();
    private readonly TextWriter console = Console.Out;

    public MapTests()
    {
        Console.SetOut(screen);
    }

    public void Dispose()
    {
        Unhook();
        Console.SetOut(console);
    }

    /// <summary>Registers a new user, creates a pet and goes from the house to the map; returns the server's session.</summary>
    private static Session EnterMap()
    {
        Restart(server, null);
        var name = NewPet();
        GoTo("BackToMainMenu", "Map");
        return server.Sessions.Last(s => s.Account != null && s.Account.Email == name + "@mail.ru");
    }

    private static void GoTo(string button, string scene)
    {
        Run("tap " + button);
        Until(() => Application.loadedLevelName == scene && ScreenLocker.Text == null);
        Run("wait 1");
    }

    private static int Diamonds()
    {
        return Object.FindObjectsOfType(typeof(MapEnergyDiamond)).Length;
    }

    private static string DiamondsKey()
    {
        return "MapDiamondsLastDrop_" + Game.PlayerInfo.ID;
    }

    /// <summary>What the player printed since the last call.</summary>
    private string Printed()
    {
        var text = screen.ToString();
        screen.GetStringBuilder().Clear();
        return text;
    }

    [Fact]
    public void J7_MapEntersEachLocationThroughTheServerParkSaysComingSoonExitLogsOut()
    {
        var session = EnterMap();
        Assert.Equal((byte)StateChangeOperations.EnterToMap, session.Location);

        // To the map from the map keeps the map as it is (the exit below then stays on Start).
        var map = Game.CurrentLocation;
        Run("tap BackToMainMenu", "wait 10");
        Assert.Same(map, Game.CurrentLocation);
        var buttons = new[] { "Arena", "Tower", "Training", "Shop", "House", "Lab", "Bank" };
        var scenes = new[] { "Arena", "Tower", "Training", "Shop", "House_Room00", "Lab", "Bank" };
        var operations = new[] { StateChangeOperations.EnterToArenaLobby, StateChangeOperations.EnterToTower, StateChangeOperations.EnterToTrainingCamp,
            StateChangeOperations.EnterToShop, StateChangeOperations.EnterToHouse, StateChangeOperations.EnterToLab, StateChangeOperations.EnterToBank };
        for (int i = 0; i < buttons.Length; i++)
        {
            GoTo(buttons[i], scenes[i]);
            Assert.Equal((byte)operations[i], session.Location);
            Assert.Equal(scenes[i], Game.CurrentLocation.Name.ToString());
            GoTo("BackToMainMenu", "Map");
        }

        Printed();
        Run("tap Park", "tap FriendsHouse", "wait 10");
        Assert.Equal("Map", Application.loadedLevelName);
        Assert.Equal(new[] { "Эта локация скоро будет доступна!", "Эта локация скоро будет доступна!" }, MessageBox.GetQueue().Select(m => m.ViewInitializer.Text));
        Assert.Contains("[label textMessage] Эта локация скоро будет доступна!", Printed());
        Run("tap okButton", "wait 10", "tap okButton", "wait 10");
        Assert.Empty(MessageBox.GetQueue());

        GoTo("Exit", "Start");
        Assert.Null(Game.CurrentLocation);
        Until(() => PhotonServer.Instance.CurrentState.StateType == StateType.Connected);
        Run("wait 30");
        Assert.Equal("Start", Application.loadedLevelName);
        Assert.Null(Game.CurrentLocation);
    }

    [Fact]
    public void J8_EachDiamondGivesThreeEnergyFiveADayKeptInSaves()
    {
        EnterMap();
        Assert.Equal(5, Diamonds());
        Game.MyPet.Energy = 0;
        Run("tap Diamond(Clone)", "tap Diamond(Clone)", "wait 2");
        Assert.Equal(6, Game.MyPet.Energy);
        Assert.Equal(3, Diamonds());
        Assert.Contains("[label message] +3", Printed());
        var saved = JsonReader.Deserialize<MapEnergyBonusInfo>(PlayerPrefs.GetString(DiamondsKey()));
        Assert.Equal(3, saved.DiamondsCount);

        // The three left come back where they were; once all are taken none drop until a day later.
        GoTo("Arena", "Arena");
        GoTo("BackToMainMenu", "Map");
        var positions = Object.FindObjectsOfType(typeof(MapEnergyDiamond)).Select(d => ((MapEnergyDiamond)d).transform.position.x).OrderBy(x => x);
        Assert.Equal(saved.DiamondsPos.Select(p => p.x).OrderBy(x => x), positions);
        Run("tap Diamond(Clone)", "tap Diamond(Clone)", "tap Diamond(Clone)", "wait 2");
        Assert.Equal(15, Game.MyPet.Energy);
        GoTo("Arena", "Arena");
        GoTo("BackToMainMenu", "Map");
        Assert.Equal(0, Diamonds());

        saved = JsonReader.Deserialize<MapEnergyBonusInfo>(PlayerPrefs.GetString(DiamondsKey()));
        Assert.Equal(0, saved.DiamondsCount);
        PlayerPrefs.SetString(DiamondsKey(), PlayerPrefs.GetString(DiamondsKey()).Replace(saved.LastDrop.ToString("yyyy-MM-dd"), saved.LastDrop.AddDays(-1).ToString("yyyy-MM-dd")));
        GoTo("Arena", "Arena");
        GoTo("BackToMainMenu", "Map");
        Assert.Equal(5, Diamonds());
    }

    [Fact]
    public void J22_NotificationsMessageBoxesHintsTutorialAndEscape()
    {
        // Escape presses the back button of the screen shown: here Start's, later the arena's.
        Restart(server, null);
        Printed();
        Run("escape");
        Assert.Contains("[panel PanelManager] 00-Lobby", Printed());

        // Help pages: shown on the first visit of the map, paged, closed, reopened; later only the button.
        var session = EnterMap();
        Assert.Contains("[label TutorialTitle] Город (1/2)", Printed());
        Run("tap TutorialBtnRight");
        Assert.Contains("[label TutorialTitle] Кнопка выхода (2/2)", Printed());
        Run("tap TutorialBtnClose", "wait 1", "tap tutorial_btn");
        Assert.Contains("[label TutorialText] Выход в главное меню", Printed());
        Run("tap TutorialBtnClose", "wait 1");
        GoTo("Arena", "Arena");
        Printed();
        Run("escape");
        Until(() => Application.loadedLevelName == "Map" && ScreenLocker.Text == null);
        Run("wait 1");
        Assert.DoesNotContain("TutorialTitle", Printed());
        Assert.NotNull(GameObject.Find("tutorial_btn"));

        // Level up.
        Game.MyPet.TotalExperience += 100;
        Run("wait 1");
        Assert.Contains("[label textMessage] Поздравляем! Вы только что заработали 2 уровень!", Printed());
        Run("tap okButton", "wait 10");

        // Medal earned: the dialog, the medal and the balance.
        PhotonServer.Instance.GetStrategy<PetUpdateStrategy>().BuyMedal("medal_hunter");
        Until(() => Game.MyPet.Medals.Any(m => m.Id == "medal_hunter"));
        Assert.Equal(950, Game.MyPet.Balance.Virtual);
        Assert.Contains("[label textMessage] Поздравляем, Вы получили медаль", Printed());
        Run("tap okButton", "wait 10");

        // Daily lab and battle awards: dialogs in turn, the items added to the chest.
        int chest = Game.MyPet.Chest.Slots.Sum(s => s.ItemsCount);
        lock (server.Sync)
        {
            LabHandler.Award(session, (byte)NotificationEvents.AwardLabGamePlayer, LabDataCodes.GameResults, (short)120, true);
            LabHandler.Award(session, (byte)NotificationEvents.AwardBattleFighter, PetDataCodes.ELO, 1040, true);
        }
        Until(() => MessageBox.GetQueue().Length == 2);
        Assert.Contains("Ваш результат: 120 очков. Вы получили:", Printed());
        Run("tap okButton", "wait 10");
        Assert.Contains("[label textMessage] Вы первый(ая) в рейтинге боёвки за", Printed());
        Assert.Equal(chest + 2, Game.MyPet.Chest.Slots.Sum(s => s.ItemsCount));
        Run("tap okButton", "wait 10");
        Assert.Empty(MessageBox.GetQueue());

        // Energy while away, after the engine's call at start (not paused): ten minutes in the
        // background give 600 / 120 = 5.
        Game.MyPet.Energy = 0;
        Host.Pause(false);
        Host.Pause(true);
        PlayerPrefs.SetString("CradleTimeStamp", DateTime.UtcNow.AddMinutes(-10).ToString());
        Host.Pause(false);
        Assert.Equal(5, Game.MyPet.Energy);
        Assert.False(PlayerPrefs.HasKey("CradleTimeStamp"));

        // The server going away sends the player to the Start screen.
        server.Stop();
        Until(() => Application.loadedLevelName == "Start");
        Assert.Null(Game.CurrentLocation);
        server = Serve(server.Port);
    }
}
