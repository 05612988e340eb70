/*
 * Four shared static tables that map strings or characters to single characters.
 */
using System.Collections.Generic;

internal static partial class CharMappings
{
    /// <summary>
    /// All four stay null until assigned, since none has an initializer.
    /// </summary>
    public static Dictionary<string, char> StringToCharMap;
    public static Dictionary<char, char> FirstCharMap;
    public static Dictionary<char, char> SecondCharMap;
    public static Dictionary<char, char> ThirdCharMap;
}
