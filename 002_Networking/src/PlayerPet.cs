/*
 * Player-owned pet that adds money, recipes, medals and a house. It raises StatsUpdated whenever
 * an overridden stat setter or a balance change runs. Pet.UpdateExperience reaches its Level
 * override, so a level change recomputes the level tables and effects and refills energy. The
 * constructor subscribes to the static Timer.EnergyUpdateTick for passive energy regeneration, and
 * Dispose unsubscribes it. Medals and recipes are added once each, with their own events.
 */
using System;
using System.Collections.Generic;

public partial class PlayerPet : Pet, IDisposable
{
  private int experience;

  public event EventHandler StatsUpdated;
  public event EventHandler MedalEarned;
  /// <summary>
  /// Вызывается при добавлении в список рецептов нового рецепта.
  /// </summary>
  public event EventHandler RecipeAdded;

  public override int Level 
  { 
    get { return base.Level; } 
    protected set 
    {
      if (base.Level != value)
      {
        base.Level = value;

        // Order matters: base stats come from the tables first, effects are recalculated next, and
        // the refill reads MaxEnergyWithEffects last.
        UpdateLevelDependentStats();
        RecalculateEffects();

        Energy = MaxEnergyWithEffects;
      }
    }
  }

  public override int Energy 
  { 
    get
    {
      return base.Energy;
    }
    set
    {
      // The base setter clamps the value; StatsUpdated fires even when the stored energy is
      // unchanged.
      base.Energy = value;
      OnStatsUpdated();
    }
  }
  
  public override int Experience 
  { 
    get
    {
      return base.Experience;
    }
    protected set
    {
      base.Experience = value;
      OnStatsUpdated();
    }
  }

  public Money Balance { get; private set; }

  public override int Health
  {
    get
    {
      return base.Health;
    }
    protected set
    {
      base.Health = value;
      OnStatsUpdated();
    }
  }

  public override float Attack
  {
    get
    {
      return base.Attack;
    }
    protected set
    {
      base.Attack = value;
      OnStatsUpdated();
    }
  }

  public override float Defence
  {
    get
    {
      return base.Defence;
    }
    protected set
    {
      base.Defence = value;
      OnStatsUpdated();
    }
  }

  public List<Recipe> Recipies { get; set; }

  public List<Medal> Medals { get; set; }

  public House House { get; set; }

  public PlayerPet(string name, Genom genom) : base(name, genom)
  {
    Timer.EnergyUpdateTick += Timer_EnergyUpdateTick;
  }

  public void AddMedal(Medal medal)
  {
    AssertUtils.NotNull(medal, "Medal");

    // A medal whose Id is already held is ignored without raising MedalEarned.
    if (!HasMedal(medal.Id))
    {
      Medals.Add(medal);
      OnMedalEarned(EventArgs.Empty);
    }
  }

  public void AddMoney(Money money)
  {
    AssertUtils.NotNull(money, "money");

    Balance.Add(money);
    OnStatsUpdated();
  }

  public void AddRecipe(Recipe recipe)
  {
    AssertUtils.NotNull(recipe, "recipe");

    if (!HasRecipe(recipe))
    {
      Recipies.Add(recipe);
      OnRecipeAdded(EventArgs.Empty);
    }
  }

  public void SubtractMoney(Money money)
  {
    AssertUtils.NotNull(money, "money");

    Balance.Subtract(money);
    OnStatsUpdated();
  }

  public void SetBalance(Money balance)
  {
    Balance = balance;

    OnStatsUpdated();
  }

  public void UnmountItem(int roomIndex, int slotIndex)
  {
    Room room = House.GetRoomByIndex(roomIndex);
    HouseSlot slot = room.GetSlotByIndex(slotIndex);

    if (slot != null)
    {
      // Returns the mounted item to the chest as one unit, clears the slot, then updates the room
      // view by slot index only.
      Chest.AddItem(slot.Item, 1);
      slot.Item = null;

      RoomView.Instance.UnmountItem(slotIndex);
    }
  }

  public void MountItem(int roomIndex, int slotIndex, ChestItem item)
  {
    Room room = House.GetRoomByIndex(roomIndex);
    HouseSlot slot = room.GetSlotByIndex(slotIndex);

    if (slot != null)
    {
      slot.Item = item;
      RoomView.Instance.MountItem(slot);

      // The chest loses the item only after the slot and the room view take it.
      Chest.RemoveItem(item);
    }
  }

  public void UseItem(Item item)
  {
    if (item is RecipeItem)
    {
      RecipeItem recipeItem = (RecipeItem)item;
      AddRecipe(recipeItem.Recipe);
    }
    if (item is ChestItem)
    {
      Chest.RemoveItem((ChestItem)item);
    }

    // The energy gain passes through the Energy setter, so it is clamped to MaxEnergyWithEffects.
    Energy += item.Effects["Energy"];
  }

  public bool HasRecipe(Recipe recipe)
  {
    foreach (var r in Recipies)
    {
      // Every recipe with matching result and count is compared until one has the same sources.
      if (r.ResultItemId == recipe.ResultItemId && r.SourceItemIds.Count == recipe.SourceItemIds.Count)
      {
        // Sorting happens in place, so both recipes' stored source lists stay reordered
        // afterwards.
        r.SourceItemIds.Sort();
        recipe.SourceItemIds.Sort();
        bool same = true;
        // This makes the check order-insensitive: sources {3,1} and {1,3} match after sorting.
        for (int i = 0; i < r.SourceItemIds.Count; i++)
        {
          if (r.SourceItemIds[i] != recipe.SourceItemIds[i])
            same = false;
        }
        if (same)
          return true;
      }
    }

    return false;
  }

  public bool HasMedal(string id)
  {
    foreach (var medal in Medals)
    {
      if (medal.Id == id)
        return true;
    }

    return false;
  }

  public void Dispose()
  {
    Timer.EnergyUpdateTick -= Timer_EnergyUpdateTick;
  }

  public float GetExpPercentage()
  {
    return (float)Experience / (float)MaxLevelExperience;
  }

  private void Timer_EnergyUpdateTick(object sender, EventArgs e)
  {
    UpdateEnergy();
  }

  private void UpdateEnergy()
  {
    if (Game.CurrentLocation != null)
    {
      // No passive regeneration in battle or the lab mini-game; elsewhere each tick adds one point
      // up to the maximum.
      if (Game.CurrentLocation.Name == LocationNames.Battle || Game.CurrentLocation.Name == LocationNames.LabMiniGame)
        return;
    }

    if (Energy < MaxEnergyWithEffects)
      Energy++;
  }

  private void OnStatsUpdated()
  {
    if (StatsUpdated != null)
      StatsUpdated(this, EventArgs.Empty);
  }

  private void OnMedalEarned(EventArgs e)
  {
    if (MedalEarned != null)
      MedalEarned(this, e);
  }

  private void OnRecipeAdded(EventArgs e)
  {
    if (RecipeAdded != null)
      RecipeAdded(this, e);
  }

  private void UpdateLevelDependentStats()
  {
    // Each table is indexed by Level - 1, so level 1 reads entry 0; Health, Attack and Defence
    // each raise StatsUpdated through their setters.
    Health = Game.LevelDependentConfig.HealthFlow[Level - 1];

    Attack = Game.LevelDependentConfig.AttackFlow[Level - 1];
    Defence = Game.LevelDependentConfig.DefenceFlow[Level - 1];

    MaxEnergy = Game.LevelDependentConfig.MaxEnergyFlow[Level - 1];
    MaxExperience = Game.LevelDependentConfig.MaxExperienceFlow[Level - 1];
  }
}
