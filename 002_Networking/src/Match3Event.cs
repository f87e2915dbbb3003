using System;

/// <summary>
/// One queued board event, played by GridView in the order it was raised.
/// </summary>
public class Match3Event
{
    public Match3Event(Match3EventType type, EventArgs args)
    {
        Type = type;
        Args = args;
    }

    public Match3EventType Type { get; private set; }

    public EventArgs Args { get; private set; }
}
