/*
 * Carries a chest item the server accepted. The constructor converts the DTO timestamp to a
 * DateTime, while Item is set afterwards and stays null if never set.
 */
using System;
using renbeMex.iPet.Common.DataContracts;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Chest item the server has accepted.
    /// </summary>
    public class ItemReceivedEventArgs : EventArgs
    {
        public ItemReceivedEventArgs(DateTimeDTO serverTimestamp)
        {
            ServerTimestamp = serverTimestamp;
        }

        public ChestItem Item { get; set; }

        public DateTime ServerTimestamp { get; private set; }
    }
}
