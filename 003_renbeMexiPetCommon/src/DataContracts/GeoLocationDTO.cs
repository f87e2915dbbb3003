/*
 * Longitude and latitude held as decimals, serialized with implicit tags starting at 1.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using ProtoBuf;

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, ImplicitFirstTag = 1)]
    [Serializable]
    // Geo location.
    public class GeoLocationDTO {
        public decimal Longitude { get; set; }

        public decimal Latitude { get; set; }
    }
}
