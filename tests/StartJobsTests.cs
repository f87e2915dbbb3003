extern alias Stand;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using renbeMex.iPet.Client.Networking;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using GameServer = Stand::GameServer;
using static PlayerSteps;

/// <summary>
/// J1-J6 and J23 through the Start and pet-selection screens, driven with the player's commands
/// against the stand-in server on a free loopback port.
/// </summary>
public class StartJobsTests : IDisposable
{
    private static readonly int port = FreePort();
    private static Stand::GameServer.Server server = Serve();

    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int free = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return free;
    }

    private static Stand::GameServer.Server Serve()
    {
        var started = new Stand::GameServer.Server();
        started.Start(port);
        return started;
    }

    /// <summary>
    /// A fresh start of the player with the given saves: the old client quits and its singletons
    /// and location go, then FirstScene loads; returns once connected.
    /// </summary>
    private static void Restart(string prefs)
    {
        Player.Scenes.ServerAddress = "127.0.0.1:" + port;
        Host.LoadScene = Player.Scenes.Load;
        Host.LoadAsset = Player.Assets.Load;
        Quit();
        Host.PrefsPath = prefs;
        Application.LoadLevel("FirstScene");
        Player.Program.Frames(1);
        Until(() => Application.loadedLevelName == "Start");
        Assert.Equal("Соединение с сервером...", ScreenLocker.Text);
        Until(() => ScreenLocker.Text == null);
    }

    /// <summary>The client quits and its scene is unloaded, so the next test class starts clean.</summary>
    public void Dispose()
    {
        Quit();
        Host.LoadScene = null;
        Application.LoadLevel("FirstScene");
        Host.Frame(0);
    }

    private static string NewPrefs()
    {
        return Path.Combine(Path.GetTempPath(), "ipet-test-" + Guid.NewGuid() + ".json");
    }

    private static string Label(string name)
    {
        return GameObject.Find(name).GetComponent<SpriteText>().Text;
    }

    /// <summary>Registers a new user from the Start screen; returns its e-mail once pet selection shows.</summary>
    private static string Register()
    {
        var name = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Run("type regUserName " + name, "type regEmail " + name + "@mail.ru", "type regPass 123", "type regPassConfirm 123", "tap ServerRegister");
        Until(() => Application.loadedLevelName == "PetSelection");
        Player.Program.Frames(2);
        return name + "@mail.ru";
    }

    private static string SelectPet()
    {
        var genom = ((PetSelector)Object.FindObjectOfType(typeof(PetSelector))).GetSelectedPet().Genom.ToString();
        Run("tap SelectPet");
        Until(() => Application.loadedLevelName == "House_Room00");
        return genom;
    }

    [Fact]
    public void J1_ConnectLockLiftsAndReturnsWhileServerIsDown()
    {
        Restart(NewPrefs());
        Assert.Equal(StateType.Connected, PhotonServer.Instance.CurrentState.StateType);
        server.Stop();
        Until(() => ScreenLocker.Text == "Соединение с сервером...");
        Player.Program.Frames(60);
        server = Serve();
        Until(() => ScreenLocker.Text == null);
    }

    [Fact]
    public void J2_RegisterChecksEachFieldThenGoesToPetSelection()
    {
        Restart(NewPrefs());
        Run("type regUserName x", "tap ServerRegister");
        Assert.Equal("Неверное имя!", Label("regErrorText"));
        Run("type regUserName Vasya", "type regEmail vasya", "tap ServerRegister");
        Assert.Equal("Неверный адрес почты!", Label("regErrorText"));
        Run("type regEmail vasya@mail.ru", "type regPass 12", "tap ServerRegister");
        Assert.Equal("Пароль должен быть не меньше 3 символов!", Label("regErrorText"));
        Run("type regPass 123", "type regPassConfirm 124", "tap ServerRegister");
        Assert.Equal("Пароль не совпадает с подтверждением!", Label("regErrorText"));
        Register();
    }

    [Fact]
    public void J3_LogInChecksFieldsAndCredentials()
    {
        Restart(NewPrefs());
        var email = Register();
        Restart(NewPrefs());
        Run("type loginEmail nobody", "tap ServerLogin");
        Assert.Equal("Неверный адрес почты!", Label("loginErrorText"));
        Run("type loginEmail " + email, "type loginPass 12", "tap ServerLogin");
        Assert.Equal("Пароль должен быть не меньше 3 символов!", Label("loginErrorText"));
        Run("type loginPass 124", "tap ServerLogin");
        Until(() => Label("loginErrorText") == "Неверные данные пользователя");
        Run("type loginPass 123", "tap ServerLogin");
        Until(() => Application.loadedLevelName == "PetSelection");
    }

    [Fact]
    public void J4_SavedUserResumesAndNewVersionClearsSaves()
    {
        var prefs = NewPrefs();
        Restart(prefs);
        Assert.Equal("В О Й Т И", Label("startLabel"));
        Register();
        SelectPet();
        Restart(prefs);
        Assert.Equal("И Г Р А Т Ь", Label("startLabel"));
        Run("tap TryResume");
        Until(() => Application.loadedLevelName == "House_Room00");
        PlayerPrefs.SetString("ClientVersion", "0.0.1");
        Restart(prefs);
        Assert.Equal("В О Й Т И", Label("startLabel"));
    }

    [Fact]
    public void J5_FacebookSignInShowsItsError()
    {
        Restart(NewPrefs());
        Run("tap FbLogin");
        Assert.Equal("Ошибка входа через Facebook", Label("loginErrorText"));
        Assert.Null(ScreenLocker.Text);
    }

    [Fact]
    public void J6_PetSelectionBrowsesAndSelectedPetEntersHouse()
    {
        Restart(NewPrefs());
        Register();
        var selector = (PetSelector)Object.FindObjectOfType(typeof(PetSelector));
        var first = selector.GetSelectedPet().Genom.ToString();
        Run("swipe right", "wait 40");
        var second = selector.GetSelectedPet().Genom.ToString();
        Assert.NotEqual(first, second);
        Run("tap PreviousPet", "wait 40");
        Assert.Equal(first, selector.GetSelectedPet().Genom.ToString());
        Run("tap NextPet", "wait 40", "swipe left", "wait 40");
        Assert.Equal(first, selector.GetSelectedPet().Genom.ToString());
        Assert.Equal(first, SelectPet());
        Assert.Equal(first, Game.MyPet.Genom.ToString());
    }

    [Fact]
    public void J23_UserAndPetAreSavedRestoredAndCleared()
    {
        var prefs = NewPrefs();
        Restart(prefs);
        var email = Register();
        var genom = SelectPet();
        Restart(prefs);
        Assert.True(SavesManager.LoadLastUser());
        Assert.Equal(email, SavesManager.UserSaveData.EMail);
        Assert.Equal(genom, Game.MyPet.Genom.ToString());
        Run("tap ClearSaves");
        Assert.Equal("В О Й Т И", Label("startLabel"));
        Assert.False(PlayerPrefs.HasKey("User_" + Game.PlayerInfo.ID) || PlayerPrefs.HasKey("Pet_" + Game.PlayerInfo.ID));
    }
}
