using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// Class with statics fields contained global game objects that you can access from any place of the code
/// </summary>
public class Game
{
    /// <summary>Info about player </summary>
    public static AuthInfo PlayerInfo { get; set; }
    /// <summary>Player's pet</summary>
    public static PlayerPet MyPet { get; set; }
    /// <summary>Configs with the description stats of pet which you may get by level</summary>
    public static LevelDependentStatsConfig LevelDependentConfig { get; set; }
    /// <summary>Configs with the description of every body part of pet </summary>
    public static PetPartsConfig PetPartsConfig { get; set; }
    /// <summary>Camera that controls moving between locations </summary>
    public static CameraController CurrentCameraController { get; set; }
    /// <summary>Current active location</summary>
    public static Location CurrentLocation { get; set; }
    /// <summary>Latest location that has been left before last location movment</summary>
    public static LocationNames LastLocationName { get; set; }
    
    private static LocationConfig currentLocation;
    public static Dictionary<string, AnimationClip> clipsCache;
    
    /// <summary>
    /// Read once from config when the static constructor runs.
    /// </summary>
    public static string ClientVersion
    {
        get;
        set;
    }

    /// <summary>
    /// Runs on first access to Game, so the configs load lazily at that point, not at app start.
    /// </summary>
    static Game()
    {
        clipsCache = new Dictionary<string, AnimationClip>();
        LevelDependentConfig = ConfigReader.LoadLevelDependentStatsConfig();
        PetPartsConfig = ConfigReader.LoadPetConfig();
        ClientVersion = ConfigReader.ReadClientVersion();
    }

    public static void Pause()
    {
        // A time scale of 0 stops time-based updates but not code that uses real time.
        UnityEngine.Time.timeScale = 0;
    }

    /// <summary>
    /// Resume always sets the scale back to 1, whatever it was before Pause.
    /// </summary>
    public static void Resume()
    {
        UnityEngine.Time.timeScale = 1;
    }
}
