/*
 * Lab game points for a single date, with implicit tags starting at 1.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using ProtoBuf;

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, ImplicitFirstTag = 1)]
    [Serializable]
    public class LabGameDayPointsDTO {
        public DateTime Date { get; set; }

        public short Points { get; set; }
    }
}
