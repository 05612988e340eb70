/*
 * Keeps one process-wide offset, taken from the local time zone when the class is first used, and
 * adds it to UTC in GetUtcNow; SetUtcOffset replaces it for every caller.
 */
using System;

internal sealed class ClockOffset
{
    private static TimeSpan utcOffset;

    static ClockOffset()
    {
        SetUtcOffset(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now));
    }

    public static TimeSpan GetUtcOffset()
    {
        return utcOffset;
    }

    public static void SetUtcOffset(TimeSpan offset)
    {
        utcOffset = offset;
    }

    public static DateTime GetUtcNow()
    {
        return DateTime.UtcNow + GetUtcOffset();
    }
}
