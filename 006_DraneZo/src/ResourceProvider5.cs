/// <summary>
/// Keeps one ElementList6 and exposes it directly. Table A is always empty, and table B is a new
/// one-entry array that wraps that list under a decoded name.
/// </summary>
internal sealed class ResourceProvider5 : IGlyphTables
{
    private ElementList6 elements = new ElementList6();

    internal ElementList6 GetDocumentState()
    {
        return elements;
    }

    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[0];
    }

    public ConfigNode2[] GetTablesB()
    {
        ConfigNode2[] result = new ConfigNode2[1];
        result[0] = new ConfigNode2(StringDecoder2.GetString(1580716514), (IGlyphTables)elements);
        return result;
    }
}
