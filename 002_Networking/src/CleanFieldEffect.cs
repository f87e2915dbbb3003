/// <summary>
/// Effect that clears the board of the context Location by calling DestroyAll(false) on its match-3
/// controller; CanApply needs only the Location key.
/// </summary>
public class CleanFieldEffect : IEffect
{
    public CleanFieldEffect()
    {
    }

    public void Apply(ContextData context)
    {
        AssertUtils.NotNull(context, "context");

        var location = context.Get<Match3Location>("Location");
        location.Match3Controller.DestroyAll(false);
    }

    public bool CanApply(ContextData context)
    {
        AssertUtils.NotNull(context, "context");
        return context.HasKey("Location");
    }
}
