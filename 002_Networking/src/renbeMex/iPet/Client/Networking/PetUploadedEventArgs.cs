using System;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Timestamp of a pet the server has stored.
    /// </summary>
    public class PetUploadedEventArgs : EventArgs
    {
        public PetUploadedEventArgs(DateTime serverTimestamp)
        {
            ServerTimestamp = serverTimestamp;
        }

        public DateTime ServerTimestamp { get; private set; }
    }
}
