namespace renbeMex.iPet.Common.DataCodes {
    // Operation param codes
    public enum LabDataCodes : byte {
        /// <summary>
        /// Must not clash with other data code values sent in the same message.
        /// </summary>
        GameResults = 150,
    }
}
