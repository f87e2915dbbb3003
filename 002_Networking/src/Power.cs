/// <summary>
/// Базовый класс для навыков и бонусов
/// </summary>
public abstract class Power : IEntity<string>, IPower
{
    /// <summary>
    /// Проверка, возможно ли применить навык с данными параметрами.
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    public abstract bool Validate(ContextData context);

    protected Power(string id, string name, string description, IEffect effect)
    {
        Id = id;
        Name = name;
        Description = description;
        Effect = effect;
    }

    /// <summary>
    /// Id and Name stay settable, while Description and Effect are fixed at construction.
    /// </summary>
    public string Id
    {
        get;
        set;
    }

    public string Name
    {
        get;
        set;
    }

    public string Description
    {
        get;
        private set;
    }
    
    public IEffect Effect
    {
        get;
        private set;
    }

    /// <summary>
    /// Requires a non-null Effect, since both Apply and CanApply delegate to it.
    /// </summary>
    public virtual void Apply(ContextData context)
    {
        AssertUtils.NotNull(context, "context");
        Effect.Apply(context);
    }

    public virtual bool CanApply(ContextData context)
    {
        AssertUtils.NotNull(context, "context");

        return Effect.CanApply(context);
    }
}
