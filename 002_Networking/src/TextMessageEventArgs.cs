/*
 * Event data carrying one text message, which handlers can still reassign after construction.
 */
using System;

public class TextMessageEventArgs : EventArgs {
    public TextMessageEventArgs(string message) {
        Message = message;
    }

    public string Message {
        get;
        set;
    }
}
