/*
 * Registration failures 100 to 103: email or Facebook id already taken, or required fields
 * missing.
 */
namespace renbeMex.iPet.Common.OperationReturnCodes {
    public enum RegistrationReturnCodes : short {
        EmailExists = 100,

        FacebookIdExists = 101,

        EmailAndPasswordRequired = 102,

        FacebookAccessTokenRequired = 103
    }
}
