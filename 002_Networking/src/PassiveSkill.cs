/// <summary>
/// A Skill that adds nothing of its own and passes every argument to Skill.
/// </summary>
public class PassiveSkill : Skill
{
    public PassiveSkill(string id, string name, string description, int level, int maxLevel, IEffect effect, int cost, int petLevel)
        : base(id, name, description, level, maxLevel, effect, cost, petLevel)
    {
    }
}
