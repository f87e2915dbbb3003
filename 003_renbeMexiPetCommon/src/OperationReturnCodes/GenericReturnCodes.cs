/*
 * Short return codes shared by operations, where 0 means success and 1 to 9 report unsupported
 * operations, bad parameters, tokens, users, locations, versions, purchases or a changed client
 * state.
 */
namespace renbeMex.iPet.Common.OperationReturnCodes {
    public enum GenericReturnCodes : short {
        Ok = 0,

        OperationNotSupported = 1,

        InvalidOperationParameter = 2,

        InvalidOperation = 3,

        InvalidFacebookAccessToken = 4,
        
        UserNotExists = 5,

        InvalidGeoLocation = 6,

        InvalidClientVersion = 7,

        ImpossiblePurchaseProduct = 8,

        ClientStateChanged = 9
    }
}
