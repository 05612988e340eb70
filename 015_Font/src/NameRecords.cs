/// <summary>
/// Shared message formatters, each pairing a numeric code from 1501 to 1504 with a template text
/// from StringDecoder.
/// </summary>
internal static class NameRecords
{
    public static MessageFormatter NameRecord1501 = new MessageFormatter(1501u, StringDecoder.GetString(1905214086));

    public static MessageFormatter NameRecord1502 = new MessageFormatter(1502u, StringDecoder.GetString(1905214175));

    public static MessageFormatter NameRecord1503 = new MessageFormatter(1503u, StringDecoder.GetString(1905214244));

    public static MessageFormatter NameRecord1504 = new MessageFormatter(1504u, StringDecoder.GetString(1905214338));
}
