using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The player's commands and frames as the job tests drive them.</summary>
internal static class PlayerSteps
{
    /// <summary>Plays frames until done holds, at most 300, and asserts that it does.</summary>
    public static void Until(Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++)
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
}
