/*
 * Map point as two byte coordinates, sent as an AbstractTypeDTO subtype inside context data or
 * other loosely typed fields.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using ProtoBuf;

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, ImplicitFirstTag = 1)]
    [Serializable]
    // Represents the map point.
    public class PointDTO : AbstractTypeDTO {
        public byte X { get; set; }

        public byte Y { get; set; }
    }
}
