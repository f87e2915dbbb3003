using System;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Item bought in the shop, with the new balance.
    /// </summary>
    public class ItemBoughtEventArgs : EventArgs
    {
        public ItemBoughtEventArgs(Item item, Money balance, DateTime serverTimestamp)
        {
            Item = item;
            Balance = balance;
            ServerTimestamp = serverTimestamp;
        }

        public Item Item { get; private set; }

        public Money Balance { get; private set; }

        public DateTime ServerTimestamp { get; private set; }
    }
}
