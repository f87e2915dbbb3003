/*
 * Signals a successful login; the args expose no data beyond the event itself.
 */
using System;
using renbeMex.iPet.Common.DataContracts;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Successful login.
    /// </summary>
    public class LoginSuccessEventArgs : EventArgs
    {
        public LoginSuccessEventArgs(LoginMode loginMode)
        {
        }
    }
}
