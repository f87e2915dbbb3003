/*
 * Maps the client's return codes onto the shared generic, registration, login, pet update and lab
 * return code enums, each cast to this enum's short underlying type.
 */
using renbeMex.iPet.Common.OperationReturnCodes;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Return codes read by the authentication, profile, pet update and lab strategies.
    /// </summary>
    public enum ReturnCode : short
    {
        OK = (short)GenericReturnCodes.Ok,
        /// <summary>
        /// ResultOK has the same value as OK, so a check against either one matches the same code.
        /// </summary>
        ResultOK = (short)GenericReturnCodes.Ok,
        OperationNotSupportedByCurrentState = (short)GenericReturnCodes.OperationNotSupported,
        InvalidClientVersion = (short)GenericReturnCodes.InvalidClientVersion,
        UserWithTheSameEmailAlreadyExists = (short)RegistrationReturnCodes.EmailExists,
        UserWithTheSameFacebookTokenAlreadyExists = (short)RegistrationReturnCodes.FacebookIdExists,
        InvalidLoginAndPassword = (short)LoginReturnCodes.InvalidCredentials,
        ReadyForPetCreation = (short)LoginReturnCodes.CreatePet,
        ReadyToSync = (short)LoginReturnCodes.SyncState,
        ItemNotFound = (short)PetUpdateReturnCodes.ChestItemNotFound,
        ImpossibleCraftItem = (short)LabReturnCodes.ImpossibleCraftItem,
        InvalidGameResult = (short)LabReturnCodes.EmptyLabGameResult,
        /// <summary>
        /// These four members use fixed numbers instead of values taken from the shared enums.
        /// </summary>
        NoInProgress = 166,
        CanNotInProgress = 167,
        NoInventoryUpdates = 168,
        InvalidSlotIndex = 169
    }
}
