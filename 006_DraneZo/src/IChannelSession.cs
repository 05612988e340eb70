/*
 * Declares a disposable session exposing its context, a settable cursor and completion.
 */
using System;

internal interface IChannelSession : IDisposable
{
    SessionContext GetContext();
    CursorPosition GetCursor();
    void SetCursor(CursorPosition position);
    bool IsFinished();
}
