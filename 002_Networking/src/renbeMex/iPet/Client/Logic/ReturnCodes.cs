/*
 * Return codes that replies are compared against. Each cast is a constant expression, so a shared
 * code above 255 would fail to compile instead of wrapping. InvalidChestItemsContent is the
 * literal 145 rather than a shared code, so it must stay distinct from every other code here or
 * the two cases could not be told apart.
 */
using renbeMex.iPet.Common.OperationReturnCodes;

namespace renbeMex.iPet.Client.Logic
{
    /// <summary>
    /// Return codes read by the synchronization, shop and training strategies.
    /// </summary>
    public static class ReturnCodes
    {
        public const byte Ok = (byte)GenericReturnCodes.Ok;
        public const byte InvalidRigItemsCount = (byte)PetSyncReturnCodes.InvalidRigItemsCount;
        public const byte InvalidChestItemsCount = (byte)PetSyncReturnCodes.InvalidChestItemsCount;
        public const byte InvalidRigItemsPosition = (byte)PetSyncReturnCodes.InvalidRigItemsPosition;
        public const byte InvalidChestItemsPosition = (byte)PetSyncReturnCodes.InvalidChestItemsPosition;
        public const byte InvalidChestItemsContent = 145;
        public const byte ImpossibleBuyInShop = (byte)ShopReturnCodes.ImpossibleBuyItem;
        public const byte ImpossibleLearnSkill = (byte)TrainingCampReturnCodes.ImpossibleLearnSkill;
        public const byte ImpossibleLevelUpSkill = (byte)TrainingCampReturnCodes.ImpossibleUpSkillLevel;
    }
}
