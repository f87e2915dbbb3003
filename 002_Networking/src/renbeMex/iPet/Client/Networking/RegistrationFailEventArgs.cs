/*
 * Event data for a failed registration, exposing the error message passed to the constructor as a
 * read-only property.
 */
using System;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Failed registration.
    /// </summary>
    public class RegistrationFailEventArgs : EventArgs
    {
        public RegistrationFailEventArgs(string errorMessage, RegistrationType registrationType)
        {
            ErrorMessage = errorMessage;
        }

        public string ErrorMessage { get; private set; }
    }
}
