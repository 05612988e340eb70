using System.Collections.Generic;
internal static partial class CharMaps
{
    /// <summary>
    /// Keys are whole strings, each mapped to a single character.
    /// </summary>
    public static Dictionary<string, char> NameMap;

    public static Dictionary<char, char> CharMap;

    /// <summary>
    /// This map and the next one use the same char-to-char form as CharMap.
    /// </summary>
    public static Dictionary<char, char> SecondCharMap;

    public static Dictionary<char, char> ThirdCharMap;
}
