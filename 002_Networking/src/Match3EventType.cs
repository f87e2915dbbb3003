/// <summary>
/// Kinds of board events; each queued Match3Event carries one with its arguments.
/// </summary>
public enum Match3EventType
{
    CombinationFound,
    Dehighlight,
    EmptyColumnsFound,
    EmptyRowsFound,
    GameEnded,
    ItemsReplaced,
    NoMoreMoves,
    StonesAdded,
    SwapFailed,
    SwapSucceed,
    TurnCompleted
}
