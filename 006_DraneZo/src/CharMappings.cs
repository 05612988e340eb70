/*
 * Holds shared static lookup tables: one maps strings to single characters, and three map one
 * character to another.
 */
using System.Collections.Generic;

internal static partial class CharMappings
{
    public static System.Collections.Generic.Dictionary<string, char> StringToCharTable;
    /// <summary>
    /// The three char-to-char tables share one type and differ only by their ordinal names.
    /// </summary>
    public static System.Collections.Generic.Dictionary<char, char> CharMapPrimary;
    public static System.Collections.Generic.Dictionary<char, char> CharMapSecondary;
    public static System.Collections.Generic.Dictionary<char, char> CharMapTertiary;
}
