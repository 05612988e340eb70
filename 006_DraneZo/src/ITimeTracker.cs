/*
 * Disposable tracker of a start time, an elapsed span and a timeout node, each of which can be
 * read and written.
 */
using System;

internal interface ITimeTracker : IDisposable
{
    DateTime GetStartTime();
    void SetStartTime(DateTime value);
    TimeSpan GetElapsed();
    void SetElapsed(TimeSpan value);
    IDocumentNode GetTimeout();
    void SetTimeout(IDocumentNode value);
}
