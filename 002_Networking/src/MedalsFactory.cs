/*
 * Serves medals from a config that is loaded lazily into a static dictionary keyed by id, either
 * one by id or the whole set.
 */
using System;
using System.Collections.Generic;
using renbeMex.iPet.Common.Configuration;
using UnityEngine;

public class MedalsFactory
{    
    static Dictionary<string, Medal> medalsConfig;

    public static Medal GetMedalItemByID(string id)
    {
        if (String.IsNullOrEmpty(id))
        {
            return null;
        }
        TryLoadConfig();
        if (medalsConfig != null && medalsConfig.ContainsKey(id))
        {
            // Returns Clone's result cast to Medal. GetAllMedals instead hands out the stored
            // instances themselves.
            return medalsConfig[id].Clone() as Medal;
        }
        return null;
    }

    public static List<Medal> GetAllMedals()
    {
        TryLoadConfig();
        List<Medal> medals = new List<Medal>();
        // A config that failed to load gives an empty list.
        if (medalsConfig != null)
        {
            foreach (var medal in medalsConfig.Values)
            {
                medals.Add(medal);
            }
        }
        return medals;
    }

    private static void TryLoadConfig()
    {
        if (medalsConfig == null)
        {
            // A null result is logged and left null, so the next call tries loading again.
            medalsConfig = ConfigReader.LoadMedals(); 
            if (medalsConfig == null)
            {
                Debug.LogError("items config not loaded");
            }
        }
    }

}
