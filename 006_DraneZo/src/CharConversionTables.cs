/*
 * Holds shared lookup tables: one maps strings to single characters, three map characters to
 * characters. All are public static fields, so any code can replace or change them.
 */
using System.Collections.Generic;

internal static partial class CharConversionTables
{
    public static Dictionary<string, char> StringCharLookup;

    public static Dictionary<char, char> CharMapPrimary;

    public static Dictionary<char, char> CharMapSecondary;

    public static Dictionary<char, char> CharMapTertiary;
}
