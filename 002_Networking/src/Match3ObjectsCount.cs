using System.Collections.Generic;

/// <summary>
/// Stones counted by type; every stone type starts at zero.
/// </summary>
public class Match3ObjectsCount
{
    private Dictionary<Match3ItemType, int> counts = new Dictionary<Match3ItemType, int>
    {
        { Match3ItemType.Red, 0 },
        { Match3ItemType.Green, 0 },
        { Match3ItemType.Blue, 0 },
        { Match3ItemType.Skull, 0 },
        { Match3ItemType.Yellow, 0 }
    };

    public int this[Match3ItemType type]
    {
        get { return counts[type]; }
        set { counts[type] = value; }
    }
}
