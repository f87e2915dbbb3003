using System;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Timestamp of an accepted pet change.
    /// </summary>
    public class TimestampEventArgs : EventArgs
    {
        public TimestampEventArgs(DateTime serverTimestamp)
        {
            ServerTimestamp = serverTimestamp;
        }

        public DateTime ServerTimestamp { get; private set; }
    }
}
