using System;
using System.Linq;
using UnityEngine;
using renbeMex.iPet.Client.Networking;


public class ServerEventListener : BaseGenericSingleton<ServerEventListener> {
 private void OnEnable() {
  CommonAuthorisedStrategy.AwardLabGamePlayer += CommonAuthorisedStrategy_AwardLabGamePlayer;
  CommonAuthorisedStrategy.AwardBattleFighter += CommonAuthorisedStrategy_AwardBattleFighter;
  CommonAuthorisedStrategy.MedalEarned += CommonAuthorisedStrategy_MedalEarned;
  CommonAuthorisedStrategy.ExitGame += CommonAuthorisedStrategy_ExitGame;
  BattleStrategy.BattleConfirmed += BattleStrategy_BattleConfirmed;
 }

 /// <summary>
 /// Unsubscribing keeps the static events from calling into a disabled or destroyed object.
 /// </summary>
 private void OnDisable() {
  CommonAuthorisedStrategy.AwardLabGamePlayer -= CommonAuthorisedStrategy_AwardLabGamePlayer;
  CommonAuthorisedStrategy.AwardBattleFighter -= CommonAuthorisedStrategy_AwardBattleFighter;
  CommonAuthorisedStrategy.MedalEarned -= CommonAuthorisedStrategy_MedalEarned;
  CommonAuthorisedStrategy.ExitGame -= CommonAuthorisedStrategy_ExitGame;
  BattleStrategy.BattleConfirmed -= BattleStrategy_BattleConfirmed;
 }

 private void CommonAuthorisedStrategy_AwardLabGamePlayer(object sender, LabAwardReceivedEventArgs e) {
  if (e.Item != null) {
   string patternText;
   string patternTextToShare;
   // Daily prizes show the local short date; otherwise only the month abbreviation.
   if (e.IsDailyAward) {
    patternText = string.Format("Вы первый(ая) в топ-10 миниигры за {0}! Ваш результат: {1} очков. Вы получили:",
     e.AwardDate.ToLocalTime().ToShortDateString(), e.Points);
    patternTextToShare = string.Format("Я первый(ая) в топ-10 миниигры за {0}! Мой результат: {1} очков.",
     e.AwardDate.ToLocalTime().ToShortDateString(), e.Points);
   } else {
    patternText = string.Format("Вы первый(ая) в рейтинге миниигры за {0}! Ваш результат: {1} очков. Вы получили:",
     e.AwardDate.ToString("MMM"), e.Points);
    patternTextToShare = string.Format("Я первый(ая) в рейтинге миниигры за {0}! Мой результат: {1} очков.",
     e.AwardDate.ToString("MMM"), e.Points);
   }

   var messageBox = new MessageBoxShare(patternText, patternTextToShare, e.Item, 0, 0, true);
   MessageBox.Show(messageBox, true);

   Game.MyPet.AddItem(e.Item);
  }

  // Saved even when no item arrived, so the server timestamp is always recorded.
  SavesManager.SavePet(e.ServerTimestamp);
 }

 private void CommonAuthorisedStrategy_AwardBattleFighter(object sender, BattleAwardReceivedEventArgs e) {
  if (e.Item != null) {
   string patternText;
   string patternTextToShare;
   if (e.IsDailyAward) {
    patternText = string.Format("Вы первый(ая) в рейтинге боёвки за {0}! Ваш результат: {1} очков. Вы получили:",
     e.AwardDate.ToLocalTime().ToShortDateString(), e.ELO);
    patternTextToShare = string.Format("Я первый(ая) в рейтинге боёвки за {0}! Мой результат: {1} очков.",
     e.AwardDate.ToLocalTime().ToShortDateString(), e.ELO);
   } else {
    patternText = string.Format("Вы первый(ая) в рейтинге боёвки за {0}! Ваш результат: {1} очков. Вы получили:",
     e.AwardDate.ToString("MMM"), e.ELO);
    patternTextToShare = string.Format("Я первый(ая) в рейтинге боёвки за {0}! Мой результат: {1} очков.",
     e.AwardDate.ToString("MMM"), e.ELO);
   }

   var messageBox = new MessageBoxShare(patternText, patternTextToShare, e.Item, 0, 0, true);
   MessageBox.Show(messageBox, true);

   Game.MyPet.AddItem(e.Item);
  }

  SavesManager.SavePet(e.ServerTimestamp);
 }

 private void CommonAuthorisedStrategy_MedalEarned(object sender, MedalEarnedEventArgs e) {
  foreach (var medal in e.Medals) {
   var description = "Она улучшает: ";
   if (medal.Effects["Attack"] != 0) {
    description += "\nАтака +" + medal.Effects["Attack"];
   }
   if (medal.Effects["Defence"] != 0) {
    description += "\nЗащита +" + medal.Effects["Defence"];
   }
   if (medal.Effects["Health"] != 0) {
    description += "\nЗдоровье +" + medal.Effects["Health"];
   }
   if (medal.Effects["MaxEnergy"] != 0) {
    description += "\nЭнергия +" + medal.Effects["MaxEnergy"];
   }

    var message = new MessageBoxShare("Поздравляем, Вы получили медаль", "Я получил медаль - " + medal.Name + "!"
    + description, medal, 0, 0, true);
   var messageBox = MessageBox.Show(message, true);

   // Puts the dialog 50 units in front of the UI camera.
   messageBox.View.transform.position = UIManager.instance.camera.transform.position + Vector3.forward * 50;

   Game.MyPet.AddMedal(medal);
  }

  // Balance is set and saved once, after all medals are added.
  Game.MyPet.SetBalance(e.Balance);
  SavesManager.SavePet(e.ServerTimestamp);
 }

