/*
 * Byte keys of battle parameters and events. The first twelve reuse shared data codes under battle
 * names: EnemyPetId takes the user id key and MoneyAmount the virtual money key. SwapData through
 * FighterStats are fixed at 113 to 122. Together with ParameterCode at 100 to 106 and
 * ParametersCodes at 107 to 112, these literals form one run from 100 to 122 with no gaps or
 * repeats, so 123 is the next literal not yet taken.
 */
using renbeMex.iPet.Common.DataCodes;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Parameter keys of the battle operations and events.
    /// </summary>
    public static class ParameterCodes
    {
        public const byte SkillId = (byte)CommonDataCodes.SkillId;
        public const byte ItemId = (byte)CommonDataCodes.ItemId;
        public const byte PetId = (byte)PetDataCodes.PetId;
        public const byte EnemyPetId = (byte)UserDataCodes.UserId;
        public const byte Experience = (byte)PetDataCodes.Experience;
        public const byte MoneyAmount = (byte)PetDataCodes.VirtualMoney;
        public const byte InventoryUpdateAction = (byte)CommonDataCodes.InventoryUpdateActions;
        public const byte IsClientTurn = (byte)BattleDataCodes.IsClientTurn;
        public const byte BattleGrid = (byte)BattleDataCodes.BattleGrid;
        public const byte BattleMessageData = (byte)BattleDataCodes.TextMessage;
        public const byte IsBattleConfirmed = (byte)BattleDataCodes.IsBattleConfirmed;
        public const byte TowerLevel = (byte)TowerDataCodes.TowerLevel;
        public const byte SwapData = 113;
        public const byte ContextData = 114;
        public const byte Rating = 115;
        public const byte OperationTimestamp = 116;
        public const byte EnemyPet = 117;
        public const byte SkillUsageData = 118;
        public const byte ItemUsageData = 119;
        public const byte BattleState = 120;
        public const byte BattleObjectsCollectedData = 121;
        public const byte FighterStats = 122;
    }
}
