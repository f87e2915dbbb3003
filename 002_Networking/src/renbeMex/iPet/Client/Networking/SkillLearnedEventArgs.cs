/*
 * Event data for a learned or levelled-up skill: the constructor stores the server timestamp,
 * skill id, skill level and money balance in properties that only this class can set.
 */
using System;

namespace renbeMex.iPet.Client.Networking
{
    /// <summary>
    /// Skill learned or levelled up, with the new balance.
    /// </summary>
    public class SkillLearnedEventArgs : EventArgs
    {
        public SkillLearnedEventArgs(DateTime serverTimestamp, string skillId, int skillLevel, Money balance)
        {
            ServerTimestamp = serverTimestamp;
            SkillId = skillId;
            SkillLevel = skillLevel;
            Balance = balance;
        }

        public string SkillId { get; private set; }

        public int SkillLevel { get; private set; }

        public Money Balance { get; private set; }

        public DateTime ServerTimestamp { get; private set; }
    }
}
