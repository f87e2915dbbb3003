/*
 * Adds a per-level amount to the player pet's AttackWithEffects, reading PlayerPet and SkillLevel
 * from the context.
 */
using System.Collections.Generic;

public class ChangeAttackEffect: IEffect
{
    private IList<int> config = null;

    public ChangeAttackEffect(IList<int> config)
    {
        AssertUtils.NotNull(config, "config");
        this.config = config;
    }

    public void Apply(ContextData context)
    {
        AssertUtils.NotNull(context, "context");
        var pet = context.Get<PlayerPet>("PlayerPet");
        var skillLevel = context.Get<int>("SkillLevel");

        // SkillLevel counts from 1: with config {5, 10, 15} and level 2 the change is 10. A level
        // of 0, or one above the array length, throws.
        var changeValue = config[skillLevel - 1];

        pet.AttackWithEffects += changeValue;
         
    }

    public bool CanApply(ContextData context)
    {
        AssertUtils.NotNull(context, "context");
        return context.HasKey("PlayerPet");
    }
}
