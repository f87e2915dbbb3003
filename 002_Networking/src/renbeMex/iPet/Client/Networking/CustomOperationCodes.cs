/*
 * Byte codes of the battle operations, taken from the arena lobby, battle lobby, tower and battle
 * sets. Some names differ from their sources: AcceptBattle sends the DecideStartBattle code, and
 * FightWithMob comes from the tower set.
 */
using renbeMex.iPet.Common.OperationCodes;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Codes of the battle operations.
    /// </summary>
    public static class CustomOperationCodes
    {
        public const byte BattleInvite = (byte)ArenaLobbyOperations.InviteToBattle;
        public const byte GetTopFighters = (byte)ArenaLobbyOperations.GetTopFighters;
        public const byte AcceptBattle = (byte)BattleLobbyOperations.DecideStartBattle;
        public const byte FightWithMob = (byte)TowerOperations.FightWithMob;
        public const byte CollectBattleObjects = (byte)BattleOperations.CollectBattleObjects;
        public const byte UseBattleSkill = (byte)BattleOperations.UseBattleSkill;
        public const byte SendBattleMessage = (byte)BattleOperations.SendMessage;
        public const byte UseElixir = (byte)BattleOperations.UseElixir;
    }
}
