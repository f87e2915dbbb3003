/*
 * Operation codes 194 and 195 for saving lab game results and getting top players.
 */
namespace renbeMex.iPet.Common.OperationCodes {
    public enum LabGameOperations : byte {
        SaveGameResults = 194,

        GetTopPlayers = 195
    }
}
