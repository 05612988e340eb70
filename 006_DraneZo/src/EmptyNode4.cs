/// <summary>
/// Supplies no data: both table methods return new empty arrays.
/// </summary>
sealed class EmptyNode4 : IGlyphTables
{
    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[0];
    }

    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}
