/*
 * Holds what a saved lab minigame result earned. Only the timestamp is fixed at construction.
 * Experience, results, money and item are set afterwards, and any number left unset stays zero.
 */
using System;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Reward of a saved lab minigame result.
    /// </summary>
    public class LabMatch3EndedEventArgs : EventArgs
    {
        public LabMatch3EndedEventArgs(DateTime serverTimestamp)
        {
            ServerTimestamp = serverTimestamp;
        }

        public int Experience { get; set; }

        public int GameResults { get; set; }

        public Money Money { get; set; }

        public Item Item { get; set; }

        public DateTime ServerTimestamp { get; private set; }
    }
}
