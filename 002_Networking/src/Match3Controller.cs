/*
 * Sits between the grid view and the Match3 engine: it turns taps into selected pairs, asks the
 * operations object to act on valid pairs, and runs swaps and power effects on the engine. Every
 * engine event is wrapped as a Match3Event and queued, and the caller drains the queue in order
 * through GetNextEvent, which returns null when the queue is empty. Per-turn item counts
 * accumulate in TurnCollected until ResetStats. The constructor subscribes to the static
 * GridView.ItemSelected event, so Dispose must be called to stop this instance from receiving
 * taps.
 */
using System;
using System.Collections.Generic;

public class Match3Controller : IDisposable
{
    #region Fields

    private Match3 match3;
    private Point first;
    private Point second;
    private bool firstSelected;
    private IMatch3Operations match3Operations;

    private bool match3FallDownMode;
    private bool match3ShiftRightMode;
    /// <summary>
    /// Once EndGame sets this, SetNewGrid ignores further grids.
    /// </summary>
    private bool match3GameEnded;

    #endregion

    #region Events

    /// <summary>
    /// Static events are shared by all controllers, so handlers hear from whichever instance raises
    /// them.
    /// </summary>
    public static event EventHandler<Match3GridEventArgs> GridGenerated;
    public static event EventHandler<AddTimeEventArgs> AddTime;

    #endregion

    #region Constructor and destructor

