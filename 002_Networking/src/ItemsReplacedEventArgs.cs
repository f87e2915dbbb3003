/*
 * Event arguments whose constructor takes a stone type and a list of cells.
 */
using System;
using System.Collections.Generic;

public class ItemsReplacedEventArgs : EventArgs
{
    public ItemsReplacedEventArgs(Match3ItemType type, List<Point> items)
    {
    }
}
