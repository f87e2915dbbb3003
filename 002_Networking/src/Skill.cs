/// <summary>
/// A skill at one level. Apply puts the level into the context as "SkillLevel" for the effect.
/// </summary>
public abstract class Skill : Power
{
    protected Skill(string id, string name, string description, int level, int maxLevel, IEffect effect, int cost, int petLevel)
        : base(id, name, description, effect)
    {
        SkillLevel = level;
        MaxLevel = maxLevel;
        Cost = cost;
        PetLevel = petLevel;
    }

    /// <summary>
    /// 0 means not learned yet.
    /// </summary>
    public int SkillLevel { get; private set; }

    public int MaxLevel { get; private set; }

    /// <summary>
    /// Virtual money paid to reach this level.
    /// </summary>
    public int Cost { get; private set; }

    /// <summary>
    /// Pet level needed to reach this level.
    /// </summary>
    public int PetLevel { get; private set; }

    /// <summary>
    /// Only a learned skill can be used.
    /// </summary>
    public override bool Validate(ContextData context)
    {
        return SkillLevel > 0;
    }

    public override void Apply(ContextData context)
    {
        AssertUtils.NotNull(context, "context");
        context.Set("SkillLevel", SkillLevel);
        base.Apply(context);
    }
}
