/*
 * Carries the day and month leaderboards as two separate lists. The constructor keeps the
 * references it receives rather than copies, so later changes to those lists show through.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Day and month lab minigame ratings.
/// </summary>
public class TopPlayersReceivedEventArgs : EventArgs
{
    public TopPlayersReceivedEventArgs(List<FriendScoreItem> dayScores, List<FriendScoreItem> monthScores)
    {
        DayScores = dayScores;
        MonthScores = monthScores;
    }

    public List<FriendScoreItem> DayScores { get; private set; }

    public List<FriendScoreItem> MonthScores { get; private set; }
}
