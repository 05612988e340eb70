/// <summary>
/// Wraps a decimal and exposes it as one property entry and as a name, both formatted with
/// Resources2.Culture; it supplies no config nodes.
/// </summary>
internal sealed class DecimalValueNode: IGlyphTables, INameProvider {
    private decimal value;

    public DecimalValueNode(decimal value) {
        this.value = value;
    }

    internal decimal GetValue() {
        decimal result = value;
        return result;
    }

    internal void SetValue(decimal value) {
        this.value = value;
    }

    public PropertyEntry2[] GetTablesA () {
        PropertyEntry2[] entries = new PropertyEntry2[1];
        // The value is formatted at call time, so a later SetValue shows up here.
        entries[0] = new PropertyEntry2(StringDecoder2.GetString(1580719538), value.ToString (Resources2.Culture));
        return entries;
    }

    public ConfigNode2[] GetTablesB () {
        return new ConfigNode2[0];
    }

    public string GetName () {
        string result = value.ToString (Resources2.Culture);
        return result;
    }
}
