/// <summary>
/// A Pet that can be built fresh or copied from another pet's name, genom, level and rigging.
/// </summary>
public class PreviewPet : Pet
{
    public PreviewPet(string name, Genom genom)
        : base(name, genom)
    {
    }
    
    public PreviewPet(Pet template)
        : base(template.Name, template.Genom)
    {
        // Level is assigned here through the protected setter that this class overrides.
        this.Level = template.Level;
        this.Rigging = template.Rigging;        
    }

    public override int Level
    {
        get
        {
            return base.Level;
        }
        protected set
        {
            base.Level = value;
        }
    }

    public override Age Age
    {
        get
        {
            return base.Age;
        }
    }
}
