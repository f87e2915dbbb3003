/*
 * Event codes 233 to 235 for lab and battle awards and for earned medals.
 */
namespace renbeMex.iPet.Common.EventCodes {
    public enum NotificationEvents : byte {
        AwardLabGamePlayer = 235,

        AwardBattleFighter = 234,

        MedalsEarned = 233
    }
}
