/*
 * Full pet state: identity, genome, experience, both kinds of money, owner user id and the
 * collections of chest, bag, rigging and house items, skills, recipes and medals.
 */
namespace renbeMex.iPet.Common.DataContracts {
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// Implicit tags start at 2 because the inherited Id already uses tag 1; adding or removing a
    /// public property here can shift the tags of the others.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, ImplicitFirstTag = 2)]
    [Serializable]
    public class PetDTO : GenericEntityDTO<string> {
        public string Nickname { get; set; }

        public string Genome { get; set; }

        public int Experience { get; set; }

        public int VirtualMoney { get; set; }

        public int RealMoney { get; set; }

        public string UserId { get; set; }

        /// <summary>
        /// Entries may be RecipeItemDTO instances, which travel through the ChestItemDTO include
        /// tag.
        /// </summary>
        public ICollection<ChestItemDTO> Chest { get; set; }

        public ICollection<RigItemDTO> Bag { get; set; }

        public ICollection<RigItemDTO> Rigging { get; set; }

        public ICollection<HouseItemDTO> House { get; set; }

        public ICollection<SkillDTO> Skills { get; set; }

        public ICollection<CraftingRecipeDTO> Recipes { get; set; }

        public ICollection<string> Medals { get; set; }
    }
}
