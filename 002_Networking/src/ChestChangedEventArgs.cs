/*
 * Event data for a chest change: the action, the item id, and how many units were affected.
 */
using System;

public class ChestChangedEventArgs : EventArgs
{
    public ChestAction Action { get; set; }

    public string Id { get; set; }

    public int Count { get; set; }
}
