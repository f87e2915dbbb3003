/*
 * Map from stat names to integers, preset with ten known keys at zero so those keys exist from
 * construction.
 */
using System.Collections.Generic;

public class StatsImpact : Dictionary<string, int>
{
  public StatsImpact()
  {
    Add("Attack", 0);
    Add("Defence", 0);
    Add("Energy", 0);
    Add("MaxEnergy", 0);
    Add("Health", 0);
    Add("RedStones", 0);
    Add("GreenStones", 0);
    Add("BlueStones", 0);
    Add("RealMoney", 0);
    Add("VirtualMoney", 0);
  }
}
