/*
 * Two grid coordinates, each a byte, naming the pair of cells a player swaps.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using ProtoBuf;

    /// <summary>
    /// Implicit tags start at 1 for the public properties, so adding or removing one can change the
    /// tags of the others and break compatibility with peers.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, ImplicitFirstTag = 1)]
    [Serializable]
    // DTO for swap battle object
    public class BattleObjectsSwapDTO {
        public byte X1 { get; set; }

        public byte Y1 { get; set; }

        public byte X2 { get; set; }

        public byte Y2 { get; set; }
    }
}
