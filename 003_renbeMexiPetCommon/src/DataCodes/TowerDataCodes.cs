namespace renbeMex.iPet.Common.DataCodes {
    // Operation param codes
    public enum TowerDataCodes : byte {
        /// <summary>
        /// Unique among data codes.
        /// </summary>
        TowerLevel = 135
    }
}
