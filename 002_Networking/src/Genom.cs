/*
 * Converts four integer genome fields to and from an underscore-joined string by reflection.
 * ToString and SetGenom both walk the properties in GetProperties order. Each value is prefixed
 * with "_", and empty entries are dropped before parsing, so "_1_2_0_0" round-trips. SetGenom
 * needs at least one entry per property.
 */
using System.Reflection;

public class Genom
{
  public int Gender { get; set; }
  public int BodyId { get; set; }
  public int TextureId { get; set; }
  public int DetailId { get; set; }

  public Genom()
  {
  }

  public Genom(string gen)
  {
    SetGenom(gen);
  }

  public override string ToString()
  {
    string toString = string.Empty;

    foreach (PropertyInfo prop in this.GetType().GetProperties())
    {
      toString += "_" + prop.GetValue(this, BindingFlags.GetProperty, null, null, null).ToString();
    }

    return toString;
  }

  public void SetGenom(string gen)
  {
    AssertUtils.NotNull(gen, "gen");

    string[] genom = gen.Split(new [] { "_" }, System.StringSplitOptions.RemoveEmptyEntries);
    PropertyInfo[] properties = this.GetType().GetProperties();
    
    for (int i = 0; i < properties.Length; i++)
    {
      properties[i].SetValue(this, int.Parse(genom[i]), BindingFlags.SetProperty, null, null, null);
    }
  }
}
