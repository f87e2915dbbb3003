using System;

/// <summary>
/// Tick of the minigame timer.
/// </summary>
public class TimerTickEventArgs : EventArgs
{
    public float Ticks { get; set; }

    public int MaxValue { get; set; }
}
