/*
 * Groups three nested byte enums of operation codes: pet updates at 239 and 240, purchases at 237
 * and 238, and state changes from 227 to 235.
 */
namespace renbeMex.iPet.Common.OperationCodes {
    /// <summary>
    /// A plain class that only serves as a container; the codes themselves live in the nested
    /// enums.
    /// </summary>
    public class CommonGameOperations {
        public enum PetUpdateOperations : byte {
            UpdatePetRigging = 240,
            BuyMedal = 239
        }

        public enum PurchaseOperations : byte {
            GetAvailablePurchases = 238,

            GetPurchasedProduct = 237
        }

        /// <summary>
        /// Each code names a place the client enters, from the map at 235 down to the bank at 227.
        /// </summary>
        public enum StateChangeOperations : byte {
            EnterToMap = 235,
            EnterToArenaLobby = 234,
            EnterToHouse = 233,
            EnterToPark = 232,
            EnterToLab = 231,
            EnterToShop = 230,
            EnterToTower = 229,
            EnterToTrainingCamp = 228,
            EnterToBank = 227
        }
    }
}
