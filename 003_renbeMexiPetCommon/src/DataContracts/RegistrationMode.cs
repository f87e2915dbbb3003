/*
 * Registration route as a byte: 0 through Facebook, 1 through the application's own account.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using ProtoBuf;

    [ProtoContract]
    [Serializable]
    public enum RegistrationMode : byte {
        [ProtoEnum]
        Facebook = 0,

        [ProtoEnum]
        Application = 1
    }
}
