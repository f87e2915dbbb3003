/// <summary>
/// Effect that destroys stones in a cross centred on the context Point, through CrossDestroy(point,
/// true). CanApply needs both the Location and Point keys, so it returns false until a Point is
/// supplied.
/// </summary>
public class DeleteCrossStonesEffect : IEffect
{
    public DeleteCrossStonesEffect()
    {
    }

    public void Apply(ContextData context)
    {
        AssertUtils.NotNull(context, "context");

        var point = context.Get<Point>("Point");
        Match3Location location = context.Get<Match3Location>("Location");
        location.Match3Controller.CrossDestroy(point, true);
    }

    public bool CanApply(ContextData context)
    {
        AssertUtils.NotNull(context, "context");
        return context.HasKey("Location") && context.HasKey("Point");
    }
}
