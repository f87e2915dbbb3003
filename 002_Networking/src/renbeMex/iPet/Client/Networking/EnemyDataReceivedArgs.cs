using System;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Enemy asking for a battle.
    /// </summary>
    public class EnemyDataReceivedArgs : EventArgs
    {
        public EnemyDataReceivedArgs(EnemyPet enemyPet)
        {
        }
    }
}
