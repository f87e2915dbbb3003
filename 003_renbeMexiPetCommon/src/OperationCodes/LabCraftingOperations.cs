/*
 * Single operation code 190 for crafting an item.
 */
namespace renbeMex.iPet.Common.OperationCodes {
    public enum LabCraftingOperations : byte {
        CraftItem = 190
    }
}
