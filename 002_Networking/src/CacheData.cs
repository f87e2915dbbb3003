//Class for storing our gaming scores in the offline cache
public class CacheData
{
    /// <summary>
    /// Lists start empty so callers can Add without a null check; JSON loading may still replace
    /// them.
    /// </summary>
    public CacheData()
    {
        MyDayScores = new System.Collections.Generic.List<MyScoreItem>();
        OtherDayScore = new System.Collections.Generic.List<FriendScoreItem>();
        OtherMonthScore = new System.Collections.Generic.List<FriendScoreItem>();
    }

    //To store my scores
    public System.Collections.Generic.List<MyScoreItem> MyDayScores { get; set; }

    //To store other's scores
    public System.Collections.Generic.List<FriendScoreItem> OtherDayScore { get; set; }
    /// <summary>
    /// Month scores of other players, kept separately from the day scores.
    /// </summary>
    public System.Collections.Generic.List<FriendScoreItem> OtherMonthScore { get; set; }
}
