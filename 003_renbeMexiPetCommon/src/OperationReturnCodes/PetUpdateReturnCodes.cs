/*
 * Return codes 160 to 165 for failed pet updates: missing or wrongly typed rig and chest items,
 * unusable items and refused medal purchases.
 */
namespace renbeMex.iPet.Common.OperationReturnCodes {
    public enum PetUpdateReturnCodes : short {
        RigItemNotFound = 160,

        ChestItemNotFound = 161,

        InvalidRigItemType = 162,

        InvalidChestItemType = 163,

        ItemUnusable = 164,

        ImpossibleBuyMedal = 165
    }
}
