namespace renbeMex.iPet.Common.DataCodes {
    // Operation param codes
    public enum AwardDataCodes : byte {
        /// <summary>
        /// Data codes share a byte space; 139 and 140 must stay unique.
        /// </summary>
        IsDailyAward = 139,

        /// <summary>
        /// Represents the award date, not date today.
        /// The client own have to determine corrent date time. 
        /// </summary>
        AwardDate = 140
    }
}
