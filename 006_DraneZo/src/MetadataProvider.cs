/// <summary>
/// Supplies glyph tables from a settable result type: the B table is always empty, and the A table
/// holds one PropertyEntry2 that uses that type's name, so SetResultType must run first.
/// </summary>
internal sealed class MetadataProvider : IGlyphTables {

    private FlaggedComponent resultType;

    internal FlaggedComponent GetResultType() {
        return resultType;
    }

    internal void SetResultType(FlaggedComponent a) {
        resultType = a;
    }

    public PropertyEntry2[] GetTablesA() {

        return new PropertyEntry2[] {

            new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580719538), GetResultType().GetName(), StringDecoder2.GetString(1580272367))

        };
    }

    public ConfigNode2[] GetTablesB() {
        return new ConfigNode2[0];
    }
}
