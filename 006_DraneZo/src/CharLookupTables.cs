internal static partial class CharLookupTables
{
    /// <summary>
    /// Maps string keys to single chars; like the three maps below, it stays null until assigned.
    /// </summary>
    public static System.Collections.Generic.Dictionary<string, char> StringCharLookup;
    /// <summary>
    /// Each of these three maps takes one char to another.
    /// </summary>
    public static System.Collections.Generic.Dictionary<char, char> PrimaryCharMap;
    public static System.Collections.Generic.Dictionary<char, char> SecondaryCharMap;
    public static System.Collections.Generic.Dictionary<char, char> TertiaryCharMap;
}
