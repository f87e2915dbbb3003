using System;

/// <summary>
/// Seconds added to the minigame timer.
/// </summary>
public class AddTimeEventArgs : EventArgs
{
    public AddTimeEventArgs(int seconds)
    {
        Seconds = seconds;
    }

    public int Seconds { get; private set; }
}
