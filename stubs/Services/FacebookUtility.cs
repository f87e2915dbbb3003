// Stand-in for the Facebook sign-in and sharing plug-in: sign-in always fails, so the client
// takes its own error path; sharing only prints.
using System;
using UnityEngine;

public static class FacebookUtility
{
    public static event EventHandler LoginFailed;

    /// <summary>
    /// Never raised here: no sign-in succeeds.
    /// </summary>
    public static event EventHandler<FBTokenEventArgs> TokenReceived;

    public static void Login()
    {
        if (LoginFailed != null)
        {
            LoginFailed(null, EventArgs.Empty);
        }
    }

    public static string GetFacebookToken()
    {
        return null;
    }

    public static void PostMessageWithLinkAndImage(string message, string imageUrl)
    {
        Debug.Log("[facebook] " + message);
    }
}
