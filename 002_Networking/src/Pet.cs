/*
 * Models a pet's stats, equipment and level progression. Setting TotalExperience runs
 * UpdateExperience, which derives Level, Experience and MaxLevelExperience from the shared
 * MaxExperienceFlow table. It raises the static LevelUp event when the level changes. The stat
 * properties are virtual so a subclass can react to each change, and items are routed to Chest or
 * Bag by type.
 */
using System;
using UnityEngine;

public class Pet
{
  [Watchable]
  public string Id { get; set; }

  [Watchable]
  public virtual Age Age
  {
    get 
    {
      // Integer division groups levels in tens: levels 1–10 give 0 and 11–20 give 1, cast to Age.
      return (Age)((Level - 1) / 10);
    }
  }

  [Watchable]
  public string Name { get; set; }

  [Watchable]
  public PetView PetView
  {
    get
    {
      return petView;
    }
    set
    {
      // Back-links the view to this pet before storing it, so value must not be null.
      value.Pet = this;
      petView = value;
    }
  }

  [Watchable]
  public Genom Genom { get; set; }

  [Watchable]
  public Chest Chest { get; set; }

  [Watchable]
  public Rigging Rigging { get; set; }

  [Watchable]
  public Bag Bag { get; set; }

  [Watchable]
  public virtual int Level { get; protected set; }

  [Watchable]
  public virtual int Energy
  {
    get
    {
      return energy;
    }
    set
    {
      // Clamped to 0..MaxEnergyWithEffects; while that maximum is still 0, every assignment stores
      // 0.
      energy = Mathf.Clamp(value, 0, MaxEnergyWithEffects);
    }
  }

  public virtual int Experience { get; protected set; }

  public int MaxLevelExperience { get; protected set; }

  public virtual int TotalExperience
  {
    get
    {
      return totalExperience;
    }
    set
    {
      totalExperience = value;
      UpdateExperience(value);
    }
  }

  [Watchable]
  public virtual int Health { get; protected set; }

  [Watchable]
  public virtual float HealthWithEffects { get; set;}

  [Watchable]
  public virtual float Attack { get; protected set; }

  [Watchable]
  public float AttackWithEffects { get; set; }

  [Watchable]
  public virtual float Defence { get; protected set; }

  [Watchable]
  public float DefenceWithEffects { get; protected set; }

  [Watchable]
  public int MaxEnergy { get; protected set; }

  [Watchable]
  public int MaxEnergyWithEffects { get; protected set; }

  [Watchable]
  public float MaxExperience { get; protected set; }

  [Watchable]
  public LearnedSkills LearnedSkills { get; set; }

  private int energy;
  private float mana;
  private float armorPenetration;
  private float armorPenetrationWithEffects;
  private int totalExperience;
  private PetView petView;

  public Gender Gender
  {
    get
    {
      return (Gender)this.Genom.Gender;
    }
  }

  public Pet(string name, Genom genom)
  {
    InitPet(name, genom);
  }

  public float GetExperiencePercentage()
  {
    return TotalExperience / MaxExperience;
  }

  public float GetEnergyPercentage()
  {
    return (float)Energy / (float)MaxEnergyWithEffects;
  }

  public Slot AddItem(Item item)
  {
    AssertUtils.NotNull(item, "item");

    // ChestItems go to the Chest with count 1 and RigItems to the Bag; any other type is logged
    // and yields null.
    if (item is ChestItem)
    {
      ChestItem chestItem = (ChestItem)item;
      return Chest.AddItem(chestItem, 1);
    }
    else if (item is RigItem)
    {
      RigItem rigItem = (RigItem)item;
      return Bag.AddRig(rigItem);
    }
    else
    {
      Debug.LogWarning("Item " + item.Name + " was not added: could not detect type");
      return null;
    }
  }

  public bool ValidateItem(Item item)
  {
    return item.Restrictions.Validate(this);
  }

  public static int GetLevelByExperience(int totalExp)
  {
    // Scans down from the top level to the highest level whose threshold totalExp reaches. With
    // thresholds {0, 100, 250} and 120, it rejects 3 (120 < 250) and stops at 2. totalExp must be
    // at least the first threshold.
    int level = Game.LevelDependentConfig.MaxExperienceFlow.Length;

    while (totalExp < Game.LevelDependentConfig.MaxExperienceFlow[level - 1])
      level--;

    return level;
  }

  /// <summary>
  /// Static, so one subscription hears level changes from every pet.
  /// </summary>
  public static event EventHandler<LevelUpEventArgs> LevelUp;

  protected virtual void OnLevelUp(LevelUpEventArgs args)
  {
    if (LevelUp != null)
      LevelUp(this, args);
  }

  private void InitPet(string name, Genom genom)
  {
    Name = name;
    Genom = genom;
  }

  private void UpdateExperience(int totalExp)
  {
    int newLevel = GetLevelByExperience(totalExp);

    // A Level of 0 means no level has been set yet, so the first derivation raises no event. The
    // event fires before Level is updated, and also when the level drops.
    if (Level != 0 && Level != newLevel)
      OnLevelUp(new LevelUpEventArgs(newLevel));

    Level = newLevel;
    // With thresholds {0, 100, 250} and a total of 120, Level 2 gives Experience 20 and
    // MaxLevelExperience 150; the top level gets 0.
    Experience = totalExp - Game.LevelDependentConfig.MaxExperienceFlow[Level - 1];

    if (Level == Game.LevelDependentConfig.MaxExperienceFlow.Length)
      MaxLevelExperience = 0;

    if (Level < Game.LevelDependentConfig.MaxExperienceFlow.Length)
      MaxLevelExperience = Game.LevelDependentConfig.MaxExperienceFlow[Level] - Game.LevelDependentConfig.MaxExperienceFlow[Level - 1];
  }
}
