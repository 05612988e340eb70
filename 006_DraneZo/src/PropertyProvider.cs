/// <summary>
/// Describes an alignment kind and a TextMetadata source as glyph tables: GetTablesA yields one
/// property entry carrying the kind's name, and GetTablesB one config node carrying the source.
/// Both read the current fields, so the setters must run first for the tables to reflect them.
/// </summary>
internal sealed class PropertyProvider: IGlyphTables {
    private Alignment2 kind;
    private TextMetadata source;

    internal Alignment2 GetKind() {
        Alignment2 result = kind;
        return result;
    }

    internal void SetKind(Alignment2 value) {
        kind = value;
    }

    internal TextMetadata GetSource() {
        TextMetadata result = source;
        return result;
    }

    internal void SetSource(TextMetadata value) {
        source = value;
    }

    public PropertyEntry2[] GetTablesA () {

        System.Collections.Generic.List<PropertyEntry2> list = new System.Collections.Generic.List<PropertyEntry2> ();
        // The kind is translated by EnumNames.KindName; a value it does not list becomes an empty
        // string.
        list.Add (new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580274171), EnumNames.KindName (kind), StringDecoder2.GetString(1580275290)));
        PropertyEntry2[] entries = list.ToArray();
        return entries;
    }

    public ConfigNode2[] GetTablesB () {
        ConfigNode2[] nodes = new ConfigNode2[1];
        // The source object is passed as it is, including while it is still null.
        nodes[0] = new ConfigNode2(StringDecoder2.GetString(1580275374), StringDecoder2.GetString(1580274052), source, StringDecoder2.GetString(1580275290));
        return nodes;
    }

    private static class EnumNames {

        /// <summary>
        /// Each of the eight listed Alignment2 members maps to its own decoded string; any other
        /// value falls through to string.Empty.
        /// </summary>
        internal static string KindName(Alignment2 kind) {

            switch (kind) {
            case Alignment2.Left:
                return StringDecoder2.GetString(1580274068);
            case Alignment2.Center:
                return StringDecoder2.GetString(1580273953);
            case Alignment2.Right:
                return StringDecoder2.GetString(1580697464);
            case Alignment2.Justify:
                return StringDecoder2.GetString(1580725805);
            case Alignment2.Top:
                return StringDecoder2.GetString(1580274141);
            case Alignment2.Middle:
                return StringDecoder2.GetString(1580719449);
            case Alignment2.Bottom:
                return StringDecoder2.GetString(1580689217);
            case Alignment2.Baseline:
                return StringDecoder2.GetString(1580274081);
            }

            return string.Empty;
        }
    }
}
