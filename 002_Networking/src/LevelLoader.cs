using UnityEngine;

/// <summary>
/// Loads scenes by name; the new scene comes up without the screen lock.
/// </summary>
public static class LevelLoader
{
    public static void LoadLevel(string levelName)
    {
        ScreenLocker.Unlock();
        Application.LoadLevel(levelName);
    }
}
