/// <summary>
/// Effect that does nothing and is always applicable; both methods only require a non-null context.
/// </summary>
public class EmptyEffect : IEffect
{
    public EmptyEffect()
    {
    }

    public void Apply(ContextData context)
    {
        AssertUtils.NotNull(context, "context");
    }

    public bool CanApply(ContextData context)
    {
        AssertUtils.NotNull(context, "context");
        return true;
    }
}
