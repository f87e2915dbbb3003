using System;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Award for the top battle fighter.
    /// </summary>
    public class BattleAwardReceivedEventArgs : EventArgs
    {
        public Item Item { get; set; }

        public bool IsDailyAward { get; set; }

        public DateTime AwardDate { get; set; }

        public int ELO { get; set; }

        public DateTime ServerTimestamp { get; set; }
    }
}
