/*
 * Single operation code 175 for fighting a mob in the tower.
 */
namespace renbeMex.iPet.Common.OperationCodes {
    public enum TowerOperations : byte { 
        FightWithMob = 175
    }
}
