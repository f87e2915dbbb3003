/*
 * User account with email, username and an optional Facebook id; implicit tags start at 2 after
 * the inherited id.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using ProtoBuf;

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, ImplicitFirstTag = 2)]
    [Serializable]
    public class UserDTO : GenericEntityDTO<string> {
        public string Email { get; set; }

        public string Username { get; set; }

        public long? FacebookId { get; set; }
    }
}
