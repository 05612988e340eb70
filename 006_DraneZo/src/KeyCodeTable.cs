/*
 * Gives CodeTableBase a map from seven strings, looked up in StringTable5, to the codes 0 through
 * 6. The static constructor builds it once, and CodeMap returns that same shared instance.
 */
using System.Collections.Generic;

internal sealed class KeyCodeTable : CodeTableBase
{
    private static readonly Dictionary<string, ushort> codes;

    static KeyCodeTable()
    {
        codes = new Dictionary<string, ushort>();
        // Add throws on a repeated key, so two lookups returning the same string would make the
        // type initializer fail.
        codes.Add(StringTable5.Lookup(-844914972), (ushort)0);
        codes.Add(StringTable5.Lookup(-844987326), (ushort)1);
        codes.Add(StringTable5.Lookup(-844740166), (ushort)2);
        codes.Add(StringTable5.Lookup(-844914715), (ushort)3);
        codes.Add(StringTable5.Lookup(-844914709), (ushort)4);
        codes.Add(StringTable5.Lookup(-844990745), (ushort)5);
        codes.Add(StringTable5.Lookup(-844914704), (ushort)6);
    }

    protected override Dictionary<string, ushort> CodeMap()
    {
        return codes;
    }
}
