/// <summary>
/// Supplies header, footer, caption and tooltip strings, each decoded on every call by
/// StringDecoder from a fixed id.
/// </summary>
internal sealed class MessageText
{
    public static string GetHeaderText()
    {
        return StringDecoder.GetString(1905183621);
    }

    public static string GetFooterText()
    {
        return StringDecoder.GetString(1905183635);
    }

    public static string GetCaptionText()
    {
        return StringDecoder.GetString(1905183641);
    }

    public static string GetTooltipText()
    {
        return StringDecoder.GetString(1905183655);
    }
}
