/*
 * Carries the error text and the login mode of a failed login. Both are set once at construction
 * and are read-only afterwards.
 */
using System;
using renbeMex.iPet.Common.DataContracts;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Failed login.
    /// </summary>
    public class LoginFaildEventArgs : EventArgs
    {
        public LoginFaildEventArgs(string errorMessage, LoginMode loginType)
        {
            ErrorMessage = errorMessage;
            LoginType = loginType;
        }

        public string ErrorMessage { get; private set; }

        public LoginMode LoginType { get; private set; }
    }
}
