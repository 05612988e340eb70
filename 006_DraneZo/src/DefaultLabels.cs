/// <summary>
/// Returns two fixed labels, each fetched from StringDecoder2 by a numeric key.
/// </summary>
internal static class DefaultLabels
{
    public static string GetFirstLabel()
    {
        return StringDecoder2.GetString(1580578979);
    }

    public static string GetSecondLabel()
    {
        return StringDecoder2.GetString(1580579652);
    }
}
