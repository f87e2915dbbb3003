/*
 * Plays named sound effects. Each call finds a clip by case-insensitive name in the singleton's
 * sounds array and plays it on a new GameObject's AudioSource at the configured effects volume.
 * That object is destroyed once the clip's length has passed.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundPlayer : BaseGenericSingleton<SoundPlayer>
{
  public AudioClip[] sounds;
  private static bool initialized = false;
  private static AudioConfig config;

  protected override void Awake()
  {
    base.Awake();

    // The config is static, so it is loaded once for all instances.
    if (config == null) {
      config = ConfigReader.LoadAudioConfig();
    }
  }

  public static void PlaySound(string soundName) {
    var clip = FindSound(soundName);
    var source = CreateSource();
    source.clip = clip;
    source.PlayOneShot(clip);
    // SfxVolume is a percentage: 75 becomes 0.75.
    source.volume = config.SfxVolume / 100f;
    Destroy(source.gameObject, clip.length);
  }

  private static AudioClip FindSound(string soundName) {
    foreach (var sound in Instance.sounds) {
      if (sound.name.ToLowerInvariant() == soundName.ToLowerInvariant()) {
        return sound;
      }
    }
    
    // An unknown name throws an exception instead of playing nothing.
    throw new Exception("Could not find sound: " + soundName);
  }

  private static AudioSource CreateSource() {
    var go = new GameObject("AudioSource");
    var source = go.AddComponent<AudioSource>();
    return source;
  }
}
