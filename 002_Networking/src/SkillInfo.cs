/// <summary>
/// Pairs a skill ID with an int level.
/// </summary>
public class SkillInfo {
    public string Id { get; set; }
    public int Level { get; set; }
}
