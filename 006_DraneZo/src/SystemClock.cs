/*
 * Singleton clock that reports the time elapsed since the instance was created, from a Stopwatch
 * started at that moment, and the current local time.
 */
using System;
using System.Diagnostics;

internal sealed class SystemClock : ClockBase
{
    private readonly Stopwatch startup = Stopwatch.StartNew();

    private SystemClock()
    {
    }

    public static readonly SystemClock Instance = new SystemClock();

    public override TimeSpanValue GetElapsed()
    {
        return new TimeSpanValue(this.startup.Elapsed);
    }

    public override DateTime GetCurrentTime()
    {
        return DateTime.Now;
    }
}
