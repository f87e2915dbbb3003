/*
 * Event data that carries a sequence of Purchase objects, set only by the constructor.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Products of the store.
/// </summary>
public class PurchasesReceivedEventArgs : EventArgs
{
    public PurchasesReceivedEventArgs(IEnumerable<Purchase> purchases)
    {
        // Kept as the same reference, with no null check or copy.
        Purchases = purchases;
    }

    public IEnumerable<Purchase> Purchases { get; private set; }
}
