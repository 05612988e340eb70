/// <summary>
/// Creates one CMapGlyphReader child for each table of fontDocument. Every table must be a
/// GlyphTable: the first that is not aborts with FontException2 naming the document and leaves the
/// children array only partly filled.
/// </summary>
internal sealed class FontGlyphBuilder : GlyphLookupSubtable
{
    protected override void EnsureChildren()
    {
        children = new SubstitutionBase[fontDocument.GetTables().Count];
        for (int index = 0; index < fontDocument.GetTables().Count; index++)
        {
            GlyphTable table = fontDocument.GetTables()[index] as GlyphTable;
            if (table == null)
            {
                throw new FontException2(string.Format(StringDecoder.GetString(1905189153), fontDocument.GetName()));
            }
            children[index] = new CMapGlyphReader(table);
        }
    }
}
