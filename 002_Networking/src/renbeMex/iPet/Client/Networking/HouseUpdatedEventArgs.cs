using System;
using renbeMex.iPet.Common.DataContracts;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Chest item mounted into or unmounted from a room slot.
    /// </summary>
    public class HouseUpdatedEventArgs : EventArgs
    {
        public HouseUpdatedEventArgs(DateTimeDTO serverTimestamp)
        {
            ServerTimestamp = serverTimestamp;
        }

        public Item Item { get; set; }

        public byte RoomIndex { get; set; }

        public byte SlotIndex { get; set; }

        public DateTime ServerTimestamp { get; private set; }
    }
}
