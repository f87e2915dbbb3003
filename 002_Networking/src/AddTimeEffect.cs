/// <summary>
/// Effect that adds its fixed time amount to the Match3Location game stored under "Location"; it
/// can apply only when that key exists.
/// </summary>
public class AddTimeEffect: IEffect
{
  private int time;

  public AddTimeEffect(int time)
  {
    this.time = time;
  }

  public void Apply(ContextData context)
  {
    AssertUtils.NotNull(context, "context");

    Match3Location location = context.Get<Match3Location>("Location");
    location.Match3Controller.AddTimeInGame(time);
  }

  public bool CanApply(ContextData context)
  {
    AssertUtils.NotNull(context, "context");
    return context.HasKey("Location");
  }
}
