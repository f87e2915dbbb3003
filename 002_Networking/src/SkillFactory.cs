/*
 * Creates skills from a config that is loaded on first use and shared by both methods. CreateSkill
 * picks the per-level settings, clamping the requested level to the configured range. It then
 * builds an ActiveSkill with cooldown and mana cost, or a PassiveSkill, as the config says.
 */
using System;

/// <summary>
/// Фабрика навыков, которая создает новые объекты с определенной конфигурацией.
/// </summary>
public static class SkillFactory
{
    private static SkillsConfig skillsConfig = null;

    /// <summary>
    /// Создание нового навыка с заданностым идентификатором.
    /// </summary>
    public static Skill CreateSkill(string id, int level)
    {
        if (skillsConfig == null)
        {
            skillsConfig = ConfigReader.LoadSkillsConfig();
        }
        
        SkillsConfig.SkillConfig skillConfig = skillsConfig[id];

        // One effect per skill, built from the skill-wide config and used at every level.
        IEffect effect = EffectFactory.CreateEffect(skillConfig.EffectConfig);
        Skill skill;

        SkillsConfig.LevelSkillConfig levelSkill;
        // With three levels configured, level 0 or below uses Levels[0], level 2 uses Levels[1]
        // and level 5 uses Levels[2]. At least one level entry must exist. The skill still
        // receives the unclamped level.
        if (level <= 0)
        {
            levelSkill = skillConfig.Levels[0];
        }
        else if (level > skillConfig.Levels.Count)
        {
            levelSkill = skillConfig.Levels[skillConfig.Levels.Count - 1];
        }
        else
        {
            levelSkill = skillConfig.Levels[level - 1];
        }

        if (skillConfig.Active)
        {
            skill = new ActiveSkill(skillConfig.Id, skillConfig.Name, levelSkill.Description, level, skillConfig.Levels.Count, effect, levelSkill.Cost, levelSkill.PetLevel)
            {
                Cooldown = levelSkill.Cooldown,
                ManaCost = levelSkill.ManaCost
            };
        }
        else
        {
            skill = new PassiveSkill(skillConfig.Id, skillConfig.Name, levelSkill.Description, level, skillConfig.Levels.Count, effect, levelSkill.Cost, levelSkill.PetLevel);
        }
        
        return skill;
    }

    /// <summary>
    /// Возвращает имя навыка по его идентификатору.
    /// </summary>
    /// <param name="id">Идентификатор навыка.</param>
    /// <returns>Имя навыка.</returns>
    public static string SkillNameById(string id)
    {
        if (skillsConfig == null)
        {
            skillsConfig = ConfigReader.LoadSkillsConfig();
        }
        return skillsConfig[id].Name;
    }

}
