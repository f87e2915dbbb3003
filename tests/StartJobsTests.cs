/*
 * Drives the start, registration, login and pet-selection screens with scripted commands, with one
 * server shared across all tests. Most tests call Restart with either null or a fresh prefs path.
 * Passing the same prefs path to later Restarts is what lets a saved user and pet carry over
 * between launches. J1 instead starts the client by hand, so it can stop the server and bring up a
 * new one on the same port. SelectPet reads the genom on show before tapping, so callers can
 * compare it with what was stored.
 */
extern alias Stand;
using System;
using System.Collections.Generic;
using renbeMex.iPet.Client.Networking;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static PlayerSteps;

/// <summary>
/// J1-J6 and J23 through the Start and pet-selection screens, driven with the player's commands
/// against the stand-in server on a free loopback port.
/// </summary>
public class StartJobsTests : IDisposable
{
    /// <summary>
    /// Not readonly, because J1 replaces it with a new server on the same port after stopping the
    /// old one.
    /// </summary>
    private static Stand::GameServer.Server server = Serve(0);

    public void Dispose()
    {
        Unhook();
    }

    private static string SelectPet()
    {
        // The genom is read before the tap, while the selection scene is still the loaded one.
        var genom = ((PetSelector)Object.FindObjectOfType(typeof(PetSelector))).GetSelectedPet().Genom.ToString();
        Run("tap SelectPet");
        Until(() => Application.loadedLevelName == "House_Room00");
        return genom;
    }

    [Fact]
    public void J1_ConnectLockLiftsAndReturnsWhileServerIsDown()
    {
        // Quit and a fresh prefs path give a clean launch, which connects to the shared server by
        // its port.
        Quit();
        Host.PrefsPath = NewPrefs();
        Player.Program.Start("127.0.0.1:" + server.Port);
        Until(() => Application.loadedLevelName == "Start");
        Assert.Equal("Соединение с сервером...", ScreenLocker.Text);
        Until(() => ScreenLocker.Text == null);
        Assert.Equal(StateType.Connected, PhotonServer.Instance.CurrentState.StateType);
        // Stopping the server brings the lock back; 60 frames later a new server on the same port
        // is started, and the lock clears again without a restart.
        server.Stop();
        Until(() => ScreenLocker.Text == "Соединение с сервером...");
        Player.Program.Frames(60);
        server = Serve(server.Port);
        Until(() => ScreenLocker.Text == null);
    }

    [Fact]
    public void J2_RegisterChecksEachFieldThenGoesToPetSelection()
    {
        Restart(server, null);
        // Each field is checked in turn and the first bad one sets the error, so every step fixes
        // one field and leaves the next one wrong.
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
        Restart(server, null);
        // Register returns the user name, and the login email is built from it.
        var email = Register() + "@mail.ru";
        Restart(server, null);
        Run("type loginEmail nobody", "tap ServerLogin");
        Assert.Equal("Неверный адрес почты!", Label("loginErrorText"));
        Run("type loginEmail " + email, "type loginPass 12", "tap ServerLogin");
        Assert.Equal("Пароль должен быть не меньше 3 символов!", Label("loginErrorText"));
        // A well-formed but wrong password gets past the field checks to the server, so its reply
        // is awaited with Until rather than read at once.
        Run("type loginPass 124", "tap ServerLogin");
        Until(() => Label("loginErrorText") == "Неверные данные пользователя");
        Run("type loginPass 123", "tap ServerLogin");
        Until(() => Application.loadedLevelName == "PetSelection");
    }

    [Fact]
    public void J4_SavedUserResumesAndNewVersionClearsSaves()
    {
        var prefs = NewPrefs();
        Restart(server, prefs);
        Assert.Equal("В О Й Т И", Label("startLabel"));
        Register();
        SelectPet();
        Restart(server, prefs);
        // With a saved user the start label changes, and the resume tap goes straight to the
        // house.
        Assert.Equal("И Г Р А Т Ь", Label("startLabel"));
        Run("tap TryResume");
        Until(() => Application.loadedLevelName == "House_Room00");
        // Writing an older ClientVersion into prefs makes the next launch drop the saved user, so
        // the label goes back to its first form.
        PlayerPrefs.SetString("ClientVersion", "0.0.1");
        Restart(server, prefs);
        Assert.Equal("В О Й Т И", Label("startLabel"));
    }

    [Fact]
    public void J5_FacebookSignInShowsItsError()
    {
        Restart(server, null);
        Run("tap FbLogin");
        Assert.Equal("Ошибка входа через Facebook", Label("loginErrorText"));
        // The screen lock is cleared after the error is shown.
        Assert.Null(ScreenLocker.Text);
    }

    [Fact]
    public void J6_PetSelectionBrowsesAndSelectedPetEntersHouse()
    {
        Restart(server, null);
        Register();
        var selector = (PetSelector)Object.FindObjectOfType(typeof(PetSelector));
        var first = selector.GetSelectedPet().Genom.ToString();
        // Each browse is undone by its opposite: PreviousPet after a right swipe, and a left swipe
        // after NextPet.
        Run("swipe right", "wait 40");
        var second = selector.GetSelectedPet().Genom.ToString();
        Assert.NotEqual(first, second);
        Run("tap PreviousPet", "wait 40");
        Assert.Equal(first, selector.GetSelectedPet().Genom.ToString());
        Run("tap NextPet", "wait 40", "swipe left", "wait 40");
        Assert.Equal(first, selector.GetSelectedPet().Genom.ToString());

        // Every kid genom comes round, nine pets shown and one more a swipe: 3 bodies x 3 textures
        // x 2 genders in PartsConfig.
        var seen = new HashSet<string>();
        for (int i = 0; i < 10; i++)
        {
            // Every PetView on screen is collected, not only the selected one, which is how ten
            // passes can cover all 18 genoms.
            foreach (PetView view in Object.FindObjectsOfType(typeof(PetView)))
            {
                seen.Add(view.Pet.Genom.ToString());
            }
            Run("swipe right", "wait 32");
        }
        Assert.Equal(18, seen.Count);
        var shown = selector.GetSelectedPet().Genom.ToString();
        Assert.Equal(shown, SelectPet());
        Assert.Equal(shown, Game.MyPet.Genom.ToString());
    }

    [Fact]
    public void J23_UserAndPetAreSavedRestoredAndCleared()
    {
        var prefs = NewPrefs();
        Restart(server, prefs);
        var email = Register() + "@mail.ru";
        var genom = SelectPet();
        Restart(server, prefs);
        // LoadLastUser reports that a save exists and fills UserSaveData, whose email must match
        // the registered one.
        Assert.True(SavesManager.LoadLastUser());
        Assert.Equal(email, SavesManager.UserSaveData.EMail);
        Assert.Equal(genom, Game.MyPet.Genom.ToString());
        Run("tap ClearSaves");
        Assert.Equal("В О Й Т И", Label("startLabel"));
        // Both the user key and the pet key are built from the player id, and both must be gone
        // after clearing.
        Assert.False(PlayerPrefs.HasKey("User_" + Game.PlayerInfo.ID) || PlayerPrefs.HasKey("Pet_" + Game.PlayerInfo.ID));
    }
}
