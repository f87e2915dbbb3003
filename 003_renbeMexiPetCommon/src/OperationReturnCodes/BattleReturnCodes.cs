/*
 * Return codes 190 to 196 that reject a battle action: wrong turn, skill problems, an impossible
 * swap or elixir issues.
 */
namespace renbeMex.iPet.Common.OperationReturnCodes {
    public enum BattleReturnCodes : short {
        NotYourTurn = 190,

        SkillNotLearned = 191,

        SkillManaRequired = 192,

        SkillNotAvaliableNow = 193,

        CantSwapBattleObjects = 194,
        
        ElixirNotAvaliableNow = 195,
        
        ElixirNotFound = 196
    }
}
