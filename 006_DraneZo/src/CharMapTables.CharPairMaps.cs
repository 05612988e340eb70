/*
 * Holds four shared static dictionaries mapping string or char keys to char values, null until
 * assigned.
 */
using System.Collections.Generic;

internal static partial class CharMapTables
{
    public static Dictionary<string, char> StringToCharMap;
    public static Dictionary<char, char> CharToCharMap;
    public static Dictionary<char, char> CharPairMap;
    public static Dictionary<char, char> CharAltMap;
}
