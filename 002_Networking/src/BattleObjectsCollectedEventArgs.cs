/// <summary>
/// Battle objects collected by a swap.
/// </summary>
public class BattleObjectsCollectedEventArgs : BattleOperationEventArgs
{
    public BattleObjectsCollectedEventArgs(bool isClientTurn, Point first, Point second) : base(isClientTurn)
    {
    }
}
