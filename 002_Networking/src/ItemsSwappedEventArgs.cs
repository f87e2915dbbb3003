/*
 * Empty event data that Match3 passes with both SwapSucceed and SwapFailed.
 */
using System;

public class ItemsSwappedEventArgs : EventArgs
{
}
