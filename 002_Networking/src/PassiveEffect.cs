public class PassiveEffect : IEffect
{
    public PassiveEffect()
    {
    }

    /// <summary>
    /// Passive effect object mustn't be used.
    /// </summary>
    /// <param name="context"></param>
    public void Apply(ContextData context)
    {
        throw new System.NotImplementedException();
    }

    public bool CanApply(ContextData context)
    {
        // Always false, so a power with this effect never passes a CanApply check.
        return false;
    }
}
