/*
 * Empty event data that Match3 raises after filling empty cells with random stones.
 */
using System;

public class StonesAddedEventArgs : EventArgs
{
}
