/// <summary>
/// Supplies one first-table entry, "id", taken from idValue, and an empty second table.
/// </summary>
internal sealed class PropertyProvider2 : IGlyphTables {
    private IntegerValue7 idValue;
    public PropertyEntry2[] GetTablesA() {
        return new PropertyEntry2[1]
        {
            new PropertyEntry2("id", (INameProvider)idValue)
        };
    }
    public ConfigNode2[] GetTablesB() {
        return new ConfigNode2[0];
    }
}
