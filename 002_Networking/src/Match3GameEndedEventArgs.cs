using System;

public class Match3GameEndedEventArgs : EventArgs
{
    /// <summary>
    /// The message shown when the game ends; closing it leaves the game.
    /// </summary>
    public MessageBoxViewData ViewData { get; set; }

    public bool IsImpotrant { get; set; }
}
