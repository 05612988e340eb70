/*
 * Maps strings to single characters through a two-level table, bucketed by first character and
 * then matched on the whole string. The table is filled on the first Lookup, and a miss returns
 * '\0'.
 */
using System.Collections.Generic;

internal sealed partial class CharTranslationCache
{
    private static Dictionary<char, Dictionary<string, char>> charTable;
    private static object syncRoot;

    private static void AddEntry(string str, int ch)
    {
        char ch0 = str[0];

        Dictionary<string, char> mapByString;
        if (!charTable.TryGetValue(ch0, out mapByString))
        {
            mapByString = new Dictionary<string, char>();
            charTable[ch0] = mapByString;
        }

        // A repeated string keeps only the character added last.
        mapByString[str] = (char)ch;
    }

    public static char Lookup(string str)
    {
        if (string.IsNullOrEmpty(str))
            return '\0';

        if (charTable == null)
        {
            lock (syncRoot)
            {
                // This second check, under the lock, skips InitChars if another caller set the
                // table while this one waited.
                if (charTable == null)
                    InitChars();
            }
        }

        Dictionary<string, char> mapByString;
        if (charTable.TryGetValue(str[0], out mapByString))
        {
            char ch;
            if (mapByString.TryGetValue(str, out ch))
                return ch;
        }

        return '\0';
    }
}
