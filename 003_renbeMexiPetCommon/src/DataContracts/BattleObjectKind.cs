/*
 * Kinds of cell in the match-3 battle grid, serialized as the byte values 1 to 4.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using ProtoBuf;

    [ProtoContract]
    [Serializable]
    public enum BattleObjectKind : byte {
        [ProtoEnum]
        RedStone = 1,

        [ProtoEnum]
        GreenStone = 2,

        [ProtoEnum]
        BlueStone = 3,

        [ProtoEnum]
        Skull = 4
    }
}
