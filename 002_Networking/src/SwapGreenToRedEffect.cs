/// <summary>
/// Effect that reads the context Location as a BattleLocation and calls ReplaceGreenToRed on its
/// match-3 controller; CanApply checks only that a Location key exists.
/// </summary>
public class SwapGreenToRedEffect : IEffect
{
    public SwapGreenToRedEffect()
    {

    }

    public void Apply(ContextData context)
    {
        AssertUtils.NotNull(context, "context");
        BattleLocation loc = context.Get<BattleLocation>("Location");
        loc.Match3Controller.ReplaceGreenToRed();
    }

    public bool CanApply(ContextData context)
    {
        AssertUtils.NotNull(context, "context");
        return context.HasKey("Location");
    }
}
