/*
 * Battle stats with the skill being used and its context data, such as a target map point.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using ProtoBuf;
    using System;

    [ProtoContract]
    [Serializable]
    public class UseBattleSkillDTO : BattleStatsDTO {
        [ProtoMember(101)]
        public SkillDTO Skill { get; set; }

        [ProtoMember(102)]
        public ContextDataDTO ContextData { get; set; }
    }
}