 private void CommonAuthorisedStrategy_ExitGame(object sender, EventArgs e) {
  LocationManager.ExitToStartMenu();
 }

 private void BattleStrategy_BattleConfirmed(object sender, BattleConfirmedEventArgs e) {
  LocationManager.ChangeLocation(LocationNames.Battle, false, e.BattleInfo, e.IsClientTurn);
 }
}

public class BaseGenericSingleton<T> : BaseSingleton where T : BaseGenericSingleton<T> {
 public static T Instance { get; private set; }

 protected override void StoreInstance() {
   // Valid only when T is the deriving class itself, as the constraint intends.
   Instance = (T) this;
 }

 protected override BaseSingleton GetInstance() {
   return Instance;
 }
}

public abstract class BaseSingleton : MonoBehaviour {
	protected abstract BaseSingleton GetInstance();

	protected abstract void StoreInstance();

	/// <summary>
	/// The first instance is kept across scene loads; any later copy destroys itself, so only one
	/// stays live per type.
	/// </summary>
	protected virtual void Awake() {
		if (IsUnique()) {
			StoreInstance();
			DontDestroyOnLoad(gameObject);
		} else {
			Debug.LogWarning(string.Format("There is another instance of the {0} in the scene. Destroying excess object.", gameObject.name));
			Destroy(gameObject);
		}
	}

	public bool IsUnique() {
		// True when none is stored yet or the stored one is this object.
		if (GetInstance() != null && !GetInstance().Equals(this)) {
			return false;
		}
		return true;
	}
}

public class SingletonManager : MonoBehaviour { 
 public BaseSingleton[] singletons;

 public void Awake()
 {
 	foreach (var singleton in singletons)
  {
 		InitialiseSingleton(singleton);
 	}
 }
 
 private static void InitialiseSingleton(BaseSingleton singleton)
 {
   AssertUtils.NotNull(singleton, "Singleton prefab");
   // Checked on the prefab because Instance is static per type, so reloading a scene holding this
   // manager does not spawn duplicates.
   if (singleton.IsUnique()) {
     Instantiate(singleton.gameObject);
   }
 }
}

[RequireComponent(typeof(AudioSource))]
public class SoundPlayer : BaseGenericSingleton<SoundPlayer>
{
  public AudioClip[] sounds;
  private static bool initialized = false;
  private static AudioConfig config;

  protected override void Awake()
  {
    base.Awake();

    // Static, so the config is read once and shared by every instance.
    if (config == null) {
      config = ConfigReader.LoadAudioConfig();
    }
  }

  public static void PlaySound(string soundName) {
    var clip = FindSound(soundName);
    var source = CreateSource();
    source.clip = clip;
    source.PlayOneShot(clip);
    // SfxVolume is on a 0–100 scale; 75 becomes 0.75.
    source.volume = config.SfxVolume / 100f;
    // Each call makes its own temporary object, removed once the clip has had time to finish.
    Destroy(source.gameObject, clip.length);
  }

  private static AudioClip FindSound(string soundName) {
    // Instance must already exist; names match case-insensitively and an unknown name throws.
    foreach (var sound in Instance.sounds) {
      if (sound.name.ToLowerInvariant() == soundName.ToLowerInvariant()) {
        return sound;
      }
    }
    
    throw new Exception("Could not find sound: " + soundName);
  }

  private static AudioSource CreateSource() {
    var go = new GameObject("AudioSource");
    var source = go.AddComponent<AudioSource>();
    return source;
  }
}

/**
 * This singleton kind of extends the functionality
 * of a pet in a way that it controls statistics
 * updates when UI is enabled via cradle or when
 * pet is stood up.
 */

public class StatTracker : BaseGenericSingleton<StatTracker> {
  protected void OnEnable() {
    Pet.LevelUp += PlayerPet_LevelUp;
  }

  private void PlayerPet_LevelUp(object sender, LevelUpEventArgs e) {
    var messageBox = new MessageBoxInfo(string.Format(
      "Поздравляем! Вы только что заработали {0} уровень!", 
      e.Level
    ), true, string.Format("Ура! Я только что заработал {0} уровень!", e.Level));
    MessageBox.Show(messageBox, true);
  }

  protected void OnDisable() {
    Pet.LevelUp -= PlayerPet_LevelUp;
  }

  /// <summary>
  /// Applies energy restored while away when a scene finishes loading and a pet exists.
  /// </summary>
  protected void OnLevelWasLoaded(int level) {
    TryUpdateStats();
  }
  
  protected void OnApplicationQuit() {
    SaveSleepTimestamp();
  }

