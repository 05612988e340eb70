/// <summary>
/// Time zone contract that gives an offset and a zone, try-parses text into ticks, and converts
/// ticks to a TimeSpan.
/// </summary>
internal interface ITimeZoneConverter
{
    System.DateTimeOffset GetOffset();
    System.TimeZoneInfo GetZone();
    bool TryParseTicks(string? text, out long ticks);
    System.TimeSpan ToSpan(long ticks);
}
