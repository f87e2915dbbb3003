/*
 * Tells which pet used which elixir, plus the server time that BattleController saves the pet
 * with.
 */
using System;

/// <summary>
/// Elixir used in a battle.
/// </summary>
public class BattleItemUsedEventArgs : BattleOperationEventArgs
{
    public BattleItemUsedEventArgs(bool isClientTurn, string petId, ElixirItem item) : base(isClientTurn)
    {
        PetId = petId;
        Item = item;
    }

    public string PetId { get; private set; }

    public ElixirItem Item { get; private set; }

    public DateTime ServerTimestamp { get; set; }
}
