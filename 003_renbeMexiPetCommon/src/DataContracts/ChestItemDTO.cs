/*
 * Stackable chest entry holding an item id and its count, and the base type of the recipe item.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using ProtoBuf;

    [ProtoContract]
    [Serializable]
    [ProtoInclude(100, typeof(RecipeItemDTO))]
    public class ChestItemDTO : GenericEntityDTO<string> {
        [ProtoMember(2)]
        public short ItemsCount { get; set; }
    }
}
