/*
 * Item id with the slot index it occupies, sent as tag 2 after the inherited id.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using ProtoBuf;

    [ProtoContract]
    [Serializable]
    public class RigItemDTO : GenericEntityDTO<string> {
        [ProtoMember(2)]
        public byte SlotIndex { get; set; }
    }
}
