/*
 * Kinds of inventory update as the bytes 0 to 3: move from, move, delete and add.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using ProtoBuf;
    using System;

    [ProtoContract]
    [Serializable]
    public enum UpdateActionType : byte {
        [ProtoEnum]
        MoveFrom = 0,

        [ProtoEnum]
        Move = 1,

        [ProtoEnum]
        Delete = 2,

        [ProtoEnum]
        Add = 3
    }
}
