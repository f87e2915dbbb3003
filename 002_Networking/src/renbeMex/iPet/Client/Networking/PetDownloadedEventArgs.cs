using System;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Pet sent by the server with its timestamp.
    /// </summary>
    public class PetDownloadedEventArgs : EventArgs
    {
        public PetDownloadedEventArgs(PlayerPet pet, DateTime serverTimestamp)
        {
            Pet = pet;
            ServerTimestamp = serverTimestamp;
        }

        public PlayerPet Pet { get; private set; }

        public DateTime ServerTimestamp { get; private set; }
    }
}
