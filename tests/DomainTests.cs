/*
 * Checks the pet domain rules against the shipped configs: how level and stats follow from total
 * experience, how rigging and medals change stats, money arithmetic, chest stacking, item
 * restrictions, item use, crafting lookup, skills, bonus conditions and energy-costing bonuses.
 * Most tests build a pet through NewPet and assert on the WithEffects properties. NewPet clears
 * the static Game.MyPet first, and the bonus test resets Game.MyPet and Game.CurrentLocation in a
 * finally block, so static game state does not carry between tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using renbeMex.iPet.Common.DataContracts;
using Xunit;

/// <summary>
/// The domain rules over the shipped configs, on pets built as the client builds them from the server's PetDTO.
/// Levels 1-4 (LevelDependentStatsConfig): experience from 0, 100, 300, 600; Health 100+10, Attack 10+2,
/// Defence 5+2, MaxEnergy 50+5 per level.
/// </summary>
public class DomainTests
{
    /// <summary>
    /// NCalcEntityCondition's own Check over the pet's parameters (PetCondition overrides it to pass always).
    /// </summary>
    private class Condition : NCalcEntityCondition
    {
        public Condition(string expression) : base(expression) { }

        /// <summary>
        /// Check reads its parameters from the context entry under this key, which is why the
        /// bonus-condition test stores PetConditionParameters under the same
        /// ConditionsEntityKey.Pet name.
        /// </summary>
        protected override string EntityKey { get { return ConditionsEntityKey.Pet.ToString(); } }
    }

    /// <summary>
    /// Null rigging becomes an empty list, but null medals stay null. The starting balance is (1,
    /// 10), which the money test builds on.
    /// </summary>
    private static PlayerPet NewPet(int experience, string[] rigging = null, string[] medals = null)
    {
        // Clears any pet an earlier test left in the static Game.MyPet before the conversion
        // builds a new one.
        Game.MyPet = null;
        return TypesConverter.PetDtoToPlayerPet(new PetDTO {
            Id = "p1", Nickname = "Rex", Genome = "_0_0_0_0", Experience = experience, RealMoney = 1, VirtualMoney = 10,
            Rigging = (rigging ?? new string[0]).Select(id => new RigItemDTO { Id = id }).ToList(),
            Medals = medals == null ? null : medals.ToList()
        });
    }

    private static void AssertStats(PlayerPet pet, float health, float attack, float defence, int maxEnergy)
    {
        // Compares all four stats as one float array, so a mismatch reports every value at once;
        // maxEnergy is widened to float.
        Assert.Equal(new[] { health, attack, defence, maxEnergy },
                     new[] { pet.HealthWithEffects, pet.AttackWithEffects, pet.DefenceWithEffects, pet.MaxEnergyWithEffects });
    }

    /// <summary>
    /// 299 falls between the thresholds 100 and 300, so the level is 2, the experience within the
    /// level is 299 - 100 = 199 and the span is 300 - 100 = 200. At 50000 the span reads 0.
    /// </summary>
    [Theory]
    [InlineData(299, 2, 199, 200)]
    [InlineData(50000, 30, 6500, 0)]
    public void LevelAndExperienceComeFromTheThresholds(int total, int level, int experience, int span)
    {
        var pet = NewPet(total);
        var config = Game.LevelDependentConfig;
        Assert.Equal(new[] { level, experience, span }, new[] { pet.Level, pet.Experience, pet.MaxLevelExperience });
        // The flows are indexed by level - 1. Attack and Defence are floats, so they are cast to
        // int to compare with the config values.
        Assert.Equal(new[] { config.HealthFlow[level - 1], config.AttackFlow[level - 1], config.DefenceFlow[level - 1], config.MaxEnergyFlow[level - 1] },
                     new[] { pet.Health, (int)pet.Attack, (int)pet.Defence, pet.MaxEnergy });
        // With no rigging or medals, each WithEffects value equals its base value.
        AssertStats(pet, pet.Health, pet.Attack, pet.Defence, pet.MaxEnergy);
        // A freshly converted pet starts at full energy.
        Assert.Equal(pet.MaxEnergy, pet.Energy);
    }

    [Fact]
    public void StatsWithEffectsAddRiggingAndMedalsAtEveryLevel()
    {
        // Level 3; crown Defence 4 Attack 1, shirt Health 10, hunter Attack 2, scientist MaxEnergy 10.
        var pet = NewPet(300, new[] { "rig_crown", "rig_shirt" }, new[] { "medal_hunter", "medal_scientist" });
        // The level 3 bases are 120, 14, 9 and 60. Adding the items gives Health 120 + 10 = 130,
        // Attack 14 + 1 + 2 = 17, Defence 9 + 4 = 13 and MaxEnergy 60 + 10 = 70.
        AssertStats(pet, 130, 17, 13, 70);
        Assert.Equal(70, pet.Energy);

        // The cap (Defence 2) takes the crown's Hat slot, as the rigging screen swaps it.
        pet.Rigging.AddRig(ItemsFactory.GetRigItemByID("rig_cap"));
        // The stats are recomputed explicitly after the rigging change, before they are read.
        pet.RecalculateEffects();
        // Dropping the crown removes its Attack 1 and Defence 4, and the cap adds Defence 2:
        // Attack 17 - 1 = 16, Defence 9 + 2 = 11.
        AssertStats(pet, 130, 16, 11, 70);

        var levels = new List<int>();
        EventHandler<LevelUpEventArgs> levelUp = (sender, e) => levels.Add(e.Level);
        // LevelUp is static, so the handler is removed again before the assertions to keep it from
        // seeing other tests' pets.
        Pet.LevelUp += levelUp;
        // Energy is set low so that the refill on reaching the new level can be seen.
        pet.Energy = 5;
        pet.TotalExperience = 650;
        // 650 already reaches level 4 (600), and 700 stays at level 4, so only one event is
        // raised.
        pet.TotalExperience = 700;
        Pet.LevelUp -= levelUp;
        Assert.Equal(new[] { 4 }, levels);
        // One more level adds 10, 2, 2 and 5: 130 to 140, 16 to 18, 11 to 13, and 70 to 75.
        // Experience within the level is 700 - 600 = 100.
        AssertStats(pet, 140, 18, 13, 75);
        Assert.Equal(75, pet.Energy);
        Assert.Equal(100, pet.Experience);
    }

    [Fact]
    public void MoneyIsSubtractedOnlyWhenBothPartsCoverIt()
    {
        var pet = NewPet(0);
        pet.AddMoney(new Money(2, 5));
        pet.SubtractMoney(new Money(3, 11));
        // (1, 10) + (2, 5) = (3, 15), and (3, 15) - (3, 11) = (0, 4).
        Assert.Equal(new Money(0, 4), pet.Balance);

        pet.AddMoney(new Money(1, 0));
        // The balance is now (1, 4). The first part covers 1, but 4 does not cover 5, so the whole
        // subtraction fails.
        Assert.Throws<InvalidOperationException>(() => pet.SubtractMoney(new Money(1, 5)));
        Assert.Throws<ArgumentException>(() => pet.AddMoney(new Money(0, -1)));
        Assert.Throws<ArgumentException>(() => pet.SubtractMoney(new Money(-1, 0)));
        // Neither the failed subtraction nor the rejected negative amounts changed the balance.
        Assert.Equal(new Money(1, 4), pet.Balance);
    }

    [Fact]
    public void TheChestStacksByIdAndGivesUpOneAtATime()
    {
        var chest = new Chest();
        var changes = new List<string>();
        chest.ChestChanged += (sender, e) => changes.Add(e.Action + " " + e.Id + " " + e.Count);
        var apple = ItemsFactory.GetChestItemByID("food_apple");
        var wood = ItemsFactory.GetChestItemByID("res_wood");
        chest.AddItem(apple, 2);
        chest.AddItem(wood, 1);
        // A separate instance fetched from the factory still stacks on the existing apple slot, so
        // stacking goes by id.
        chest.AddItem(ItemsFactory.GetChestItemByID("food_apple"), 3);
        // Slots keep the order in which each id was first added.
        Assert.Equal(new short[] { 5, 1 }, chest.Slots.Select(slot => slot.ItemsCount));
        Assert.Equal(new[] { ChestCategory.Food, ChestCategory.Resources }, chest.Slots.Select(slot => slot.ChestCategory));

        chest.RemoveItem(apple);
        chest.RemoveItem(wood);
        // Removing an item that is not in the chest changes nothing and raises no event, as the
        // expected change list shows.
        chest.RemoveItem(ItemsFactory.GetChestItemByID("food_fish"));
        Assert.Equal(4, chest.Slots.Single().ItemsCount);
        Assert.True(chest.HasItem(apple));
        Assert.False(chest.HasItem(wood));
        Assert.Equal(new[] { "Add food_apple 2", "Add res_wood 1", "Add food_apple 3", "Remove food_apple 1", "Remove res_wood 1" }, changes);
    }

    [Theory]
    [InlineData("rig_crown", 299, false)]
    [InlineData("rig_crown", 300, true)]
    [InlineData("res_wood", 300, false)]
    public void AnItemIsValidOnlyWithinItsRestrictions(string id, int experience, bool valid)
    {
        // The crown becomes valid at 300 experience (level 3) and not at 299. Wood is invalid even
        // at 300.
        Assert.Equal(valid, NewPet(experience).ValidateItem(ItemsFactory.GetItemByID(id)));
    }

    [Fact]
    public void UsingAChestItemTakesItFromTheChestAndAppliesIt()
    {
        var pet = NewPet(0);
        foreach (var id in new[] { "food_apple", "food_apple", "food_cake", "recipe_lamp", "elixir_energy" })
        {
            pet.Chest.AddItem(ItemsFactory.GetChestItemByID(id), 1);
        }
        pet.Energy = 5;

        // As SyncManager does on ChestItemUsed: food adds energy up to the maximum, a recipe is learned once.
        pet.UseItem(ItemsFactory.GetItemByID("food_apple"));
        // 5 + 10 = 15 for the apple. The cake then stops at the level 1 maximum of 50.
        Assert.Equal(15, pet.Energy);
        pet.UseItem(ItemsFactory.GetItemByID("food_cake"));
        Assert.Equal(50, pet.Energy);
        pet.UseItem(ItemsFactory.GetItemByID("recipe_lamp"));
        pet.UseItem(ItemsFactory.GetItemByID("recipe_lamp"));
        // The second use of the same recipe adds no second entry.
        Assert.Equal("mount_lamp", pet.Recipies.Single().ResultItemId);

        // As BattleController does with the player's own elixir.
        pet.Energy = 20;
        var context = new ContextData();
        context.Set("PlayerPet", pet);
        ((ElixirItem)ItemsFactory.GetItemByID("elixir_energy")).Apply(context);
        // The elixir adds 15: 20 + 15 = 35. Of the five chest items, only one apple is left.
        Assert.Equal(35, pet.Energy);
        Assert.Equal(new[] { "food_apple 1" }, pet.Chest.Slots.Select(slot => slot.ChestItem.Id + " " + slot.ItemsCount));
    }

    [Theory]
    [InlineData("res_wood", "res_stone", "mount_lamp")]
    [InlineData("res_wood", "res_wood", null)]
    public void ACraftingRuleIsFoundByItsTwoSourcesInAnyOrder(string first, string second, string result)
    {
        // The two source ids are matched as a pair in either order. Two woods match no rule, so
        // FindRule returns null.
        var rule = ConfigReader.LoadCraftingConfig().FindRule(new List<string> { first, second });
        Assert.Equal(result, rule == null ? null : rule.ResultItemId);
    }

    [Theory]
    [InlineData("skill_power", 1, 2, 0)]
    [InlineData("skill_health", 3, 0, 30)]
    public void ASkillsEffectFollowsItsLevel(string id, int level, int attack, int health)
    {
        var pet = NewPet(0);
        var context = new ContextData();
        context.Set("PlayerPet", pet);
        var skill = SkillFactory.CreateSkill(id, level);
        Assert.True(skill.Validate(context) && skill.CanApply(context));
        skill.Apply(context);
        // At level 1 the bases are Health 100 and Attack 10. Power at level 1 adds 2 Attack, and
        // health at level 3 adds 30 Health.
        Assert.Equal(new[] { 100f + health, 10f + attack }, new[] { pet.HealthWithEffects, pet.AttackWithEffects });
    }

    [Theory]
    [InlineData("Energy >= 5", 0, 4, false)]
    [InlineData("Level > 2 && Energy < 20", 300, 10, true)]
    public void ABonusConditionReadsThePetsEnergyAndLevel(string expression, int experience, int energy, bool holds)
    {
        var pet = NewPet(experience);
        pet.Energy = energy;
        var context = new ContextData();
        context.Set(ConditionsEntityKey.Pet.ToString(), PetConditionParameters.CreateParameters(pet));
        // With energy 4, "Energy >= 5" fails. At 300 experience the pet is level 3, so with energy
        // 10 the second expression holds.
        Assert.Equal(holds, new Condition(expression).Check(context));
    }

    [Theory]
    [InlineData("3", 10, 0)]
    [InlineData("3", 9, 9)]
    public void ABonusNeedsItsEnergyAndSpendsIt(string id, int energy, int energyLeft)
    {
        var pet = NewPet(0);
        var location = new LabMiniGameLocation();
        // The static game state is set the way the lab scene has it before InitializeMiniGame
        // runs.
        Game.MyPet = pet;
        Game.CurrentLocation = location;
        try
        {
            // As the lab mini-game and BonusController do.
            location.InitializeMiniGame();
            // Takes bonus "3" from those the mini-game selected, through each view's Power.
            var bonus = location.SelectedBonuses.Select(view => (Bonus)view.Power).Single(b => b.Id == id);
            pet.Energy = energy;
            var context = new ContextData();
            context.Set("Location", location);
            context.Set("PlayerPet", pet);
            if (bonus.Validate(context) && bonus.CanApply(context))
            {
                location.Match3Controller.UsePower(bonus, context);
            }
            // With 10 energy the bonus applies and spends all 10. With 9 it is refused and nothing
            // is spent.
            Assert.Equal(energyLeft, pet.Energy);
        }
        finally
        {
            // Runs even when an assertion fails, so the location and the static state do not leak
            // into later tests.
            location.Dispose();
            Game.CurrentLocation = null;
            Game.MyPet = null;
        }
    }
}
