// Stand-in for the analytics service: page views are not sent anywhere.

/// <summary>
/// Logs visited pages; here it does nothing.
/// </summary>
public class GoogleAnalyticsHelper
{
    private static readonly GoogleAnalyticsHelper instance = new GoogleAnalyticsHelper();

    public static GoogleAnalyticsHelper Instance
    {
        get { return instance; }
    }

    public void LogPage(string page)
    {
    }
}
