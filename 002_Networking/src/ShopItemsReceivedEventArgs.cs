using System;
using System.Collections.Generic;

/// <summary>
/// Ids of the items the shop sells.
/// </summary>
public class ShopItemsReceivedEventArgs : EventArgs
{
    public ShopItemsReceivedEventArgs(IList<string> itemIds)
    {
        ItemIds = itemIds;
    }

    public IList<string> ItemIds { get; private set; }
}
