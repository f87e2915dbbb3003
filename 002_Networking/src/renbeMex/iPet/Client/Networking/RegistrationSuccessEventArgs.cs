using System;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Successful registration.
    /// </summary>
    public class RegistrationSuccessEventArgs : EventArgs
    {
    }
}
