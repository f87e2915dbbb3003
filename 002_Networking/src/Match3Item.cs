/// <summary>
/// One cell of the board; the cell keeps its place and only its type changes.
/// </summary>
public class Match3Item
{
    public Match3Item(int col, int row, Match3ItemType type)
    {
        Col = col;
        Row = row;
        Type = type;
    }

    public int Col { get; private set; }

    public int Row { get; private set; }

    public Match3ItemType Type { get; set; }
}
