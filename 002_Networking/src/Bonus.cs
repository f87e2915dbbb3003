/// <summary>
/// A Power that also costs energy. It validates only when the context holds a "PlayerPet" with at
/// least Energy points. Applying it runs the base effect and then deducts that cost.
/// </summary>
public class Bonus : Power
{
    public int Energy { get; private set; }

    public Bonus(string id, string name, string description, IEffect effect, int energy):
    base(id, name, description, effect)
    {
        Energy = energy;
    }

    public override bool Validate(ContextData context)
    {
        AssertUtils.NotNull(context, "context");

        var petParam = context.Get<Pet>("PlayerPet");

        return petParam != null && !(Energy > petParam.Energy); 
    }

    public override void Apply(ContextData context)
    {
        base.Apply(context);

        var playerPet = context.Get<Pet>("PlayerPet");

        playerPet.Energy -= Energy;
    }
}
