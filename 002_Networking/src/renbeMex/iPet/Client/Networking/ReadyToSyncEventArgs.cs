using System;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Server time of a login that is ready to synchronize.
    /// </summary>
    public class ReadyToSyncEventArgs : EventArgs
    {
        public ReadyToSyncEventArgs(DateTime serverTimestamp, AuthInfo authInfo)
        {
            ServerTimestamp = serverTimestamp;
        }

        public DateTime ServerTimestamp { get; private set; }
    }
}
