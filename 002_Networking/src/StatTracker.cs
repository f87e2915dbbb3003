using System;
using UnityEngine;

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
