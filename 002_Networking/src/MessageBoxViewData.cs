/// <summary>
/// Abstract dialog data carrying the message text; IMessageBoxView is a separate abstract text
/// holder.
/// </summary>
public abstract class MessageBoxViewData {

    protected MessageBoxViewData(string text)
    {
        Text = text;
    }

    public string Text { get; private set; }
}

public abstract class IMessageBoxView
{
     protected IMessageBoxView () { }

    public string Text { get; protected set; }
}
