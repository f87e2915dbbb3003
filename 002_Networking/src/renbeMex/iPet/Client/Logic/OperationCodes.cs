using renbeMex.iPet.Common.OperationCodes;

namespace renbeMex.iPet.Client.Logic
{
    /// <summary>
    /// Codes of the operations sent by the synchronization, shop and training strategies.
    /// </summary>
    public static class OperationCodes
    {
        public const byte GetPet = (byte)PetSyncOperations.GetPetState;
        public const byte GetAvailableItems = (byte)ShopOperations.GetAvailableItems;
        public const byte BuyItem = (byte)ShopOperations.BuyItem;
        public const byte LearnSkill = (byte)TrainingCampOperations.LearnSkill;
        public const byte LevelUpSkill = (byte)TrainingCampOperations.UpSkillLevel;
    }
}
