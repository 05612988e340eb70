/*
 * Disposable timer scope with a settable timestamp, timeout and ITextRun tag.
 */
using System;
internal interface IScopedTimer : IDisposable
{
    DateTime GetTimestamp();
    void SetTimestamp(DateTime timestamp);
    TimeSpan GetTimeout();
    void SetTimeout(TimeSpan timeout);
    ITextRun GetTag();
    void SetTag(ITextRun tag);
}
