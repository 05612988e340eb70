/// <summary>
/// Exposes one stored string, empty by default, as a single property entry under a fixed key;
/// GetTablesB always returns an empty array.
/// </summary>
internal sealed class TextMetadata : IGlyphTables {
    private string text = string.Empty;

    internal string GetText() {
        return text;
    }

    internal void SetText(string value) {
        text = value;
    }

    public PropertyEntry2[] GetTablesA() {
        return new PropertyEntry2[1] {
            new PropertyEntry2(StringDecoder2.GetString(1580663252), text)
        };
    }

    public ConfigNode2[] GetTablesB() {
        return new ConfigNode2[0];
    }
}
