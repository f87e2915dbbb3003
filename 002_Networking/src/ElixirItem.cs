/// <summary>
/// Chest item that works as a power. CanApply requires a PlayerPet entry in the context, Apply
/// fetches that pet and has it use this elixir, and Validate accepts any context. Clone copies the
/// cooldown on top of the chest item fields.
/// </summary>
public class ElixirItem : ChestItem, IPower
{
    protected ElixirItem(ElixirItem other) : base(other)
    {
        this.Cooldown = other.Cooldown;
    }

    public ElixirItem()
    {
    }

    public int Cooldown { get; set; }

    override public object Clone()
    {
        return new ElixirItem(this);
    }

    public void Apply(ContextData context)
    {
        AssertUtils.NotNull(context, "context");

        PlayerPet pet = context.Get<PlayerPet>("PlayerPet");

        pet.UseItem(this);
    }

    public bool Validate(ContextData context)
    {
        return true;
    }

    public bool CanApply(ContextData context)
    {
        AssertUtils.NotNull(context, "context");

        return context.HasKey("PlayerPet");
    }
}
