using System;
using System.Collections.Generic;

/// <summary>
/// The match-3 board, indexed Grid[column][row] with row 0 at the bottom. A swap stays only when it
/// makes a line of three or more equal stones; lines are destroyed and the gaps closed until no
/// line is left. In fall-down mode stones fall and new ones fill the board from the top; in
/// shift-right mode stones shift right along their rows and nothing is added.
/// </summary>
public class Match3
{
    public readonly int gridWidth;
    public readonly int gridHeight;

    private bool fallDownMode;
    private bool shiftRightMode;

    public Match3(Match3Item[][] grid, bool fallDownMode, bool shiftRightMode)
    {
        Grid = grid;
        gridWidth = grid.Length;
        gridHeight = grid[0].Length;
        this.fallDownMode = fallDownMode;
        this.shiftRightMode = shiftRightMode;
    }

    public event EventHandler<CombinationFoundEventArgs> CombinationFound;
    public event EventHandler TurnCompleted;
    public event EventHandler NoMoreMoves;
    public event EventHandler<ItemsSwappedEventArgs> SwapFailed;
    public event EventHandler<ItemsSwappedEventArgs> SwapSucceed;
    public event EventHandler<EmptyCellsFoundEventArgs> EmptyColumnsFound;
    public event EventHandler<EmptyCellsFoundEventArgs> EmptyRowsFound;
    public event EventHandler<StonesAddedEventArgs> StonesAdded;

    public Match3Item[][] Grid { get; private set; }

    /// <summary>
    /// True when both cells hold stones and swapping them makes a line.
    /// </summary>
    public bool CanSwap(Point first, Point second)
    {
        if (Grid[first.x][first.y].Type == Match3ItemType.None || Grid[second.x][second.y].Type == Match3ItemType.None)
        {
            return false;
        }

        Exchange(first, second);
        bool result = FindLines().Count > 0;
        Exchange(first, second);
        return result;
    }

    /// <summary>
    /// A swap that makes no line is swapped back and reported as failed.
    /// </summary>
    public void TrySwap(Point first, Point second)
    {
        Exchange(first, second);

        if (FindLines().Count > 0)
        {
            if (SwapSucceed != null)
            {
                SwapSucceed(this, new ItemsSwappedEventArgs());
            }
            CleanupField();
        }
        else
        {
            Exchange(first, second);
            if (SwapFailed != null)
            {
                SwapFailed(this, new ItemsSwappedEventArgs());
            }
        }
    }

    /// <summary>
    /// Destroys the stones in the given cells, counted as a combination when addPoints is set, and
    /// then cleans up the field.
    /// </summary>
    public void BeginDestruction(List<Point> points, bool addPoints)
    {
        Destroy(points, addPoints);
        CleanupField();
    }

    /// <summary>
    /// Destroys lines until none is left, reports a board with no possible line and ends the turn.
    /// </summary>
    public void CleanupField()
    {
        List<Point> lines = FindLines();
        while (lines.Count > 0)
        {
            Destroy(lines, true);
            lines = FindLines();
        }

        if (!HasMoves() && NoMoreMoves != null)
        {
            NoMoreMoves(this, EventArgs.Empty);
        }

        if (TurnCompleted != null)
        {
            TurnCompleted(this, EventArgs.Empty);
        }
    }

    private void Destroy(List<Point> points, bool addPoints)
    {
        Match3ObjectsCount count = new Match3ObjectsCount();

        foreach (Point point in points)
        {
            Match3Item item = Grid[point.x][point.y];
            if (item.Type != Match3ItemType.None)
            {
                count[item.Type]++;
                item.Type = Match3ItemType.None;
            }
        }

        if (addPoints && CombinationFound != null)
        {
            CombinationFound(this, new CombinationFoundEventArgs(count));
        }

        CloseGaps();
    }

    private void CloseGaps()
    {
        if (fallDownMode && HasEmptyCells())
        {
            for (int x = 0; x < gridWidth; x++)
            {
                int free = 0;
                for (int y = 0; y < gridHeight; y++)
                {
                    if (Grid[x][y].Type != Match3ItemType.None)
                    {
                        Move(Grid[x][y], Grid[x][free++]);
                    }
                }
            }

            if (EmptyColumnsFound != null)
            {
                EmptyColumnsFound(this, new EmptyCellsFoundEventArgs());
            }
        }

        if (shiftRightMode && HasEmptyCells())
        {
            for (int y = 0; y < gridHeight; y++)
            {
                int free = gridWidth - 1;
                for (int x = gridWidth - 1; x >= 0; x--)
                {
                    if (Grid[x][y].Type != Match3ItemType.None)
                    {
                        Move(Grid[x][y], Grid[free--][y]);
                    }
                }
            }

            if (EmptyRowsFound != null)
            {
                EmptyRowsFound(this, new EmptyCellsFoundEventArgs());
            }
        }

        if (fallDownMode && HasEmptyCells())
        {
            foreach (Match3Item[] column in Grid)
            {
                foreach (Match3Item item in column)
                {
                    if (item.Type == Match3ItemType.None)
                    {
                        item.Type = (Match3ItemType)UnityEngine.Random.Range((int)Match3ItemType.Red, (int)Match3ItemType.Yellow + 1);
                    }
                }
            }

            if (StonesAdded != null)
            {
                StonesAdded(this, new StonesAddedEventArgs());
            }
        }
    }

    /// <summary>
    /// Cells of every horizontal or vertical run of three or more equal stones.
    /// </summary>
    private List<Point> FindLines()
    {
        bool[,] marked = new bool[gridWidth, gridHeight];

        for (int x = 0; x < gridWidth; x++)
        {
            for (int y = 0; y < gridHeight; y++)
            {
                Match3ItemType type = Grid[x][y].Type;
                if (type == Match3ItemType.None)
                {
                    continue;
                }

                if (x + 2 < gridWidth && Grid[x + 1][y].Type == type && Grid[x + 2][y].Type == type)
                {
                    marked[x, y] = marked[x + 1, y] = marked[x + 2, y] = true;
                }

                if (y + 2 < gridHeight && Grid[x][y + 1].Type == type && Grid[x][y + 2].Type == type)
                {
                    marked[x, y] = marked[x, y + 1] = marked[x, y + 2] = true;
                }
            }
        }

        List<Point> points = new List<Point>();
        for (int x = 0; x < gridWidth; x++)
        {
            for (int y = 0; y < gridHeight; y++)
            {
                if (marked[x, y])
                {
                    points.Add(new Point(x, y));
                }
            }
        }

        return points;
    }

    private bool HasMoves()
    {
        for (int x = 0; x < gridWidth; x++)
        {
            for (int y = 0; y < gridHeight; y++)
            {
                if ((x + 1 < gridWidth && CanSwap(new Point(x, y), new Point(x + 1, y))) ||
                    (y + 1 < gridHeight && CanSwap(new Point(x, y), new Point(x, y + 1))))
                {
                    return true;
                }
            }
        }

        return false;
    }

    private bool HasEmptyCells()
    {
        foreach (Match3Item[] column in Grid)
        {
            foreach (Match3Item item in column)
            {
                if (item.Type == Match3ItemType.None)
                {
                    return true;
                }
            }
        }

        return false;
    }

    private void Exchange(Point first, Point second)
    {
        Match3ItemType type = Grid[first.x][first.y].Type;
        Grid[first.x][first.y].Type = Grid[second.x][second.y].Type;
        Grid[second.x][second.y].Type = type;
    }

    private static void Move(Match3Item from, Match3Item to)
    {
        Match3ItemType type = from.Type;
        from.Type = Match3ItemType.None;
        to.Type = type;
    }
}
