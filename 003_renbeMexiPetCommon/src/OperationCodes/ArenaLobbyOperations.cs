/*
 * Operation codes 218 to 220 for finding an enemy, inviting to battle and getting top fighters.
 */
namespace renbeMex.iPet.Common.OperationCodes {
    public enum ArenaLobbyOperations : byte {
        FindEnemy = 220,

        InviteToBattle = 219,

        GetTopFighters = 218,
    }
}
