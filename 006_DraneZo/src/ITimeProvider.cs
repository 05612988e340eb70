/// <summary>
/// Supplies the current time and zone, parses strings to longs, and converts longs to TimeSpan
/// values.
/// </summary>
internal interface ITimeProvider {
System.DateTimeOffset GetNow();
System.TimeZoneInfo GetZone();
bool TryParse(string p0, out long n);
System.TimeSpan ToSpan(long n);
}
