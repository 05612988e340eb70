/*
 * Supplies current time and local zone, and parses offsets to long, then TimeSpan.
 */
using System;
interface ITimeProvider
{
    DateTimeOffset GetNow();
    TimeZoneInfo GetLocalZone();
    bool TryParseOffset(
        string p0,
        out long p1
    );
    TimeSpan ToOffset(long p0);
}
