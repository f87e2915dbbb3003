/*
 * Hit points and stone counts for both sides of a battle, serving as the base of the battle state
 * message and of each battle action message.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using ProtoBuf;
    using System;

    /// <summary>
    /// Include tags 100 to 103 tell the receiver which subtype was sent and must stay clear of the
    /// base member tags 1 and 2.
    /// </summary>
    [ProtoContract]
    [Serializable]
    [ProtoInclude(100, typeof(BattleStateDTO))]
    [ProtoInclude(101, typeof(CollectBattleObjectsDTO))]
    [ProtoInclude(102, typeof(UseBattleSkillDTO))]
    [ProtoInclude(103, typeof(UseBattleItemDTO))]
    public class BattleStatsDTO {
        [ProtoMember(1)]
        public FighterStatsDTO ClientStats { get; set; }

        [ProtoMember(2)]
        public FighterStatsDTO EnemyStats { get; set; }
    }
}
