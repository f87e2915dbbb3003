/*
 * Operation codes 223 to 225 to mount, unmount and use a chest item.
 */
namespace renbeMex.iPet.Common.OperationCodes {
    public enum HouseOperations : byte {
        MountChestItem = 225,

        UnmountChestItem = 224,

        UseChestItem = 223
    }
}
