/*
 * Keeps per-day minigame points in the offline cache. Points are added to today's UTC entry, or to
 * a new entry when none exists. The cached entries can be taken out once, which empties the cache
 * and saves it.
 */
using System;
using System.Collections.Generic;
using renbeMex.iPet.ConfigSchema;
using UnityEngine;

public class LabMinigameScores
{
    public static void AddTodaysPoints(int points)
    {
		for (int i = 0; i < OfflineCache.CacheData.MyDayScores.Count; i++)
		{
			// Days are compared by UTC calendar date, so points added after UTC midnight start a
			// new entry.
			if (OfflineCache.CacheData.MyDayScores[i].Date.Date == DateTime.UtcNow.Date)
			{
				OfflineCache.CacheData.MyDayScores[i].Points += points;
                OfflineCache.SaveToCache();
                return;
			}
		}

        OfflineCache.CacheData.MyDayScores.Add(new MyScoreItem(points));
        OfflineCache.SaveToCache();
    }

    public static List<MyScoreItem> PopCachedScores()
    {
        MyScoreItem[] cachedScores = new MyScoreItem[OfflineCache.CacheData.MyDayScores.Count];
        OfflineCache.CacheData.MyDayScores.CopyTo(cachedScores);
        List<MyScoreItem> result = new List<MyScoreItem>(cachedScores);
        OfflineCache.CacheData.MyDayScores.Clear();
        OfflineCache.SaveToCache();

        return result;
    }
}
