using System;
using System.Collections.Generic;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Medals earned, with the new balance.
    /// </summary>
    public class MedalEarnedEventArgs : EventArgs
    {
        public IEnumerable<Medal> Medals { get; set; }

        public Money Balance { get; set; }

        public DateTime ServerTimestamp { get; set; }
    }
}
