/// <summary>
/// Converts date text to milliseconds since EpochDates.Epoch, using a held TimeZoneInfo for
/// offsets. Text that starts with a sign and has '-' at index 7 goes to TryParseExtendedYear, which
/// reads those first seven characters as the year. Otherwise anything from '(' onward is dropped
/// and the rest is trimmed. It is then tried against the exact formats as UTC, the fallback
/// formats, the given culture, the invariant culture and finally DateOffsetParser. Unspecified-kind
/// results count as local time in the held zone, so that zone's offset is subtracted. GetOffset
/// uses BaseUtcOffset outside the range DateTimeOffset.FromUnixTimeMilliseconds accepts. Failure
/// returns false with long.MinValue.
/// </summary>
internal sealed class TimeZoneDateParser : ITimeZoneSource {
    private static readonly string[] exactFormats;
    private static readonly string[] fallbackFormats;
    private readonly System.Globalization.CultureInfo culture;
    private System.TimeZoneInfo timeZone;
    public TimeZoneDateParser(System.TimeZoneInfo zone, System.Globalization.CultureInfo cultureInfo) {
        culture = cultureInfo;
        SetTimeZone(zone);
    }
    static TimeZoneDateParser() {
        string[] exact = new string[]{StringDecoder2.GetString(1580367066), StringDecoder2.GetString(1580367077), StringDecoder2.GetString(1581206582)};
        string[] fallback = new string[]{StringDecoder2.GetString(1580367740), StringDecoder2.GetString(1580465835), StringDecoder2.GetString(1579515302), StringDecoder2.GetString(1579514959), StringDecoder2.GetString(1579514981), StringDecoder2.GetString(1579514995), StringDecoder2.GetString(1579514905), StringDecoder2.GetString(1579514915), StringDecoder2.GetString(1579515077), StringDecoder2.GetString(1579515091), StringDecoder2.GetString(1579515129), StringDecoder2.GetString(1579515013), StringDecoder2.GetString(1579515025), StringDecoder2.GetString(1579515067), StringDecoder2.GetString(1579515741), StringDecoder2.GetString(1579515755), StringDecoder2.GetString(1579515761), StringDecoder2.GetString(1579515677), StringDecoder2.GetString(1579515689), StringDecoder2.GetString(1579515705), StringDecoder2.GetString(1579515849), StringDecoder2.GetString(1579515871), StringDecoder2.GetString(1579515885), StringDecoder2.GetString(1579515873), StringDecoder2.GetString(1579515788), StringDecoder2.GetString(1579515807), StringDecoder2.GetString(1579515821)};
        exactFormats = exact;
        fallbackFormats = fallback;
    }
    public System.DateTimeOffset GetUtcNow() {
        return System.DateTimeOffset.UtcNow;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public System.TimeZoneInfo TimeZone() {
        return timeZone;
    }
    private void SetTimeZone(System.TimeZoneInfo zone) {
        timeZone = zone;
    }
    public bool TryParse(string text, out long result) {
        result = long.MinValue;
        if (string.IsNullOrEmpty(text)) {
            return false;
        }
        if (text[0] == '+' || text[0] == '-') {
            if (text.IndexOf('-', 1) == 7) {
                return TryParseExtendedYear(text, out result);
            }
        }
        int parenIndex = text.IndexOf('(');
        if (parenIndex != -1) {
            text = text.Substring(0, parenIndex);
        }
        text = text.Trim();
        System.TimeSpan span;
        Timestamp2 stamp;
        System.DateTimeOffset universal;
        double offsetMilliseconds;
        System.DateTime parsed;
        if (!System.DateTime.TryParseExact(text, exactFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out parsed)) {
            if (!System.DateTime.TryParseExact(text, fallbackFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal, out parsed) && !System.DateTime.TryParse(text, culture, System.Globalization.DateTimeStyles.AdjustToUniversal, out parsed) && !System.DateTime.TryParse(text, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal, out parsed)) {
                System.DateTimeOffset parsedOffset;
                if (DateOffsetParser.TryParse(text, out parsedOffset)) {
                    universal = parsedOffset.ToUniversalTime();
                    span = universal - (System.DateTimeOffset)EpochDates.Epoch;
                    result = (long)System.Math.Floor(span.TotalMilliseconds);
                    return true;
                }
                return false;
            }
        }
        bool unspecified = parsed.Kind == System.DateTimeKind.Unspecified;
        span = (parsed.Kind == System.DateTimeKind.Local ? parsed.ToUniversalTime() : System.DateTime.SpecifyKind(parsed, System.DateTimeKind.Utc)) - EpochDates.Epoch;
        stamp = (Timestamp2)(long)span.TotalMilliseconds;
        if (unspecified) {
            span = GetOffset(stamp.GetTicks());
            offsetMilliseconds = span.TotalMilliseconds;
            stamp -= (Timestamp2)offsetMilliseconds;
        }
        result = stamp.GetTicks();
        return true;
    }
    private bool TryParseExtendedYear(string text, out long result) {
        result = long.MinValue;
        int year;
        if (!int.TryParse(text.Substring(0, 7), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out year)) {
            return false;
        }
        if (year == 0 && text[0] == '-') {
            return false;
        }
        System.DateTime parsed;
        if (!System.DateTime.TryParse(string.Concat(StringDecoder2.GetString(1579515814), text.Substring(7)), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal, out parsed)) {
            return false;
        }
        System.DateTime universal = parsed.Kind == System.DateTimeKind.Local ? parsed.ToUniversalTime() : System.DateTime.SpecifyKind(parsed, System.DateTimeKind.Utc);
        Timestamp2 stamp = DateMath.MakeDate(DateMath.MakeDay(year, universal.Month - 1, universal.Day), DateMath.MakeTime(universal.Hour, universal.Minute, universal.Second, universal.Millisecond));
        if (parsed.Kind == System.DateTimeKind.Unspecified) {
            stamp -= (Timestamp2)GetOffset(stamp.GetTicks()).TotalMilliseconds;
        }
        result = stamp.GetTicks();
        return true;
    }
    public System.TimeSpan GetOffset(long milliseconds) {
        if (milliseconds < -62135596800000L || milliseconds > 253402300799999L) {
            return TimeZone().BaseUtcOffset;
        }
        return TimeZone().GetUtcOffset(System.DateTimeOffset.FromUnixTimeMilliseconds(milliseconds));
    }
}
