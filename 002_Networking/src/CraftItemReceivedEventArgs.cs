using System;

/// <summary>
/// Item crafted in the lab.
/// </summary>
public class CraftItemReceivedEventArgs : EventArgs
{
    public CraftItemReceivedEventArgs(DateTime serverTimestamp)
    {
        ServerTimestamp = serverTimestamp;
    }

    public Recipe Recipe { get; set; }

    public Item Item { get; set; }

    public DateTime ServerTimestamp { get; private set; }
}
