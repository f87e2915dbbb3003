/*
 * Single event code 240 for the end of ocean time.
 */
namespace renbeMex.iPet.Common.EventCodes {
    public enum OceanEvents : byte {
        OceanTimeEnded = 240
    }
}
