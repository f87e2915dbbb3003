/// <summary>
/// Something the player uses: a skill, a bonus or an elixir. Validate checks the rules of its use,
/// CanApply the context.
/// </summary>
public interface IPower
{
    void Apply(ContextData context);

    bool CanApply(ContextData context);

    bool Validate(ContextData context);
}
