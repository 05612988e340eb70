/// <summary>
/// Supplies one table, named by a string-table lookup and bound to the tertiaryChild field, and an
/// empty glyph array.
/// </summary>
internal sealed class SlotProvider : IBlockProvider
{
    private TertiaryChild tertiaryChild;

    public QualifiedName2[] GetTables()
    {
        QualifiedName2[] tables = new QualifiedName2[1];
        string name = StringTable5.Lookup(-844727135);
        tables[0] = new QualifiedName2(name, (INamed2)tertiaryChild);
        return tables;
    }

    public ChildNode[] GetGlyphs()
    {
        return new ChildNode[0];
    }
}
