/*
 * Byte codes of the registration, login, profile, pet update, house and lab operations, each equal
 * to a shared operation code. Because the enum's base type is byte, each cast must fit in a byte
 * at compile time. Two members may share a value without any error, and a switch on the enum could
 * then not tell them apart.
 */
using renbeMex.iPet.Common.OperationCodes;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Codes of the operations sent by the authentication, profile, pet update and lab strategies.
    /// </summary>
    public enum OperationCode : byte
    {
        Registration = (byte)UnauthorizedOperations.RegistrationCodes.Register,
        Login = (byte)UnauthorizedOperations.LoginCodes.Login,
        CreatePlayerProfile = (byte)PetCreationOperations.CreatePet,
        UpdatePetRigging = (byte)CommonGameOperations.PetUpdateOperations.UpdatePetRigging,
        BuyMedal = (byte)CommonGameOperations.PetUpdateOperations.BuyMedal,
        MountChestItem = (byte)HouseOperations.MountChestItem,
        UnmountChestItem = (byte)HouseOperations.UnmountChestItem,
        UseChestItem = (byte)HouseOperations.UseChestItem,
        CraftCommonItem = (byte)LabCraftingOperations.CraftItem,
        SaveGameResults = (byte)LabGameOperations.SaveGameResults,
        GetTopPlayers = (byte)LabGameOperations.GetTopPlayers
    }
}
