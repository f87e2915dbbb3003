public class AudioConfig
{
    /// <summary>
    /// Sound effects volume, 0 to 100.
    /// </summary>
    public int SfxVolume { get; set; }
}
