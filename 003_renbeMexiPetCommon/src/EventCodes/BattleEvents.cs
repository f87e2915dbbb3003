/*
 * Byte event codes 243 to 250 for battle happenings such as an offline enemy, turn timeout,
 * collected objects, skill and item use, grid generation, messages and a win.
 */
namespace renbeMex.iPet.Common.EventCodes {
    public enum BattleEvents : byte {
        EnemyPetOffline = 250,

        BattleTurnTimeout = 249,

        BattleObjectsCollected = 248,

        BattleSkillUsed = 247,

        BattleGridGenerated = 246,

        PlayerWinBattle = 245,

        BattleMessage = 244,

        BattleItemUsed = 243
    }
}
