/*
 * Byte keys for operation parameters. The first four reuse shared data codes. Pet through Skill
 * are the literals 107 to 112, so they must not equal any other key sent in the same parameter
 * table, where a repeat would overwrite the earlier value.
 */
using renbeMex.iPet.Common.DataCodes;

namespace renbeMex.iPet.Client.DAL
{
    /// <summary>
    /// Parameter keys of the synchronization, shop and training operations.
    /// </summary>
    public static class ParametersCodes
    {
        public const byte ItemID = (byte)CommonDataCodes.ItemId;
        public const byte SkillID = (byte)CommonDataCodes.SkillId;
        public const byte VirtualMoney = (byte)PetDataCodes.VirtualMoney;
        public const byte RealMoney = (byte)PetDataCodes.RealMoney;
        public const byte Pet = 107;
        public const byte DateTime = 108;
        public const byte AvailableItemIDs = 109;
        public const byte TargetItem = 110;
        public const byte ServerTime = 111;
        public const byte Skill = 112;
    }
}
