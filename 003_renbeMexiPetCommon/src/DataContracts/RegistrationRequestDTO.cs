/*
 * Registration request holding username, password and email, or a Facebook access token, with
 * RegistrationMode naming the route; implicit tags start at 1.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using ProtoBuf;
    using System;

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, ImplicitFirstTag = 1)]
    [Serializable]
    public class RegistrationRequestDTO {
        public string Username { get; set; }

        public string Password { get; set; }

        public string Email { get; set; }

        public string FacebookAccessToken { get; set; }

        public RegistrationMode RegistrationMode { get; set; }
    }
}
