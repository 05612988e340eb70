/*
 * Keeps one process-wide time offset, taken from the local zone's UTC offset at first use, and
 * reports now as UTC plus that offset. Later zone or daylight changes apply only through
 * SetOffset.
 */
using Aspose.Rendering.Pdf;
using System;

internal sealed class LocalTimeClock
{
    private static System.TimeSpan offset;

    static LocalTimeClock()
    {
        SetOffset(System.TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.Now));
    }

    public static System.TimeSpan GetOffset()
    {
        return offset;
    }

    public static void SetOffset(System.TimeSpan value)
    {
        offset = value;
    }

    public static System.DateTime GetNow()
    {
        return System.DateTime.UtcNow + GetOffset();
    }
}
