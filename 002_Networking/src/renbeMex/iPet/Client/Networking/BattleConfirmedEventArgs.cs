/*
 * Carries the battle info sent by the server and whether it is the client's turn. Both are fixed
 * at construction and read-only afterwards.
 */
using System;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Battle started by the server.
    /// </summary>
    public class BattleConfirmedEventArgs : EventArgs
    {
        public BattleConfirmedEventArgs(BattleInfo battleInfo, bool isClientTurn)
        {
            BattleInfo = battleInfo;
            IsClientTurn = isClientTurn;
        }

        public BattleInfo BattleInfo { get; private set; }

        public bool IsClientTurn { get; private set; }
    }
}
