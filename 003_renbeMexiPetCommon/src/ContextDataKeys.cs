namespace renbeMex.iPet.Common {
    /// <summary>
    /// Context data keys.
    /// </summary>
    /// <remarks>
    /// Context data can consist of the any data related to skill or item.
    /// For example, position on rig slot or battle skill use.
    /// The main idea is that context data can't be strictly typed.
    /// </remarks>
    public static class ContextDataKeys {
        /// <summary>
        /// Skill for map point <seealso cref="DataContracts.PointDTO"/>
        /// </summary>
        public const string Point = "Point";

        /// <summary>
        /// Receipt in apple format.
        /// </summary>
        public const string AppleReceiptData = "AppleReceiptData";

        /// <summary>
        /// Receipt in google format data (base64 encoded).
        /// </summary>
        public const string GoogleReceiptData = "GoogleReceiptData";

        /// <summary>
        /// Signature of receipt data.
        /// </summary>
        public const string GoogleReceiptDataSignature = "GoogleReceiptDataSignature";
    }
}
