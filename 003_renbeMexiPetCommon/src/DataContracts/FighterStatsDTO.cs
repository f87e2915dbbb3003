/*
 * One fighter's hit points and red, green and blue stone counts, each a short, with implicit tags
 * from 1.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using ProtoBuf;
    using System;

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, ImplicitFirstTag = 1)]
    [Serializable]
    public class FighterStatsDTO {
        public short HitPoints { get; set; }

        public short RedStones { get; set; }

        public short GreenStones { get; set; }

        public short BlueStones { get; set; }
    }
}
