/// <summary>
/// Returns two arrays of tables: one of PropertyEntry2 and one of ConfigNode2.
/// </summary>
internal interface IGlyphTables
{
    PropertyEntry2[] GetTablesA();

    ConfigNode2[] GetTablesB();
}
