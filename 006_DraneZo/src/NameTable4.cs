/// <summary>
/// Maps a ModeFlags value to one of 18 fixed strings by using the enum's integer value as the array
/// index.
/// </summary>
internal sealed class NameTable4
{
    private static string[] svgAlignMap = new string[]
    {
        StringDecoder2.GetString(1581243140),
        StringDecoder2.GetString(1581243154),
        StringDecoder2.GetString(1581243194),
        StringDecoder2.GetString(1581243372),
        StringDecoder2.GetString(1581243383),
        StringDecoder2.GetString(1581243293),
        StringDecoder2.GetString(1581243321),
        StringDecoder2.GetString(1581242968),
        StringDecoder2.GetString(1581243007),
        StringDecoder2.GetString(1581242903),
        StringDecoder2.GetString(1581242937),
        StringDecoder2.GetString(1581243092),
        StringDecoder2.GetString(1581243107),
        StringDecoder2.GetString(1581243012),
        StringDecoder2.GetString(1581243043),
        StringDecoder2.GetString(1581196627),
        StringDecoder2.GetString(1581196547),
        StringDecoder2.GetString(1581196607)
    };

    public static string Lookup(ModeFlags flags)
    {
        // Any value outside 0 to 17 throws IndexOutOfRangeException. This includes a combination
        // of flags whose integer sum falls beyond that range.
        return svgAlignMap[(int)flags];
    }
}
