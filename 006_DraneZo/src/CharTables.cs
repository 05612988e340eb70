/*
 * Declares shared static lookup tables: one from strings to characters, three from characters to
 * characters.
 */
using System.Collections.Generic;

internal static partial class CharTables
{
    public static Dictionary<string, char> NameCharLookup;

    public static Dictionary<char, char> CharMapPrimary;

    public static Dictionary<char, char> CharMapSecondary;

    public static Dictionary<char, char> CharMapTertiary;
}
