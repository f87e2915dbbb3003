extern alias Stand;
using System;
using System.IO;
using renbeMex.iPet.Client.Networking;
using Stand::GameServer;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The player's commands and frames as the job tests drive them.</summary>
internal static class PlayerSteps
{
    /// <summary>Plays frames until done holds, at most 600, and asserts that it does.</summary>
    public static void Until(Func<bool> done)
    {
        for (int i = 0; i < 600 && !done(); i++)
        {
            Player.Program.Frames(1);
        }
        Assert.True(done());
    }

    /// <summary>The client quits as on closing the app: singletons, open message boxes and location go, no pet, no last location.</summary>
    public static void Quit()
    {
        Host.Quit();
        foreach (BaseSingleton singleton in Object.FindObjectsOfType(typeof(BaseSingleton)))
        {
            Object.Destroy(singleton.gameObject);
        }
        foreach (var message in MessageBox.GetQueue())
        {
            message.Close();
        }
        if (Game.CurrentLocation != null)
        {
            Game.CurrentLocation.Dispose();
        }
        Game.CurrentLocation = null;
        Game.LastLocationName = LocationNames.Unknown;
        if (Game.MyPet != null)
        {
            Game.MyPet.Dispose();
        }
        Game.MyPet = null;
    }

    /// <summary>Runs each command line of the player, one frame after each.</summary>
    public static void Run(params string[] lines)
    {
        foreach (var line in lines)
        {
            Player.Program.Run(line);
            Player.Program.Frames(1);
        }
    }

    /// <summary>The text of the label on the named object; null when there is none.</summary>
    public static string Label(string name)
    {
        var go = GameObject.Find(name);
        return go == null ? null : go.GetComponent<SpriteText>().Text;
    }

    /// <summary>Starts the stand-in server on 127.0.0.1 at port (0: a free one).</summary>
    public static Server Serve(int port)
    {
        var started = new Server();
        started.Start(port);
        return started;
    }

    /// <summary>A new saves file's path.</summary>
    public static string NewPrefs()
    {
        return Path.Combine(Path.GetTempPath(), "ipet-test-" + Guid.NewGuid() + ".json");
    }

    /// <summary>
    /// A fresh start of the player against server with the saves at prefs (null: new ones): the old
    /// client quits, FirstScene loads; returns once connected on the Start screen.
    /// </summary>
    public static void Restart(Server server, string prefs)
    {
        Quit();
        Host.PrefsPath = prefs ?? NewPrefs();
        Player.Program.Start("127.0.0.1:" + server.Port);
        Until(() => Application.loadedLevelName == "Start" && ScreenLocker.Text == null
            && PhotonServer.Instance.CurrentState.StateType == StateType.Connected);
    }

    /// <summary>Registers a new user from the Start screen; returns its name once pet selection shows.</summary>
    public static string Register()
    {
        var name = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Run("type regUserName " + name, "type regEmail " + name + "@mail.ru", "type regPass 123", "type regPassConfirm 123", "tap ServerRegister");
        Until(() => Application.loadedLevelName == "PetSelection");
        Run("wait 2");
        return name;
    }

    /// <summary>A new user registers and takes the pet offered; returns its name once in the house.</summary>
    public static string NewPet()
    {
        var name = Register();
        Run("tap SelectPet");
        Until(() => Application.loadedLevelName == "House_Room00");
        Run("wait 2");
        return name;
    }

    /// <summary>The client quits, every object goes and the player is unhooked, for the tests that follow.</summary>
    public static void Unhook()
    {
        Quit();
        Host.LoadScene = null;
        Host.LoadAsset = null;
        foreach (Transform t in Object.FindObjectsOfType(typeof(Transform)))
        {
            Object.Destroy(t.gameObject);
        }
        Host.Frame(0);
        Game.Resume();
    }
}
