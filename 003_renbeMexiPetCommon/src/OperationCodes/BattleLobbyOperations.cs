/*
 * Single operation code 210 for deciding whether to start a battle.
 */
namespace renbeMex.iPet.Common.OperationCodes {
    public enum BattleLobbyOperations : byte {
        DecideStartBattle = 210,
    }
}
