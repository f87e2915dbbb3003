/*
 * Parameter keys as a byte enum. The members up to GameResults reuse shared data codes: Money maps
 * to the virtual money key and UpdateDTOs to the inventory update key. User through
 * LabGameStatistics are fixed at 100 to 106. RecordTimestamp is the key the award and medal
 * handlers read the server timestamp from.
 */
using renbeMex.iPet.Common.DataCodes;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Parameter keys of the operations sent by the authentication, profile, pet update and lab strategies.
    /// </summary>
    public enum ParameterCode : byte
    {
        ClientVersion = (byte)CommonDataCodes.ClientVersion,
        PetGenom = (byte)PetDataCodes.PetGenome,
        UpdateDTOs = (byte)CommonDataCodes.InventoryUpdateActions,
        ItemID = (byte)CommonDataCodes.ItemId,
        RoomIndex = (byte)HouseDataCodes.RoomIndex,
        SlotIndex = (byte)HouseDataCodes.SlotIndex,
        MedalID = (byte)CommonDataCodes.MedalId,
        Experience = (byte)PetDataCodes.Experience,
        Money = (byte)PetDataCodes.VirtualMoney,
        GameResults = (byte)LabDataCodes.GameResults,
        User = 100,
        ServerDateTime = 101,
        PetDTO = 102,
        RecordTimestamp = 103,
        ItemDTO = 104,
        MainInventoryActionDTO = 105,
        LabGameStatistics = 106
    }
}
