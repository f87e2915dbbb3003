/// <summary>
/// The *WithEffects stats: the level's stats plus the Effects of the equipped rigging and of the
/// medals.
/// </summary>
public partial class PlayerPet
{
    public void RecalculateEffects()
    {
        HealthWithEffects = Health;
        AttackWithEffects = Attack;
        DefenceWithEffects = Defence;
        MaxEnergyWithEffects = MaxEnergy;

        foreach (RigItem item in Rigging.AssignedItems)
        {
            AddEffects(item.Effects);
        }

        foreach (Medal medal in Medals)
        {
            AddEffects(medal.Effects);
        }

        OnStatsUpdated();
    }

    private void AddEffects(StatsImpact effects)
    {
        HealthWithEffects += effects["Health"];
        AttackWithEffects += effects["Attack"];
        DefenceWithEffects += effects["Defence"];
        MaxEnergyWithEffects += effects["MaxEnergy"];
    }
}
