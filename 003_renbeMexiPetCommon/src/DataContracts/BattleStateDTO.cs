/*
 * Battle snapshot that extends the fighter stats with the enemy pet and the match-3 grid.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using ProtoBuf;
    using System;

    [ProtoContract]
    [Serializable]
    public class BattleStateDTO : BattleStatsDTO {
        [ProtoMember(101)]
        public PetDTO EnemyPet { get; set; }

        /// <summary>
        /// Packed encoding writes all grid cell kinds as one length-delimited run.
        /// </summary>
        [ProtoMember(102, IsPacked = true)]
        public BattleObjectKind[] Match3Grid { get; set; }
    }
}
