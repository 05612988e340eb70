/*
 * Holds four shared static lookup dictionaries that map strings or single characters to single
 * characters.
 */
using System.Collections.Generic;

internal static partial class CharMapTables
{
    public static Dictionary<string, char> StringToCharMap;

    public static Dictionary<char, char> ForwardCharMap;

    public static Dictionary<char, char> ReverseCharMap;

    public static Dictionary<char, char> AlternateCharMap;
}
