/*
 * Declares four static, publicly writable dictionaries that map strings or characters to
 * characters.
 */
using System.Collections.Generic;
using System.Reflection.Emit;

internal static partial class CharacterMaps
{
    /// <summary>
    /// None of the four fields has an initializer, so each holds null until assigned.
    /// </summary>
    public static Dictionary<string, char> StringToCharMap;

    public static Dictionary<char, char> PrimaryCharMap;

    public static Dictionary<char, char> SecondaryCharMap;

    public static Dictionary<char, char> TertiaryCharMap;
}
