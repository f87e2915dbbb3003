/*
 * Return codes 180 and 181 for when the chosen enemy pet is in a battle or unavailable.
 */
namespace renbeMex.iPet.Common.OperationReturnCodes {
    public enum ArenaLobbyReturnCodes : short {
        EnemyPetInBattle = 180,
        EnemyPetNotAvailable = 181
    }
}
