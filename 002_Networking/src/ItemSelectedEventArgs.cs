using System;

public class ItemSelectedEventArgs : EventArgs
{
    public ItemSelectedEventArgs(Point item)
    {
        Item = item;
    }

    /// <summary>
    /// Column and row of the selected cell.
    /// </summary>
    public Point Item { get; private set; }
}
