// Stand-in for the Twitter sharing plug-in: posting only prints.
using UnityEngine;

public static class TwitterUtility
{
    public static void PostMessage(string message)
    {
        Debug.Log("[twitter] " + message);
    }
}
