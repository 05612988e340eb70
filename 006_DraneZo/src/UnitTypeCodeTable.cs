/*
 * Gives NameCodeMap a static dictionary, filled once in the static constructor, that maps two
 * decoded names to codes 2 and 1.
 */
using System.Collections.Generic;

internal sealed class UnitTypeCodeTable : NameCodeMap {
    static readonly Dictionary<string, ushort> codes = new Dictionary<string, ushort>();

    static UnitTypeCodeTable() {
        codes.Add(StringDecoder2.GetString(1580336156), (ushort)(2));
        codes.Add(StringDecoder2.GetString(1580336174), (ushort)(1));
    }

    protected override Dictionary<string, ushort> __nfadff5bf2873f82e5cdd3424() { return UnitTypeCodeTable.codes; }
}
