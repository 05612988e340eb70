/*
 * Supplies NameCodeMap with a fixed table of four decoded keyword strings mapped to codes 1, 2, 3
 * and 0. The table is built once in the static constructor and returned by the override.
 */
using System.Collections.Generic;

internal sealed class KeywordValueMap : NameCodeMap
{
    private static readonly Dictionary<string, ushort> codes;

    static KeywordValueMap()
    {
        // Add throws on a repeated key, so type initialization fails if two decoded strings are
        // equal.
        codes = new Dictionary<string, ushort>();
        codes.Add(StringDecoder2.GetString(1580483718), 1);
        codes.Add(StringDecoder2.GetString(1580719670), 2);
        codes.Add(StringDecoder2.GetString(1580699529), 3);
        codes.Add(StringDecoder2.GetString(1580350103), 0);
    }

    protected override Dictionary<string, ushort> __nfadff5bf2873f82e5cdd3424()
    {
        return codes;
    }
}
