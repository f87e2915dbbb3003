/*
 * Operation codes 202 to 205 for battle actions: collect objects, use a skill, send a message and
 * use an elixir.
 */
namespace renbeMex.iPet.Common.OperationCodes {
    public enum BattleOperations : byte {
        CollectBattleObjects = 205,

        UseBattleSkill = 204,

        SendMessage = 203,

        UseElixir = 202
    }
}
