/*
 * Return codes 140 to 144 for a rejected pet sync: wrong rig or chest item counts, content or
 * positions.
 */
namespace renbeMex.iPet.Common.OperationReturnCodes {
    public enum PetSyncReturnCodes : short {
        InvalidRigItemsCount = 140,

        InvalidChestItemsCount = 141,

        InvalidRigItemsContent = 142,

        InvalidRigItemsPosition = 143,

        InvalidChestItemsPosition = 144
    }
}
