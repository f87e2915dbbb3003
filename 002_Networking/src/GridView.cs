/*
 * Builds the cell views once in Awake from the current location's grid, and afterwards only
 * updates their item types. Each Update drains the location controller's event queue. No moves
 * asks for a new grid, and a completed or failed turn redraws the board and raises
 * TurnAnimationCompleted. A game end shows a message box, and closing that box raises GameExit.
 * Taps and swipes arrive through SelectItem and leave as the static ItemSelected event, and
 * GridGenerated swaps in a fresh grid.
 */
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Shows the board of the current match-3 location as one Match3ItemView per cell, named
/// "Item_column_row", turns taps and swipes into selected cells and plays the controller's events
/// in order.
/// </summary>
public class GridView : MonoBehaviour
{
    /// <summary>
    /// Static, so listeners such as BattleSkillsController hear taps from any grid view without
    /// holding a reference to it.
    /// </summary>
    public static event EventHandler<ItemSelectedEventArgs> ItemSelected;
    public static event EventHandler TurnAnimationCompleted;
    public static event EventHandler GameExit;

    public Transform poolParent;

    private Match3Location location;
    /// <summary>
    /// Indexed [column][row]; row 0 is the bottom, since each view's local y equals its row.
    /// </summary>
    private Match3Item[][] grid;
    private Match3ItemView[][] views;

    /// <summary>
    /// Built on Awake, so whoever instantiates the grid can reach the item views at once.
    /// </summary>
    protected void Awake()
    {
        location = (Match3Location)Game.CurrentLocation;
        grid = location.Grid;
        // Views are sized once here, and GridGenerated only replaces grid, so a new grid must keep
        // these dimensions for Refresh to index views.
        views = new Match3ItemView[grid.Length][];

        for (int x = 0; x < grid.Length; x++)
        {
            views[x] = new Match3ItemView[grid[x].Length];
            for (int y = 0; y < grid[x].Length; y++)
            {
                var view = new GameObject("Item_" + x + "_" + y).AddComponent<Match3ItemView>();
                view.transform.parent = transform;
                // One unit per cell, so cell (2,3) sits at local position (2,3,0) under the grid.
                view.transform.localPosition = new Vector3(x, y, 0f);
                view.Coords = new Point(x, y);
                view.GridView = this;
                views[x][y] = view;
            }
        }

        Refresh();
    }

    protected void OnEnable()
    {
        Match3Controller.GridGenerated += Match3Controller_GridGenerated;
    }

    protected void OnDisable()
    {
        Match3Controller.GridGenerated -= Match3Controller_GridGenerated;
    }

    protected void Update()
    {
        Match3Event e;
        // Every queued event is handled in the same frame, so several controller steps can be
        // processed in one Update.
        while ((e = location.Match3Controller.GetNextEvent()) != null)
        {
            switch (e.Type)
            {
                case Match3EventType.NoMoreMoves:
                    location.Match3Controller.RequestNewGrid();
                    break;
                case Match3EventType.SwapFailed:
                // A failed swap and a finished turn both redraw from the grid and report the turn
                // animation as done.
                case Match3EventType.TurnCompleted:
                    Refresh();
                    OnTurnAnimationCompleted(EventArgs.Empty);
                    break;
                case Match3EventType.GameEnded:
                    var args = (Match3GameEndedEventArgs)e.Args;
                    // GameExit is raised only after the player closes this box.
                    MessageBox.Show(args.ViewData, args.IsImpotrant).Closed += MessageBox_Closed;
                    break;
            }
        }
    }

    public void SelectItem(Match3BaseItemView item)
    {
        OnItemSelected(new ItemSelectedEventArgs(item.Coords));
    }

    /// <summary>
    /// Selects the neighbour in the swipe direction, or the item itself for None; a swipe off the
    /// board selects nothing.
    /// </summary>
    public void SelectItem(Match3ItemView item, FingerGestures.SwipeDirection direction)
    {
        Point point = item.Coords;

        switch (direction)
        {
            case FingerGestures.SwipeDirection.Left:
                point.x--;
                break;
            case FingerGestures.SwipeDirection.Right:
                point.x++;
                break;
            case FingerGestures.SwipeDirection.Up:
                point.y++;
                break;
            case FingerGestures.SwipeDirection.Down:
                point.y--;
                break;
        }

        // Example: swiping Left on column 0 gives x = -1, which fails this test, so nothing is
        // selected; x is checked before grid[point.x] is read.
        if (point.x >= 0 && point.x < grid.Length && point.y >= 0 && point.y < grid[point.x].Length)
        {
            OnItemSelected(new ItemSelectedEventArgs(point));
        }
    }

    /// <summary>
    /// Shows each cell's type and logs the board, top row first.
    /// </summary>
    private void Refresh()
    {
        StringBuilder board = new StringBuilder("Board:");

        // Rows are logged from the highest y down so the log reads like the screen; grid[0] gives
        // the row count for every column.
        for (int y = grid[0].Length - 1; y >= 0; y--)
        {
            board.Append('\n');
            for (int x = 0; x < grid.Length; x++)
            {
                views[x][y].ItemType = grid[x][y].Type;
                // Empty cells print '.', others the first letter of their type name, so a type
                // named Red would print R.
                board.Append(grid[x][y].Type == Match3ItemType.None ? '.' : grid[x][y].Type.ToString()[0]);
            }
        }

        Debug.Log(board.ToString());
    }

    private void Match3Controller_GridGenerated(object sender, Match3GridEventArgs e)
    {
        // The existing views stay; Refresh only sets their item types from the new grid.
        grid = e.Grid;
        Refresh();
    }

    private void MessageBox_Closed(object sender, EventArgs e)
    {
        OnGameExit(EventArgs.Empty);
    }

    private void OnItemSelected(ItemSelectedEventArgs args)
    {
        if (ItemSelected != null)
        {
            ItemSelected(this, args);
        }
    }

    private void OnTurnAnimationCompleted(EventArgs args)
    {
        if (TurnAnimationCompleted != null)
        {
            TurnAnimationCompleted(this, args);
        }
    }

    private void OnGameExit(EventArgs args)
    {
        if (GameExit != null)
        {
            GameExit(this, args);
        }
    }
}
