/*
 * Holds four public static dictionaries, one mapping strings to characters and three mapping
 * characters to characters.
 */
using System.Collections.Generic;

internal static partial class CharSubstitution
{
    /// <summary>
    /// None has an initializer, so each stays null until assigned.
    /// </summary>
    public static System.Collections.Generic.Dictionary<string, char> NameToChar;
    public static System.Collections.Generic.Dictionary<char, char> FirstCharMap;
    public static System.Collections.Generic.Dictionary<char, char> SecondCharMap;
    public static System.Collections.Generic.Dictionary<char, char> ThirdCharMap;
}
