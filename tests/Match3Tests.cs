/*
 * Drives Match3Controller over small hand-written boards. After each call it checks the board, the
 * per-type counts in TurnCollected and the event queue. Grid turns rows written top first into a
 * column-major array indexed [x][y], with y = 0 at the bottom, and Rows turns it back. Events
 * drains the controller's queue, so each assertion sees the events queued since the previous
 * drain. NoOperations stands behind every controller, and HasLine checks what the controller
 * leaves on the board.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// The board's rules through Match3Controller. Grids are written top row first; '.' is an empty cell.
/// </summary>
public class Match3Tests
{
    /// <summary>
    /// Every member is empty, so the controller's calls out to collecting, new grids, messages and
    /// powers have no effect. The tests see only the grid and the event queue.
    /// </summary>
    private class NoOperations : IMatch3Operations
    {
        public void CollectObjects(Point first, Point second) { }
        public void RequestNewGrid() { }
        public void SendMessage(string message) { }
        public void UsePower(IPower power, ContextData context) { }
        public void Dispose() { }
    }

    /// <summary>
    /// Every string must be as long as the first; a shorter one throws IndexOutOfRangeException. A
    /// letter maps to the first of Red, Green, Blue, Skull and Yellow whose name starts with it, so
    /// S is Skull; any other letter makes First throw.
    /// </summary>
    private static Match3Item[][] Grid(params string[] rows)
    {
        var grid = new Match3Item[rows[0].Length][];
        for (int x = 0; x < grid.Length; x++)
        {
            grid[x] = new Match3Item[rows.Length];
            for (int y = 0; y < rows.Length; y++)
            {
                // Reading rows from the end puts the last written row at y = 0. For Grid("BYRB",
                // "RRGR") the bottom row is RRGR, so grid[2][0] is Green and grid[2][1] is Red.
                char c = rows[rows.Length - 1 - y][x];
                grid[x][y] = new Match3Item(x, y, c == '.' ? Match3ItemType.None
                    : new[] { Match3ItemType.Red, Match3ItemType.Green, Match3ItemType.Blue, Match3ItemType.Skull, Match3ItemType.Yellow }.First(t => t.ToString()[0] == c));
            }
        }
        return grid;
    }

    private static string[] Rows(Match3Item[][] grid)
    {
        // Counts y down from the top, so the result lists rows in the order Grid was given them
        // and a board round-trips unchanged.
        return Enumerable.Range(0, grid[0].Length).Reverse()
            .Select(y => new string(grid.Select(column => column[y].Type == Match3ItemType.None ? '.' : column[y].Type.ToString()[0]).ToArray()))
            .ToArray();
    }

    private static List<Match3Event> Events(Match3Controller controller)
    {
        var events = new List<Match3Event>();
        // Stops at the first null from GetNextEvent.
        for (Match3Event e = controller.GetNextEvent(); e != null; e = controller.GetNextEvent())
        {
            events.Add(e);
        }
        return events;
    }

    /// <summary>
    /// Looks only right and up from each stone. Every line of three has a leftmost or lowest stone,
    /// so this finds any horizontal or vertical line. Empty cells never start a line.
    /// </summary>
    private static bool HasLine(Match3Item[][] g)
    {
        for (int x = 0; x < g.Length; x++)
        {
            for (int y = 0; y < g[x].Length; y++)
            {
                if (g[x][y].Type != Match3ItemType.None &&
                    ((x + 2 < g.Length && g[x + 1][y].Type == g[x][y].Type && g[x + 2][y].Type == g[x][y].Type) ||
                     (y + 2 < g[x].Length && g[x][y + 1].Type == g[x][y].Type && g[x][y + 2].Type == g[x][y].Type)))
                {
                    return true;
                }
            }
        }
        return false;
    }

    [Fact]
    public void ASwapMakingALineScoresAndAnyOtherIsRefused()
    {
        // Line of four: kept, the four reds are counted and destroyed.
        var grid = Grid("BYRB", "RRGR");
        // With both flags false, nothing falls and nothing is added. Swapping column 2's Green
        // (bottom) and Red (top) makes the bottom row RRRR; that row is emptied, and BYGB stays
        // where it was.
        using (var controller = new Match3Controller(new NoOperations(), grid, false, false))
        {
            controller.Swap(new Point(2, 0), new Point(2, 1));
            Assert.Equal(new[] { "BYGB", "...." }, Rows(grid));
            Assert.Equal(4, controller.TurnCollected[Match3ItemType.Red]);
            var events = Events(controller).Select(e => e.Type).ToList();
            Assert.Equal(Match3EventType.SwapSucceed, events.First());
            Assert.Equal(Match3EventType.TurnCompleted, events.Last());
        }

        // No line: the swap is refused up front and, when tried, undone.
        grid = Grid("YGB", "BYR", "RRG");
        // Bottom row RRG, then BYR, then YGB on top.
        using (var controller = new Match3Controller(new NoOperations(), grid, false, true))
        {
            // Swapping the top Y and G gives GYB, and then no row or column has three alike. So
            // the grid is left exactly as it was and only SwapFailed is queued.
            controller.Swap(new Point(0, 2), new Point(1, 2));
            Assert.Equal(new[] { "YGB", "BYR", "RRG" }, Rows(grid));
            Assert.Equal(new[] { Match3EventType.SwapFailed }, Events(controller).Select(e => e.Type));

            // Shift-right mode: the line goes, nothing is added and no move is left.
            controller.Swap(new Point(2, 0), new Point(2, 1));
            // Swapping column 2's G and R makes the bottom row RRR. It is removed, and in this
            // mode the emptied row stays empty rather than being refilled.
            Assert.Equal(new[] { "YGB", "BYG", "..." }, Rows(grid));
            Assert.Equal(new[] { Match3EventType.SwapSucceed, Match3EventType.CombinationFound, Match3EventType.EmptyRowsFound,
                                 Match3EventType.NoMoreMoves, Match3EventType.TurnCompleted },
                         Events(controller).Select(e => e.Type));
        }
    }

    [Fact]
    public void FallDownCascadesAndRefills()
    {
        // The red column goes, the blue stone falls beside two blues and that line goes too.
        var grid = Grid("GYB", "YBY", "GGR", "YRG", "BRB");
        // Third flag set: stones drop into emptied cells and new ones are added, as the
        // StonesAdded event and the full final board show.
        using (var controller = new Match3Controller(new NoOperations(), grid, true, false))
        {
            // Swapping the R and G of row y = 2 puts Red at y = 0, 1 and 2 in column 1. Once those
            // go, the Blue from y = 3 drops to y = 0 between the two Blues of the bottom row BRB,
            // which gives the second combination.
            controller.Swap(new Point(1, 2), new Point(2, 2));
            var events = Events(controller);
            var combinations = events.Where(e => e.Type == Match3EventType.CombinationFound)
                                     .Select(e => ((CombinationFoundEventArgs)e.Args).ObjectsCount).ToList();
            // At least two, since added stones may form further lines. The last assertions only
            // need the cascade to end with a full board and no line.
            Assert.True(combinations.Count >= 2);
            Assert.Equal(3, combinations[0][Match3ItemType.Red]);
            Assert.True(combinations[1][Match3ItemType.Blue] >= 3);
            Assert.Contains(events, e => e.Type == Match3EventType.EmptyColumnsFound);
            Assert.Contains(events, e => e.Type == Match3EventType.StonesAdded);
            Assert.DoesNotContain(Rows(grid), row => row.Contains('.'));
            Assert.False(HasLine(grid));
        }
    }

    [Fact]
    public void AFreshLabGridHasNoLine()
    {
        // Fifty boards of the same size, each checked for a full board with no line of three.
        for (int i = 0; i < 50; i++)
        {
            var grid = new LabMatch3GridGenerator().GenerateGrid(6, 6);
            Assert.False(HasLine(grid));
            Assert.DoesNotContain(Rows(grid), row => row.Contains('.'));
        }
    }

    [Fact]
    public void EachDestructionPatternEmptiesItsCells()
    {
        var grid = Grid("RGBYSR", "GBYSRG", "BYSRGB", "YSRGBY", "SRGBYS", "RGBYSR");
        using (var controller = new Match3Controller(new NoOperations(), grid, false, false))
        {
            // Clears all of column 2 and all of row y = 3. That is 6 + 6 - 1 = 11 stones, with the
            // shared cell counted once, and it matches the sum over all five types in
            // TurnCollected.
            controller.CrossDestroy(new Point(2, 3), true);
            Assert.Equal(new[] { "RG.YSR", "GB.SRG", "......", "YS.GBY", "SR.BYS", "RG.YSR" }, Rows(grid));
            Assert.Equal(11, new[] { Match3ItemType.Red, Match3ItemType.Green, Match3ItemType.Blue, Match3ItemType.Skull, Match3ItemType.Yellow }
                                 .Sum(t => controller.TurnCollected[t]));
        }

        grid = Grid("RGBYSR", "GBYSRG", "BYSRGB", "YSRGBY", "SRGBYS", "RGBYSR");
        using (var controller = new Match3Controller(new NoOperations(), grid, false, false))
        {
            // Around (0, 0), the cells to the right, above and diagonally are emptied, while (0,
            // 0) itself keeps its Red.
            controller.CubeDestroy(new Point(0, 0), true);
            Assert.Equal(new[] { "RGBYSR", "GBYSRG", "BYSRGB", "YSRGBY", "..GBYS", "R.BYSR" }, Rows(grid));

            // Seven Blues are left: one in each row, two in row y = 3, and the cube took none.
            Assert.Equal(7, controller.DestroyByType(Match3ItemType.Blue, true));
            Assert.DoesNotContain(Rows(grid), row => row.Contains('B'));

            int greens = Rows(grid).Sum(row => row.Count(c => c == 'G'));
            // Returns the number of stones turned red, which must equal the Greens counted just
            // before. The check after it requires that turning them red forms no line of three.
            Assert.Equal(greens, controller.ReplaceGreenToRed());
            Assert.DoesNotContain(Rows(grid), row => row.Contains('G'));
            Assert.False(HasLine(grid));

            controller.DestroyAll(false);
            Assert.All(Rows(grid), row => Assert.Equal("......", row));
        }

        // Shift-right mode closes the gaps along the rows.
        grid = Grid("GRB", "BGR", "RBG");
        using (var controller = new Match3Controller(new NoOperations(), grid, false, true))
        {
            // Each row loses its Blue, and the stones to its left move one step right, leaving the
            // gap at the start. GRB becomes .GR, and RBG becomes .RG.
            controller.DestroyByType(Match3ItemType.Blue, false);
            Assert.Equal(new[] { ".GR", ".GR", ".RG" }, Rows(grid));
        }
    }
}
