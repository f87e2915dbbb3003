/*
 * Carries two leaderboards, one for the day and one overall. The constructor stores the list
 * references it is given, so later changes to those lists show through.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Day and overall battle ratings.
/// </summary>
public class TopFightersReceivedEventArgs : EventArgs
{
    public TopFightersReceivedEventArgs(List<FriendScoreItem> dayScores, List<FriendScoreItem> totalScores)
    {
        DayScores = dayScores;
        TotalScores = totalScores;
    }

    public List<FriendScoreItem> DayScores { get; private set; }

    public List<FriendScoreItem> TotalScores { get; private set; }
}
