/*
 * Declares four shared static lookup tables for character mapping, each null until something
 * assigns it.
 */
using System.Collections.Generic;

internal static partial class CharacterMaps
{
    /// <summary>
    /// Keys are strings, so a multi-character sequence can map to a single character.
    /// </summary>
    public static Dictionary<string, char> StringToCharMap;
    public static Dictionary<char, char> CharSubstitutionMap;
    public static Dictionary<char, char> CharInverseMap;
    public static Dictionary<char, char> CharAlternateMap;
}
