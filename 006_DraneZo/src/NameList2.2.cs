/// <summary>
/// Returns a new three-element array of names, looked up from the string table on each call.
/// </summary>
internal sealed class NameList2
{
    public static string[] GetNames()
    {
        return new string[3]
        {
            StringTable5.Lookup(-844715623),
            StringTable5.Lookup(-844715627),
            StringTable5.Lookup(-844715431)
        };
    }
}
