/*
 * Battle stats sent together with the swap of two grid cells that the collect action carries.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using ProtoBuf;
    using System;

    [ProtoContract]
    [Serializable]
    public class CollectBattleObjectsDTO : BattleStatsDTO {
        [ProtoMember(101)]
        public BattleObjectsSwapDTO BattleObjectsSwap { get; set; }
    }
}
