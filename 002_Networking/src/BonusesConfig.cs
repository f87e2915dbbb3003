using System.Collections.Generic;

/// <summary>
/// Bonuses by id. Each bonus lists its effects in order; BonusFactory takes the first whose
/// Condition holds for the pet.
/// </summary>
public class BonusesConfig : Dictionary<string, BonusesConfig.BonusConfig>
{
    public class BonusConfig
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public List<BonusEffectConfig> Effects { get; set; }
    }

    /// <summary>
    /// Condition is an NCalc expression over the pet's parameters; Energy is what the bonus costs.
    /// </summary>
    public class BonusEffectConfig : EffectConfig
    {
        public string Condition { get; set; }
        public int Energy { get; set; }
    }
}
