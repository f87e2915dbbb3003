/*
 * Return codes for battle replies, typed short so they compare directly with a reply's short
 * ReturnCode. Several names differ from their sources: SkillNotFound maps to SkillNotLearned, and
 * the two Item codes map to the elixir codes. Each cast is checked at compile time, so a source
 * value out of short range fails to build.
 */
using renbeMex.iPet.Common.OperationReturnCodes;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Return codes of the battle operations.
    /// </summary>
    public static class ErrorCodes
    {
        public const short OK = (short)GenericReturnCodes.Ok;
        public const short EnemyPetInBattle = (short)ArenaLobbyReturnCodes.EnemyPetInBattle;
        public const short EnemyPetNotAvaliable = (short)ArenaLobbyReturnCodes.EnemyPetNotAvailable;
        public const short NotYourTurn = (short)BattleReturnCodes.NotYourTurn;
        public const short SkillNotFound = (short)BattleReturnCodes.SkillNotLearned;
        public const short SkillManaRequired = (short)BattleReturnCodes.SkillManaRequired;
        public const short SkillNotAvaliableNow = (short)BattleReturnCodes.SkillNotAvaliableNow;
        public const short CantSwapBattleObjects = (short)BattleReturnCodes.CantSwapBattleObjects;
        public const short ItemNotAvaliableNow = (short)BattleReturnCodes.ElixirNotAvaliableNow;
        public const short ItemNotFound = (short)BattleReturnCodes.ElixirNotFound;
    }
}
