using System;

public class CombinationFoundEventArgs : EventArgs
{
    public CombinationFoundEventArgs(Match3ObjectsCount objectsCount)
    {
        ObjectsCount = objectsCount;
    }

    /// <summary>
    /// Stones destroyed by this step, by type.
    /// </summary>
    public Match3ObjectsCount ObjectsCount { get; private set; }
}
