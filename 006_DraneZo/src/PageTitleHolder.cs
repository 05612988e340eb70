/// <summary>
/// Stores a title string and a MetadataProvider payload and exposes them as glyph tables.
/// GetTablesA wraps the current title in a one-element PropertyEntry2 array labelled with decoded
/// strings. GetTablesB wraps the payload, cast to IGlyphTables, in a one-element ConfigNode2 array.
/// Each call builds new arrays from the current field values, so later setter calls do not change
/// arrays already returned.
/// </summary>
internal sealed class PageTitleHolder : IGlyphTables {
    private string title;

    internal string GetTitle() {
        return this.title;
    }

    internal void SetTitle(string value) {
        this.title = value;
    }

    private MetadataProvider payload;

    internal MetadataProvider GetPayload() {
        return this.payload;
    }

    internal void SetPayload(MetadataProvider value) {
        this.payload = value;
    }

    public PropertyEntry2[] GetTablesA() {
        return new PropertyEntry2[] { new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580436818), this.GetTitle(), StringDecoder2.GetString(1580272275)) };
    }

    public ConfigNode2[] GetTablesB() {
        return new ConfigNode2[] { new ConfigNode2(StringDecoder2.GetString(1580596138), StringDecoder2.GetString(1580275031), (IGlyphTables)this.GetPayload(), StringDecoder2.GetString(1580272367)) };
    }
}
