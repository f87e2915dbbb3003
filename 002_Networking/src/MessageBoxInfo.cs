/// <summary>
/// Data for a plain info dialog, with a flag and text for optional sharing.
/// </summary>
public class MessageBoxInfo : MessageBoxViewData
{
    public MessageBoxInfo(string text, bool share, string shareText)
        : base(text)
    {
        Share = share;
        ShareText = shareText;
    }

    public bool Share { get; private set; }
    public string ShareText { get; private set; }
}
