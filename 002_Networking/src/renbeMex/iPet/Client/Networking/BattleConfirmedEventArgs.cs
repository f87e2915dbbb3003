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
        }
    }
}
