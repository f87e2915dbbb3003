/*
 * Event arguments for a dehighlighted board cell, built from its Point.
 */
using System;

public class DehighlightedEventArgs : EventArgs
{
    public DehighlightedEventArgs(Point item)
    {
    }
}
