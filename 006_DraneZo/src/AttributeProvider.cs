/// <summary>
/// Supplies glyph tables from a settable value type: the A table is always empty, and the B table
/// holds one ConfigNode2 built from decoded strings and whatever valueType currently holds.
/// </summary>
internal sealed class AttributeProvider : IGlyphTables {

    private Variable valueType;

    internal Variable GetValueType() {
        return valueType;
    }

    internal void SetValueType(Variable a) {
        valueType = a;
    }

    public PropertyEntry2[] GetTablesA() {
        return new PropertyEntry2[0];
    }

    public ConfigNode2[] GetTablesB() {

        return new ConfigNode2[] {

            new ConfigNode2(StringDecoder2.GetString(1580565531), StringDecoder2.GetString(1580274992), valueType, StringDecoder2.GetString(1580272275))

        };
    }
}
