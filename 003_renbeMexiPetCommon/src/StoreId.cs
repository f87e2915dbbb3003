namespace renbeMex.iPet.Common {
    /// <summary>
    /// Byte values go on the wire; keep existing numbers fixed.
    /// </summary>
    public enum StoreId : byte {
        /// <summary>
        /// Item store of apple.
        /// </summary>
        AppleStore = 0,

        /// <summary>
        /// Android market.
        /// </summary>
        AndroidMarket = 1
    }
}
