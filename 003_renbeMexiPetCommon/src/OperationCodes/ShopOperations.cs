namespace renbeMex.iPet.Common.OperationCodes {
    /// <summary>
    /// Codes 184 and 185.
    /// </summary>
    public enum ShopOperations : byte {
        /// <summary>
        /// Buy items
        /// </summary>
        BuyItem = 184,

        GetAvailableItems = 185
    }
}
