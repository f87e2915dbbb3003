using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using UnityEngine;

//Class for save and load and saving our gaming progress offline
public static class OfflineCache
{
    private static CacheData cacheData;
    /// <summary>
    /// First read loads from PlayerPrefs, so CacheData is never null after the getter.
    /// </summary>
    public static CacheData CacheData 
    {
        get { if (cacheData == null) LoadFromCache(); return cacheData; }
        private set { cacheData = value; }
    }

    //Add new score item to offline player's cache
    public static void AddMyScoreItem(MyScoreItem item)
    {
        // Each addition writes the whole cache to PlayerPrefs at once.
        CacheData.MyDayScores.Add(item);
        SaveToCache();
    }

    //Update scores of other players
    public static void SetOthersScores(List<FriendScoreItem> otherDayScore, List<FriendScoreItem> otherMonthScore)
    {
        CacheData.OtherDayScore = otherDayScore;
        CacheData.OtherMonthScore = otherMonthScore;
        SaveToCache();
    }

    //Save all cache saved in the memory to offline device cache
    public static void SaveToCache()
    {
        // The whole cache is stored as one JSON string under the key "CacheData".
        PlayerPrefs.SetString("CacheData", JsonWriter.Serialize(CacheData));
        PlayerPrefs.Save();
    }

    //Load all cache in the memory from offline device cache
    public static void LoadFromCache()
    {
        // With no saved key, a fresh empty cache is used.
        if (PlayerPrefs.HasKey("CacheData"))
            cacheData = JsonReader.Deserialize<CacheData>(PlayerPrefs.GetString("CacheData"));
        else
            cacheData = new CacheData();
    }    
}
