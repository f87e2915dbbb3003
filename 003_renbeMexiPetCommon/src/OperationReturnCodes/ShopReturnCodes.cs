/*
 * Single return code 220 for when an item cannot be bought.
 */
namespace renbeMex.iPet.Common.OperationReturnCodes {
    public enum ShopReturnCodes : short {
        ImpossibleBuyItem = 220
    }
}
