/*
 * Supplies a fixed two-entry name-to-code map, with codes 1 and 2, shared by every instance
 * through one static dictionary.
 */
using System.Collections.Generic;

internal sealed class NameIndexTable : NameCodeMap
{
    private static readonly Dictionary<string, ushort> regularDict = new Dictionary<string, ushort>()
    {
        { StringDecoder2.GetString(1580336174), 1 },
        { StringDecoder2.GetString(1580337004), 2 },
    };

    protected override Dictionary<string, ushort> GetCodes()
    {
        return regularDict;
    }
}
