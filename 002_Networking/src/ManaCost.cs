using System.Collections.Generic;

/// <summary>
/// Mana of each colour a skill costs, keyed by the BattleManaTypes names.
/// </summary>
public class ManaCost : Dictionary<string, int>
{
}
