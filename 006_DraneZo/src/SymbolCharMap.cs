/*
 * Maps char 0xF0A7 to '.': ReplaceSymbols rewrites it in place in a StringBuilder, and two
 * one-entry dictionaries give the map in each direction.
 */
using System.Collections.Generic;
using System.Text;

sealed class SymbolCharMap
{
    static Dictionary<char, char> _rep1;
    static Dictionary<char, char> _rep2;

    internal static void ReplaceSymbols(StringBuilder sb)
    {
        for (int i = 0; i < sb.Length; i++)
        {
            if (sb[i] == 0xF0A7)
            {
                sb[i] = '.';
            }
        }
    }

    internal static Dictionary<char, char> GetToSymbolMap()
    {
        // Built on the first call and cached, so later callers share the same dictionary and see
        // any changes made to it.
        if (_rep1 == null)
        {
            _rep1 = new();
            _rep1.Add((char)0xF0A7, '.');
        }
        return _rep1;
    }

    internal static Dictionary<char, char> GetFromSymbolMap()
    {
        if (_rep2 == null)
        {
            _rep2 = new();
            _rep2.Add('.', (char)0xF0A7);
        }
        return _rep2;
    }
}
