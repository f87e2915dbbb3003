/*
 * Builds Bonus objects from a config that is loaded on first use and kept in a static field. For
 * each bonus, the first configured effect whose pet condition holds for the current player pet
 * becomes its IEffect, and that entry's Energy becomes the bonus energy. If no entry matches,
 * CreateBonus throws.
 */
using System.Collections.Generic;
using System;

/// <summary>
/// Фабрика создающая объект бонуса, конфигурируя его из ресурсов.
/// </summary>
public static class BonusFactory
{
    private static BonusesConfig bonusesConfig = null;

    /// <summary>
    /// Создание нового бонуса по его идентификатору.
    /// </summary>
    public static Bonus CreateBonus(string id)
    {
        if (bonusesConfig == null)
        {
            bonusesConfig = ConfigReader.LoadBonusesConfig();
        }
        BonusesConfig.BonusConfig config = bonusesConfig[id];

        int energy = 0;
        var effect = GetBonusEffect(config, out energy);
        if (effect != null)
        {
            return new Bonus(config.Id, config.Name, config.Description, effect, energy);
        }
        else
        {
            throw new InvalidOperationException("Cannot create effect for bonus with id " + id);
        }
    }

    /// <summary>
    /// Возвращает список доступных бонусов
    /// </summary>
    /// <param name="pet">Питомец игрока.</param>
    /// <returns>Список бонусов.</returns>
    public static List<Bonus> GetAvailableBonuses(Pet pet)
    {
        // Every call makes a new list of new Bonus objects for ids "0" to "3", so the conditions
        // are evaluated against the pet's current state.
        return new List<Bonus>()
        {
            CreateBonus("0"),
            CreateBonus("1"),
            CreateBonus("2"),
            CreateBonus("3")
        };
    }

    private static IEffect GetBonusEffect(BonusesConfig.BonusConfig config, out int energy)
    {
        energy = 0;
        ContextData context = new ContextData();
        var parameters = PetConditionParameters.CreateParameters(Game.MyPet);
        context.Set(ConditionsEntityKey.Pet.ToString(), parameters);
        // Order matters: if two entries' conditions both pass, the earlier one is used.
        foreach (var effect in config.Effects)
        {
            PetCondition condition = new PetCondition(effect.Condition);
            if (condition.Check(context))
            {
                var result = EffectFactory.CreateEffect(effect);
                energy = effect.Energy;
                return result;
            }
        }
        return null;
    }

}
