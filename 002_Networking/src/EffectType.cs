/// <summary>
/// Selects the effect EffectFactory builds from an EffectConfig.
/// </summary>
public enum EffectType
{
    None,
    Empty,
    ChangeHitPointsEffect,
    ChangeAttackEffect,
    AddTime,
    CleanField,
    DeleteCross,
    DeleteSquare,
    DeleteByType,
    SwapGreenToRed
}
