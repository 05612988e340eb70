internal static partial class CharTables
{
    /// <summary>
    /// Static reference fields start as null, so this map must be assigned before any lookup.
    /// </summary>
    public static System.Collections.Generic.Dictionary<string, char> NameToChar;
    /// <summary>
    /// The same holds for these three char-to-char maps.
    /// </summary>
    public static System.Collections.Generic.Dictionary<char, char> FirstCharMap;
    public static System.Collections.Generic.Dictionary<char, char> SecondCharMap;
    public static System.Collections.Generic.Dictionary<char, char> ThirdCharMap;
}
