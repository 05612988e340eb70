/// <summary>
/// Three try-style parsers take possibly null bytes and output possibly null IRenderSettings; one
/// overload also takes an optional format string, and TryParseAlt is a separate entry point.
/// </summary>
internal interface IBlobParser
{
    bool TryParse(
        byte[]? data,
        out IRenderSettings? settings);

    bool TryParse(
        byte[]? data,
        string? format,
        out IRenderSettings? settings);

    bool TryParseAlt(
        byte[]? data,
        out IRenderSettings? settings);
}
