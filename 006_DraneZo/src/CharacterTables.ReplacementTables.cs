/*
 * Declares four shared static lookup tables that map strings or characters to single characters.
 */
using System.Collections.Generic;

internal static partial class CharacterTables
{
    /// <summary>
    /// None of these fields has an initializer, so each stays null until something assigns it.
    /// </summary>
    public static Dictionary<string, char> StringToCharMap;

    public static Dictionary<char, char> CharSubstitutionTable;

    public static Dictionary<char, char> CharRemapTable;

    public static Dictionary<char, char> CharReplacementTable;
}