  /// <summary>
  /// Pausing stores the sleep time, resuming applies the recovered energy.
  /// </summary>
  protected void OnApplicationPause(bool paused) {
    if (paused) {
      SaveSleepTimestamp();
    } else {
      TryUpdateStats();
    }
  }

  private void TryUpdateStats() {
    if (PlayerPrefs.HasKey("CradleTimeStamp") && Game.MyPet != null) {
      var savedTimeStampString = PlayerPrefs.GetString("CradleTimeStamp");
      var savedTimeStamp = DateTime.Parse(savedTimeStampString);
      var timeSlept = DateTime.UtcNow.Subtract(savedTimeStamp);
      // Integer seconds divided by the recovery interval for the pet's level, rounded down: 650 s
      // away at an interval of 120 gives 5 energy. Level must be at least 1, since it indexes from
      // Level - 1.
      var energyToIncrease = 
        (int)timeSlept.TotalSeconds / Game.LevelDependentConfig.EnergyRecoverFlow[Game.MyPet.Level - 1];
      IncreaseEnergy(energyToIncrease);
      // The key is removed once applied so a later scene load or resume cannot credit the same
      // time away twice.
      PlayerPrefs.DeleteKey("CradleTimeStamp");
      SavesManager.SaveEnergy();
    }
  }
  
  private void SaveSleepTimestamp() {
    // Read back with DateTime.Parse in TryUpdateStats, so the string must stay parseable in the
    // same culture.
    PlayerPrefs.SetString("CradleTimeStamp", DateTime.UtcNow.ToString());
    PlayerPrefs.Save();
    SavesManager.SaveEnergy();
  }

  private void IncreaseEnergy(int ticks) {
    // Energy stops at MaxEnergyWithEffects and leftover ticks are dropped; zero or negative ticks
    // change nothing.
    while (ticks > 0 && Game.MyPet.Energy < Game.MyPet.MaxEnergyWithEffects) {
      Game.MyPet.Energy++;
      ticks--;
    }
  }
}

/// <summary>
/// Derived from this class to implement a centroid gesture recognizer.
/// Uses the Template Method design pattern.
/// </summary>
public abstract class AveragedGestureRecognizer : GestureRecognizer
{
    public int RequiredFingerCount = 1;

	private Vector2 startPos = Vector2.zero;
	private Vector2 pos = Vector2.zero;

    protected AveragedGestureRecognizer()
	{
	}
   
	protected override int GetRequiredFingerCount()
	{
        return RequiredFingerCount;
    }

    public Vector2 StartPosition
    {
        get { return startPos; }
        protected set { startPos = value; }
    }

    public Vector2 Position
    {
        get { return pos; }
        protected set { pos = value; }
    }
}

/// <summary>
/// Base component for all FigerGestures components
/// </summary>
public abstract class FGComponent : MonoBehaviour
{
    public delegate void EventDelegate<T>( T source ) where T : FGComponent;

    /// <summary>
    /// The main update method. Called whenever FingerGestures.OnFingersUpdated events is raised
    /// </summary>
    protected abstract void OnUpdate( FingerGestures.IFingerList touches );

    protected FGComponent()
    {
    }

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    ///<summary>
    /// Register to the FingerGestures.OnFingersUpdated event
    ///</summary>
	protected virtual void OnEnable()
    {       
        FingerGestures.OnFingersUpdated += FingerGestures_OnFingersUpdated;
    }

    ///<summary>
    /// Unregister from the FingerGestures.OnFingersUpdated event
    ///</summary>
    protected virtual void OnDisable()
    {
        FingerGestures.OnFingersUpdated -= FingerGestures_OnFingersUpdated;
	}

    private void FingerGestures_OnFingersUpdated()
	{
        OnUpdate( FingerGestures.Touches );
    }
}

/// <summary>
/// Derived from this class to implement a multi-finger gesture recognizer.
/// Uses the Template Method design pattern.
/// </summary>
public abstract class MultiFingerGestureRecognizer : GestureRecognizer
{
    private Vector2[] startPos;
    private Vector2[] pos;

    protected MultiFingerGestureRecognizer()
    {        
    }

    /// <summary>
    /// Hides the single-vector properties of the base with one entry per finger.
    /// </summary>
    protected new Vector2[] StartPosition {
        get { return startPos; }
        set { startPos = value; }
    }

    protected new Vector2[] Position {
        get { return pos; }
        set { pos = value; }
    }

    protected override void Start()
    {
        base.Start();

        // Position arrays are sized from the required finger count; GetPosition and
        // GetStartPosition need an index below it.
        OnFingerCountChanged(GetRequiredFingerCount());
    }

    protected void OnFingerCountChanged(int fingerCount)
    {
        this.StartPosition = new Vector2[fingerCount];
        this.Position = new Vector2[fingerCount];
    }

    public int RequiredFingerCount
    {
        get { return this.GetRequiredFingerCount(); }
    }
    
    public Vector2 GetPosition(int index)
    {
        return pos[index];
    }

    public Vector2 GetStartPosition(int index)
    {
        return startPos[index];
    }
}
