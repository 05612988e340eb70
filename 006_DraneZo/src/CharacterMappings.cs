/*
 * Holds four shared static lookup tables, each mapping a string or character to a character.
 */
using System.Collections.Generic;

internal static partial class CharacterMappings
{
    /// <summary>
    /// Stays null until assigned, so any lookup before then throws NullReferenceException.
    /// </summary>
    public static Dictionary<string, char> StringCharMap;

    public static Dictionary<char, char> DigitCharMap;

    public static Dictionary<char, char> ReverseCharMap;

    public static Dictionary<char, char> AlternateCharMap;
}
