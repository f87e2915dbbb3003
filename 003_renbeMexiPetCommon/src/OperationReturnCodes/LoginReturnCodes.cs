/*
 * Login results 120 to 124: credential or token failures, or a signal that the client must create
 * a pet or sync state.
 */
namespace renbeMex.iPet.Common.OperationReturnCodes {
    public enum LoginReturnCodes : short {
        InvalidCredentials = 120,

        EmailAndPasswordRequired = 121,

        FacebookAccessTokenRequired = 122,

        CreatePet = 123,

        SyncState = 124
    }
}
