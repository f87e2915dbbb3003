/*
 * Wraps Unity's Debug logging so each message carries a time and category and can be filtered by
 * category.
 */
using System;
using UnityEngine;

//Utility class for wrapping Debug.Log for a better filtered debug
public class iPetLogger
{
    [Flags]
    public enum LogTypes
    {
        PhotonServer = 1,
        Strategy = 2,
        UI = 4,
        Configs = 8,
        Domain = 16,
        Social = 32
    }
	
	//Current Debug Filtering configuration
	private const LogTypes LOG_CONFIG = LogTypes.PhotonServer | LogTypes.Strategy | LogTypes.UI | LogTypes.Configs | LogTypes.Domain | LogTypes.Social;
	
	public static void Log(LogTypes logType, string message, params object[] parameters)
	{
		// A message passes only when all flags in logType are in LOG_CONFIG, so Domain | UI needs
		// both; with all six flags configured, every category passes.
		if ((LOG_CONFIG & logType) == logType)
			Debug.Log(string.Format("{0}.  {1}: {2}.", DateTime.Now.ToLongTimeString(), logType, string.Format(message, parameters)));
	}
	public static void LogWarning(LogTypes logType, string message, params object[] parameters)
	{
		if ((LOG_CONFIG & logType) == logType)
			Debug.LogWarning(string.Format("{0}.  {1}: {2}.", DateTime.Now.ToLongTimeString(), logType, string.Format(message, parameters)));
	}
}
