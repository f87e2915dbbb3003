/*
 * Byte codes of the events raised around a battle, taken from both the battle lobby event set and
 * the battle event set. Both sets are cast into one byte range, so a lobby code equal to a battle
 * code could not be told apart here; a switch using both as case labels would fail to compile with
 * a duplicate label.
 */
using renbeMex.iPet.Common.EventCodes;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Codes of the battle events.
    /// </summary>
    public static class CustomEventCodes
    {
        public const byte DecideStartBattle = (byte)BattleLobbyEvents.DecideStartBattle;
        public const byte StartBattleRejected = (byte)BattleLobbyEvents.StartBattleRejected;
        public const byte StartBattleConfirmed = (byte)BattleLobbyEvents.StartBattleConfirmed;
        public const byte EnemyPetOfflineInBattle = (byte)BattleEvents.EnemyPetOffline;
        public const byte BattleTurnTimeout = (byte)BattleEvents.BattleTurnTimeout;
        public const byte BattleObjectsCollected = (byte)BattleEvents.BattleObjectsCollected;
        public const byte BattleSkillUsed = (byte)BattleEvents.BattleSkillUsed;
        public const byte BattleGridGenerated = (byte)BattleEvents.BattleGridGenerated;
        public const byte PlayerWinBattle = (byte)BattleEvents.PlayerWinBattle;
        public const byte SendBattleMessage = (byte)BattleEvents.BattleMessage;
        public const byte BattleItemUsed = (byte)BattleEvents.BattleItemUsed;
    }
}
