/*
 * Assigns the byte codes 0 to 19, one to each data contract name, for example 3 for PetDTO and 19
 * for UseBattleItemDTO; nothing in this enum itself links a code to its type.
 */
namespace renbeMex.iPet.Common.DataContracts {
    public enum DataContractsCodes : byte {
        RegistrationRequestDTO = 0,

        LoginRequestDTO = 1,

        UserDTO = 2,

        PetDTO = 3,

        DateTimeDTO = 4,

        InventoryUpdateActionDTO = 5,

        BattleStateDTO = 6,

        CollectBattleObjectsDTO = 7,

        /// <summary>
        /// Named without the DTO suffix, unlike the other members.
        /// </summary>
        BattleObjectsSwap = 8,

        SkillDTO = 9,

        UseBattleSkillDTO = 10,

        GeoLocationDTO = 11,

        LabGameStatisticsDTO = 12,

        BattleStatisticsDTO = 13,

        ContextDataDTO = 14,

        CraftingRecipeDTO = 15,

        PurchaseDTO = 16,

        ProductDTO = 17,

        BattleStatsDTO = 18,

        UseBattleItemDTO = 19
    }
}
