/*
 * One row of a fighter ranking: the pet, its place in the list and its ELO value, with implicit
 * tags from 1.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using ProtoBuf;

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, ImplicitFirstTag = 1)]
    [Serializable]
    public class BattleRatingDTO {
        public int Position { get; set; }

        public PetDTO Pet { get; set; }

        public int ELO { get; set; }
    }
}
