namespace renbeMex.iPet.Common.DataCodes {
    using System;

    // Operation param codes
    public enum HouseDataCodes : byte {
        /// <summary>
        /// Index of room. Starting at zero.
        /// </summary>
        RoomIndex = 130,

        /// <summary>
        /// Index of slot. Starting at zero.
        /// </summary>
        SlotIndex = 129,
    }
}
