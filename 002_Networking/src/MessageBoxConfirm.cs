/*
 * Holds the data for a confirm dialog: its text, which buttons to show, and optionally a wait text
 * plus a close condition. When the condition is given, a No or Cancel press shows the wait text
 * and delays closing until the condition returns true.
 */
using System;

public class MessageBoxConfirm : MessageBoxViewData
{
    public MessageBoxConfirm(string text,  MessageBoxButtons type)
        : base(text)
    {
        Type = type;
    }

    public MessageBoxConfirm(string text, MessageBoxButtons type, string waitText, Func<bool> closeCondition)
        : base(text)
    {
        Type = type;
        WaitText = waitText;
        CloseCondition = closeCondition;
    }

    public MessageBoxButtons Type { get; private set; }
    public Func<bool> CloseCondition { get; private set; }
    public string WaitText { get; private set; }
}
