using System;

internal interface ITimeProvider
{
    DateTimeOffset Now();

    TimeZoneInfo LocalZone();

    /// <summary>
    /// When TryParseTicks returns false, ticks should not be used.
    /// </summary>
    bool TryParseTicks(string text, out long ticks);

    TimeSpan FromTicks(long ticks);
}
