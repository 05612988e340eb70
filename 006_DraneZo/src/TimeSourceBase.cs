/*
 * An abstract clock giving an elapsed duration and a timestamp. Default returns the shared
 * ProcessClock instance.
 */
using System;

internal abstract class TimeSourceBase
{
    public abstract Duration GetElapsed();

    public abstract DateTime GetTimestamp();

    public static TimeSourceBase Default()
    {
        return ProcessClock.Instance;
    }
}
