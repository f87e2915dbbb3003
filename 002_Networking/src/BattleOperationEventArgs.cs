using System;
using System.Collections.Generic;

/// <summary>
/// Health and mana of both fighters after a battle operation.
/// </summary>
public class BattleOperationEventArgs : EventArgs
{
    public BattleOperationEventArgs(bool isClientTurn)
    {
        IsClientTurn = isClientTurn;
        ClientMana = new Dictionary<BattleManaTypes, int>();
        EnemyMana = new Dictionary<BattleManaTypes, int>();
    }

    /// <summary>
    /// Whether it is the client's turn after the operation.
    /// </summary>
    public bool IsClientTurn { get; private set; }

    public int ClientHealth { get; set; }

    public int EnemyHealth { get; set; }

    public IDictionary<BattleManaTypes, int> ClientMana { get; private set; }

    public IDictionary<BattleManaTypes, int> EnemyMana { get; private set; }
}
