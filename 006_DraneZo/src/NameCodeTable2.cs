/// <summary>
/// Returns one static map, built once, that gives two decoded names the codes 1 and 2; Add throws
/// if both names decode to the same text.
/// </summary>
internal sealed class NameCodeTable2 : NamedCodeTable
{
    private static readonly System.Collections.Generic.Dictionary<string, ushort> _menuMap;

    static NameCodeTable2()
    {
        _menuMap = new System.Collections.Generic.Dictionary<string, ushort>();
        _menuMap.Add(StringDecoder2.GetString(1580337012), (ushort)1);
        _menuMap.Add(StringDecoder2.GetString(1580336906), (ushort)2);
    }

    protected override System.Collections.Generic.Dictionary<string, ushort> __nfadff5bf2873f82e5cdd3424() => _menuMap;
}
