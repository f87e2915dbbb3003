/*
 * Battle stats sent together with the id of the item being used.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using ProtoBuf;
    using System;

    [ProtoContract]
    [Serializable]
    public class UseBattleItemDTO : BattleStatsDTO {
        [ProtoMember(101)]
        public string ItemId { get; set; }
    }
}
