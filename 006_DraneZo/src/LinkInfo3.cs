/// <summary>
/// A mutable holder for name, value and alt text plus an owner, exposed as two glyph tables. Table
/// A lists the three texts under decoded keys, and table B holds one node pointing at the owner.
/// Each call builds new arrays.
/// </summary>
internal sealed class LinkInfo3 : IGlyphTables
{
    internal string GetNameText()
    {
        return nameText;
    }
    internal void SetNameText(string a) { nameText = a; }
    internal string GetValueText()
    {
        return valueText;
    }
    internal void SetValueText(string a) { valueText = a; }
    internal string GetAltText()
    {
        return altText;
    }
    internal void SetAltText(string a) { altText = a; }
    internal ValueProvider4 GetOwner()
    {
        return owner;
    }
    internal void SetOwner(ValueProvider4 a) { owner = a; }
    public PropertyEntry2[] GetTablesA()
    {
        System.Collections.Generic.List<PropertyEntry2> entries = new System.Collections.Generic.List<PropertyEntry2>();
        // Entries always come in the order name, value, alt, with empty first and last fields;
        // null texts pass through unchanged.
        entries.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580718051), nameText, string.Empty));
        entries.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580698838), valueText, string.Empty));
        entries.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580722406), altText, string.Empty));
        return entries.ToArray();
    }
    public ConfigNode2[] GetTablesB()
    {
        ConfigNode2[] nodes = new ConfigNode2[1];
        // A null owner gives a null node target; a non-null owner that is not IGlyphTables makes
        // the cast throw.
        nodes[0] = new ConfigNode2(StringDecoder2.GetString(1580275653), (IGlyphTables)owner);
        return nodes;
    }
    private string nameText;
    private string valueText;
    private string altText;
    private ValueProvider4 owner;
}
