/// <summary>
/// An action on the data in a context; CanApply tells whether the context holds what Apply needs.
/// </summary>
public interface IEffect
{
    void Apply(ContextData context);

    bool CanApply(ContextData context);
}
