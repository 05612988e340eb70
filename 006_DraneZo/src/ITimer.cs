/*
 * Disposable timer that holds a time, a duration and an IMutableText handler.
 */
using System;

internal interface ITimer : IDisposable
{
    DateTime GetTime();
    void SetTime(DateTime p0);
    TimeSpan GetDuration();
    void SetDuration(TimeSpan p0);
    IMutableText GetHandler();
    void SetHandler(IMutableText p0);
}
