using System;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Award for the top lab minigame player.
    /// </summary>
    public class LabAwardReceivedEventArgs : EventArgs
    {
        public Item Item { get; set; }

        public bool IsDailyAward { get; set; }

        public DateTime AwardDate { get; set; }

        public int Points { get; set; }

        public DateTime ServerTimestamp { get; set; }
    }
}
