using UnityEngine;

/// <summary>
/// Loads scenes by name.
/// </summary>
public static class LevelLoader
{
    public static void LoadLevel(string levelName)
    {
        Application.LoadLevel(levelName);
    }
}
