/*
 * Skill id with its level as a byte, sent as tag 2 after the id.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using ProtoBuf;

    [ProtoContract]
    [Serializable]
    public class SkillDTO : GenericEntityDTO<string> {
        [ProtoMember(2)]
        public byte Level { get; set; }
    }
}
