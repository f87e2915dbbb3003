/// <summary>
/// The genome's gender value: 0 and 1 for player pets, 2 for tower mobs.
/// </summary>
public enum Gender
{
    Male,
    Female,
    Mob
}
