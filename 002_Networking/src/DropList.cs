/*
 * Picks a random item id by weighted choice over the drop config, which is loaded in the static
 * constructor.
 */
using System.Collections.Generic;
using UnityEngine;


public static class DropList
{
    static DropList()
    {
        Initialize();
    }

    public static DropConfig DropConfig { get; private set; }
    private static bool isInitialized;

    private static void Initialize()
    {
        DropConfig = ConfigReader.LoadDropConfig();
        isInitialized = true;
    }

    public static string GetRandomItemId()
    {
        if (!isInitialized)
        { // constructor not called
            Initialize();
        }

        // Walks the entries, adding up their frequencies, and returns the first key whose running
        // sum exceeds the roll. For example, with weights 0.2 and 0.5, a roll of 0.6 returns the
        // second key. It returns null when the roll is not below the total.
        float farmRandom = Random.value;
        float currentSummaryFrequency = 0.0f;
        
        foreach (KeyValuePair<string,float> item in DropConfig)
        {
            currentSummaryFrequency += item.Value;
            if (farmRandom < currentSummaryFrequency)
            {
                return item.Key;
            }
        }
        
        return null;
    }

}
