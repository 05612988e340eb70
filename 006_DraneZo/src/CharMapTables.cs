/*
 * Declares shared static lookup tables, one mapping strings to characters and three mapping
 * characters to characters.
 */
using System.Collections.Generic;

internal static partial class CharMapTables
{
    public static Dictionary<string, char> NameToChar;
    public static Dictionary<char, char> FirstCharMap;
    public static Dictionary<char, char> SecondCharMap;
    public static Dictionary<char, char> ThirdCharMap;
}
