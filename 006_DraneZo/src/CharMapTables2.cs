/*
 * Holds four shared static lookup tables from string codes or characters to characters; each
 * starts null until assigned.
 */
using System.Collections.Generic;

internal static partial class CharMapTables2
{
    public static Dictionary<string, char> CodeToCharMap;

    public static Dictionary<char, char> CharSubstitutionMap;

    public static Dictionary<char, char> CharReverseMap;

    public static Dictionary<char, char> AlternateCharMap;
}
