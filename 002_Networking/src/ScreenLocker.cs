using UnityEngine;

/// <summary>
/// Covers the screen with a text while the client waits; Unlock takes the cover away.
/// </summary>
public static class ScreenLocker
{
    /// <summary>
    /// The text on screen, or null when unlocked.
    /// </summary>
    public static string Text { get; private set; }

    public static void Lock(string text)
    {
        if (Text == text)
        {
            return;
        }
        Text = text;
        Debug.Log("[lock] " + text);
    }

    public static void Unlock()
    {
        if (Text != null)
        {
            Text = null;
            Debug.Log("[unlock]");
        }
    }
}
