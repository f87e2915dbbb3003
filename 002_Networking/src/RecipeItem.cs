/// <summary>
/// Chest item carrying a recipe; Clone copies the recipe reference on top of the chest item fields.
/// </summary>
public class RecipeItem : ChestItem
{
    public RecipeItem(RecipeItem other) : base(other)
    {
        this.Recipe = other.Recipe;
    }

    public RecipeItem()
    {
    }

    public Recipe Recipe { get; set; }

    override public object Clone()
    {
        return new RecipeItem(this);
    }
}
