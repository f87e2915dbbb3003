/*
 * Chest item that also carries a crafting recipe, as tag 3 after the count.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using ProtoBuf;

    [ProtoContract]
    [Serializable]
    public class RecipeItemDTO : ChestItemDTO {
        [ProtoMember(3)]
        public CraftingRecipeDTO Recipe { get; set; }
    }
}
