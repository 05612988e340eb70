/*
 * Declares four shared static lookup tables mapping string or character keys to single characters.
 */
using System.Collections.Generic;

internal static partial class CharTables
{
    public static Dictionary<string, char> StringCharMap;
    public static Dictionary<char, char> FirstCharMap;
    public static Dictionary<char, char> SecondCharMap;
    public static Dictionary<char, char> ThirdCharMap;
}
