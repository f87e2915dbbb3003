/*
 * Event arguments that hand listeners a board grid, indexed by column, then row.
 */
using System;

public class Match3GridEventArgs : EventArgs
{
    public Match3GridEventArgs(Match3Item[][] grid)
    {
        Grid = grid;
    }

    public Match3Item[][] Grid { get; private set; }
}
