/// <summary>
/// A skill used in battle, paid for with mana.
/// </summary>
public class ActiveSkill : Skill
{
    public ActiveSkill(string id, string name, string description, int level, int maxLevel, IEffect effect, int cost, int petLevel)
        : base(id, name, description, level, maxLevel, effect, cost, petLevel)
    {
    }

    public int Cooldown { get; set; }

    public ManaCost ManaCost { get; set; }
}
