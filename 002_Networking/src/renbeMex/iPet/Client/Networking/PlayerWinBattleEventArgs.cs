/*
 * Carries the reward for a won battle. The beaten pet's id and the server time are fixed at
 * construction, while experience, money and item are set afterwards. Experience is a short, so it
 * cannot hold a value above 32767.
 */
using System;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Battle won, with its reward.
    /// </summary>
    public class PlayerWinBattleEventArgs : EventArgs
    {
        public PlayerWinBattleEventArgs(string enemyPetId, DateTime serverTimestamp)
        {
            EnemyPetId = enemyPetId;
            ServerTimestamp = serverTimestamp;
        }

        /// <summary>
        /// The beaten pet.
        /// </summary>
        public string EnemyPetId { get; private set; }

        public DateTime ServerTimestamp { get; private set; }

        public short Experience { get; set; }

        public Money Money { get; set; }

        public Item Item { get; set; }
    }
}
