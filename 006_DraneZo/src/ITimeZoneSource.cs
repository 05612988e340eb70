/// <summary>
/// Provides the current UTC time, a time zone, parsing of text into a long, and an offset for each
/// long value.
/// </summary>
internal interface ITimeZoneSource {
    System.DateTimeOffset GetUtcNow();
    System.TimeZoneInfo TimeZone();
    bool TryParse(string text, out long value);
    System.TimeSpan GetOffset(long value);
}
