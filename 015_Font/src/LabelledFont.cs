/// <summary>
/// A font table holding a parsed list of font records, with a static name taken from StringDecoder.
/// </summary>
internal sealed class LabelledFont : FontTableBase
{
    private ParsedList<FontRecord> fonts;

    public static string GetName()
    {
        return StringDecoder.GetString(1905205294);
    }

    public ParsedList<FontRecord> GetFonts()
    {
        return fonts;
    }
}
