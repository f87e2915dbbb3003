/*
 * Event codes 253 to 255 for deciding, rejecting and confirming a battle start.
 */
namespace renbeMex.iPet.Common.EventCodes {
    public enum BattleLobbyEvents : byte {
        DecideStartBattle = 255,

        StartBattleRejected = 254,

        StartBattleConfirmed = 253
    }
}
