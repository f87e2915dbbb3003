using System;
using System.Collections.Generic;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Page of enemies found in the arena lobby.
    /// </summary>
    public class EnemyReceivedEventArgs : EventArgs
    {
        public EnemyReceivedEventArgs(List<ArenaLobbyUserInfo> enemys)
        {
            Enemys = enemys;
        }

        public List<ArenaLobbyUserInfo> Enemys { get; private set; }
    }
}