    public Match3Controller(IMatch3Operations match3Operations, Match3Item[][] grid, bool fallDownMode,
                            bool shiftRightMode)
    {
        this.match3Operations = match3Operations;
        EventQueue = new Queue<Match3Event>();

        match3FallDownMode = fallDownMode;
        match3ShiftRightMode = shiftRightMode;

        GridView.ItemSelected += GridView_ItemSelected;

        Initialize(grid);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Per-type totals of items collected in combinations since the last ResetStats or Initialize.
    /// </summary>
    public Match3ObjectsCount TurnCollected { get; private set; }

    public IPowerController PowerController { get; set; }

    private Queue<Match3Event> EventQueue { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// Builds a fresh engine for the given grid and hooks all of its events into the queue;
    /// TurnCollected starts again from zero.
    /// </summary>
    private void Initialize(Match3Item[][] items)
    {
        match3 = new Match3(items, match3FallDownMode, match3ShiftRightMode);

        match3.CombinationFound += Match3_CombinationFound;
        match3.TurnCompleted += Match3_TurnCompleted;
        match3.SwapFailed += Match3_SwapFailed;
        match3.EmptyColumnsFound += Match3_EmptyColumnsFound;
        match3.EmptyRowsFound += Match3_EmptyRowsFound;
        match3.NoMoreMoves += Match3_NoMoreMoves;
        match3.StonesAdded += Match3_StonesAdded;
        match3.SwapSucceed += Match3_SwapSucceed;

        TurnCollected = new Match3ObjectsCount();
    }

    public void SetNewGrid(Match3Item[][] grid)
    {
        if (!match3GameEnded)
        {
            Initialize(grid);
            OnGridGenerated(new Match3GridEventArgs(match3.Grid));
        }
    }

    /// <summary>
    /// Two-tap selection: the first tap counts only on a cell that is not None, and tapping the
    /// same cell again does nothing.
    /// </summary>
    private void SelectItem(int x, int y)
    {
        if (!firstSelected)
        {
            if (match3.Grid[x][y].Type != Match3ItemType.None)
            {
                first = new Point(x, y);
                firstSelected = true;
            }
        }
        else if (first.x != x || first.y != y)
        {
            // Only orthogonal neighbours qualify: with first at (2,3), the cells (2,4) and (3,3)
            // pass, while the diagonal (3,4) falls to the else branch.
            if ((y == first.y + 1 || y == first.y - 1) && x == first.x || ((x == first.x + 1 || x == first.x - 1) && y == first.y))
            {
                firstSelected = false;
                second = new Point(x, y);

                // The selection is cleared whether or not the pair can be swapped; valid pairs go
                // to the operations object rather than straight to the engine.
                if (match3.CanSwap(first, second))
                {
                    match3Operations.CollectObjects(first, second);
                }
            }
            else
            {
                // A non-adjacent tap drops the old highlight and starts over from the new cell, or
                // leaves nothing selected if that cell is None.
                OnDehighlighted(new DehighlightedEventArgs(new Point(first.x, first.y)));

                if (match3.Grid[x][y].Type != Match3ItemType.None)
                {
                    first = new Point(x, y);
                    firstSelected = true;
                }
                else
                {
                    firstSelected = false;
                }
            }
        }
    }

    /// <summary>
    /// Performs the swap on the engine; its outcome comes back through the SwapSucceed or
    /// SwapFailed handlers as queued events.
    /// </summary>
    public void Swap(Point first, Point second)
    {
        this.first = first;
        this.second = second;
        firstSelected = false;
        match3.TrySwap(first, second);
    }

    public Match3Event GetNextEvent()
    {
        if (EventQueue != null && EventQueue.Count > 0)
        {
            return EventQueue.Dequeue();
        }

        return null;
    }

    /// <summary>
    /// Marks every cell for destruction and returns how many there are, for example 64 on an 8 by 8
    /// grid.
    /// </summary>
    public int DestroyAll(bool addPoints)
    {
        List<Point> points = new List<Point>();

        for (int i = 0; i < match3.gridHeight; i++)
        {
            for (int j = 0; j < match3.gridWidth; j++)
            {
                points.Add(new Point(i, j));
            }
        }

        match3.BeginDestruction(points, addPoints);
        return points.Count;
    }

    /// <summary>
    /// Recolours green items in place; the ItemsReplaced event is queued before CleanupField runs,
    /// so it comes ahead of anything that call enqueues through these handlers.
    /// </summary>
    public int ReplaceGreenToRed()
    {
        List<Point> points = new List<Point>();

        for (int i = 0; i < match3.gridHeight; i++)
        {
            for (int j = 0; j < match3.gridWidth; j++)
            {
                if (match3.Grid[i][j].Type == Match3ItemType.Green)
                {
                    match3.Grid[i][j].Type = Match3ItemType.Red;
                    points.Add(new Point(i, j));
                }
            }
        }

        EventQueue.Enqueue(new Match3Event(Match3EventType.ItemsReplaced,
                                           new ItemsReplacedEventArgs(Match3ItemType.Red, points)));

        match3.CleanupField();

        return points.Count;
    }

    public int DestroyByType(Match3ItemType type, bool addPoints)
    {
        List<Point> points = new List<Point>();

        for (int i = 0; i < match3.gridHeight; i++)
        {
            for (int j = 0; j < match3.gridWidth; j++)
            {
                if (match3.Grid[i][j].Type == type)
                {
                    points.Add(new Point(i, j));
                }
            }
        }

        match3.BeginDestruction(points, addPoints);
        return points.Count;
    }

    /// <summary>
    /// Covers the full column at center.x plus the row at center.y, skipping the center in the row
    /// so it is not listed twice: on an 8 by 8 grid that is 8 + 7 = 15 points.
    /// </summary>
    public void CrossDestroy(Point center, bool addPoints)
    {
        List<Point> points = new List<Point>();

        for (int i = 0; i < match3.gridHeight; i++)
        {
            points.Add(new Point(center.x, i));
        }

        for (int i = 0; i < match3.gridWidth; i++)
        {
            if (i != center.x)
            {
                points.Add(new Point(i, center.y));
            }
        }

        match3.BeginDestruction(points, addPoints);
    }

    public void CubeDestroy(Point center, bool addPoints)
    {
        List<Point> points = new List<Point>();

        // Covers the 3 by 3 block around center minus the center itself, clipped to the grid: 8
        // points for an inner center, 3 for a corner center such as (0,0).
        for (int x = center.x - 1; x <= center.x + 1; x++)
        {
            for (int y = center.y - 1; y <= center.y + 1; y++)
            {
                if (x >= 0 && x < match3.gridHeight && y >= 0 && y < match3.gridWidth)
                {
                    if (x != center.x || y != center.y)
                    {
                        points.Add(new Point(x, y));
                    }
                }
            }
        }

        match3.BeginDestruction(points, addPoints);
    }

    public void RequestNewGrid()
    {
        match3Operations.RequestNewGrid();
    }

    public void SendMessage(string message)
    {
        match3Operations.SendMessage(message);
    }

    public void AddTimeInGame(int seconds)
    {
        var e = new AddTimeEventArgs(seconds);
        OnAddTime(e);
    }

    public void UsePower(IPower power, ContextData context)
    {
        // A null power or context is rejected before it reaches the operations object.
        AssertUtils.NotNull(power, "power");
        AssertUtils.NotNull(context, "context");

        match3Operations.UsePower(power, context);
    }

    /// <summary>
    /// Only flags the game as ended and queues GameEnded; the engine and its handlers stay
    /// attached.
    /// </summary>
    public void EndGame(Match3GameEndedEventArgs e)
    {
        match3GameEnded = true;
        EventQueue.Enqueue(new Match3Event(Match3EventType.GameEnded, e));
    }

    private void OnGridGenerated(Match3GridEventArgs args)
    {
        if (GridGenerated != null)
        {
            GridGenerated(this, args);
        }
    }

    protected virtual void OnAddTime(AddTimeEventArgs args)
    {
        if (AddTime != null)
        {
            AddTime(this, args);
        }
    }

    private void OnDehighlighted(DehighlightedEventArgs args)
    {
        EventQueue.Enqueue(new Match3Event(Match3EventType.Dehighlight, args));
    }

    #endregion

    #region Event handling

    private void GridView_ItemSelected(object sender, ItemSelectedEventArgs args)
    {
        // While a power is selected, taps don't feed the swap selection.
        if (PowerController == null || PowerController.SelectedPower == null)
        {
            SelectItem(args.Item.x, args.Item.y);
        }
    }

    private void Match3_SwapFailed(object sender, ItemsSwappedEventArgs e)
    {
        EventQueue.Enqueue(new Match3Event(Match3EventType.SwapFailed, e));
    }

    private void Match3_SwapSucceed(object sender, ItemsSwappedEventArgs e)
    {
        EventQueue.Enqueue(new Match3Event(Match3EventType.SwapSucceed, e));
    }

    private void Match3_NoMoreMoves(object sender, EventArgs e)
    {
        EventQueue.Enqueue(new Match3Event(Match3EventType.NoMoreMoves, e));
    }

    private void Match3_CombinationFound(object sender, CombinationFoundEventArgs args)
    {
        // Counts from each combination add up across the turn until ResetStats zeroes them; only
        // these five types are tracked.
        TurnCollected[Match3ItemType.Red] += args.ObjectsCount[Match3ItemType.Red];
        TurnCollected[Match3ItemType.Green] += args.ObjectsCount[Match3ItemType.Green];
        TurnCollected[Match3ItemType.Blue] += args.ObjectsCount[Match3ItemType.Blue];
        TurnCollected[Match3ItemType.Skull] += args.ObjectsCount[Match3ItemType.Skull];
        TurnCollected[Match3ItemType.Yellow] += args.ObjectsCount[Match3ItemType.Yellow];

        EventQueue.Enqueue(new Match3Event(Match3EventType.CombinationFound, args));
    }

    private void Match3_TurnCompleted(object sender, EventArgs e)
    {
        EventQueue.Enqueue(new Match3Event(Match3EventType.TurnCompleted, e));
    }

    private void Match3_StonesAdded(object sender, StonesAddedEventArgs e)
    {
        EventQueue.Enqueue(new Match3Event(Match3EventType.StonesAdded, e));
    }

    private void Match3_EmptyColumnsFound(object sender, EmptyCellsFoundEventArgs e)
    {
        EventQueue.Enqueue(new Match3Event(Match3EventType.EmptyColumnsFound, e));
    }

    private void Match3_EmptyRowsFound(object sender, EmptyCellsFoundEventArgs e)
    {
        EventQueue.Enqueue(new Match3Event(Match3EventType.EmptyRowsFound, e));
    }

    public void ResetStats()
    {
        TurnCollected[Match3ItemType.Red] = 0;
        TurnCollected[Match3ItemType.Green] = 0;
        TurnCollected[Match3ItemType.Blue] = 0;
        TurnCollected[Match3ItemType.Skull] = 0;
        TurnCollected[Match3ItemType.Yellow] = 0;
    }

    #endregion

    #region IDisposable implementation

    /// <summary>
    /// Unsubscribing from the static event is what stops this controller from being kept alive and
    /// handling taps after use.
    /// </summary>
    public void Dispose()
    {
        match3Operations.Dispose();

        GridView.ItemSelected -= GridView_ItemSelected;
    }

    #endregion
}
