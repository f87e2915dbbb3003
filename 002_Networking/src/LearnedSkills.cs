using System.Collections.Generic;

/// <summary>
/// The pet's learned skills, one per id.
/// </summary>
public class LearnedSkills : List<Skill>
{
    public LearnedSkills()
    {
    }

    public LearnedSkills(List<SkillInfo> skills)
    {
        foreach (var info in skills)
        {
            Add(SkillFactory.CreateSkill(info.Id, info.Level));
        }
    }

    /// <summary>
    /// Null when the skill is not learned.
    /// </summary>
    public Skill GetSkillById(string id)
    {
        return Find(skill => skill.Id == id);
    }

    /// <summary>
    /// A new level of a learned skill replaces the old one.
    /// </summary>
    public void Learn(Skill skill)
    {
        int index = FindIndex(s => s.Id == skill.Id);
        if (index < 0)
        {
            Add(skill);
        }
        else
        {
            this[index] = skill;
        }
    }
}
