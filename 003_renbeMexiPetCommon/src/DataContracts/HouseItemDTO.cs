/*
 * House item id with the room and slot indices where it is placed, sent as tags 2 and 3 after the
 * inherited id.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using ProtoBuf;

    [ProtoContract]
    [Serializable]
    public class HouseItemDTO : GenericEntityDTO<string> {
        [ProtoMember(2)]
        public byte RoomIndex { get; set; }

        [ProtoMember(3)]
        public byte SlotIndex { get; set; }
    }
}
