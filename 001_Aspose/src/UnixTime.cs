/*
 * Converts between DateTime and milliseconds since the Unix epoch held in Epoch, and truncates
 * DateTime values to coarser units. Only times at or after Epoch are accepted, so valid counts run
 * from 0 to MaxMilliseconds.
 */
using global::System;

internal static class UnixTime
{
    public static readonly DateTime Epoch;
    public static readonly long MaxMilliseconds;
    public static readonly long MinMilliseconds;

    static UnixTime()
    {
        Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        DateTime max = System.DateTime.MaxValue;
        // Largest count that still converts back to a DateTime; ticks are 100 ns, so 10000 ticks
        // make one millisecond.
        MaxMilliseconds = (max.Ticks - Epoch.Ticks) / 10000L;
        MinMilliseconds = 0L;
    }

    public static long UnixMilliseconds(DateTime value)
    {
        // Local and unspecified values are converted to UTC before the comparison; anything
        // earlier than Epoch throws.
        DateTime utc = value.ToUniversalTime();
        if (utc.CompareTo(Epoch) < 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.xjd(-301654683), StringTable.xjd(-301654702));
        }

        // Integer division drops sub-millisecond ticks; for example, 25000 ticks after Epoch gives
        // 2.
        return (utc.Ticks - Epoch.Ticks) / 10000L;
    }

    public static DateTime UnixMilliseconds(long milliseconds)
    {
        if (milliseconds < MinMilliseconds || milliseconds > MaxMilliseconds)
        {
            throw new ArgumentOutOfRangeException(StringTable.xjd(-301657439));
        }

        // The result is always of UTC kind.
        return new DateTime(milliseconds * 10000L + Epoch.Ticks, DateTimeKind.Utc);
    }

    public static long UnixMilliseconds()
    {
        return UnixMilliseconds(DateTime.UtcNow);
    }

    public static DateTime TruncateToCentiseconds(DateTime value)
    {
        // 100000 ticks are 10 ms, so 123456789 ticks become 123400000; AddTicks keeps the value's
        // Kind.
        return value.AddTicks(-(value.Ticks % 100000L));
    }

    public static DateTime TruncateToDeciseconds(DateTime value)
    {
        // 1000000 ticks are 100 ms.
        return value.AddTicks(-(value.Ticks % 1000000L));
    }

    public static DateTime TruncateToMilliseconds(DateTime value)
    {
        return value.AddTicks(-(value.Ticks % 10000L));
    }

    public static DateTime TruncateToSeconds(DateTime value)
    {
        // 10000000 ticks are one second.
        return value.AddTicks(-(value.Ticks % 10000000L));
    }
}
