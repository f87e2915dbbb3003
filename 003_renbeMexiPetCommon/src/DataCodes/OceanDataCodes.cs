/*
 * Holds the single byte parameter code 145, which carries an ocean stay length in minutes.
 */
namespace renbeMex.iPet.Common.DataCodes {
    using ProtoBuf;

    // Operation param codes
    public enum OceanDataCodes : byte {
        DurationInMinutes = 145
    }
}
