/// <summary>
/// Holds three shared message formatters that pair the error codes 1001 to 1003 with their message
/// texts.
/// </summary>
internal sealed class ErrorCodes {
    public static MessageFormatter InvalidFontFormat = new MessageFormatter(1001u, StringDecoder.GetString(1905216544));
    public static MessageFormatter UnsupportedFont = new MessageFormatter(1002u, StringDecoder.GetString(1905216638));
    public static MessageFormatter FontLoadFailed = new MessageFormatter(1003u, StringDecoder.GetString(1905216720));
}
