/*
 * Event data carrying one string, fixed at construction and returned unchanged by GetMessage; null
 * is stored as given.
 */
using System;
using System.Diagnostics;

internal sealed class MessageEventArgs : EventArgs
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string message;

    public MessageEventArgs(string message)
    {
        this.message = message;
    }

    public string GetMessage()
    {
        return message;
    }
}
