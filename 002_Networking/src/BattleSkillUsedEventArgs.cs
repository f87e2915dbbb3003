/// <summary>
/// Skill used in a battle.
/// </summary>
public class BattleSkillUsedEventArgs : BattleOperationEventArgs
{
    public BattleSkillUsedEventArgs(bool isClientTurn, string petId, ActiveSkill activeSkill) : base(isClientTurn)
    {
        PetId = petId;
        ActiveSkill = activeSkill;
    }

    public string PetId { get; private set; }

    public ActiveSkill ActiveSkill { get; private set; }

    /// <summary>
    /// Set after construction; BattleController stores the location in it before applying the
    /// skill, so it must be set by then.
    /// </summary>
    public ContextData ContextData { get; set; }
}
