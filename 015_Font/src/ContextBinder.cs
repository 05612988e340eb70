/// <summary>
/// Builds one CmapGlyphResolver child per document entry, and every entry must be a CmapTable. The
/// first entry of another type throws FontException2 with the document flags in the message,
/// leaving the later slots of children null.
/// </summary>
internal sealed class ContextBinder : GlyphLookupSubtable
{
    protected override void EnsureChildren()
    {
        CmapTable cmapTable = null;
        children = new SubstitutionBase[fontDocument.GetEntries().Count];
        for (int i = 0; i < fontDocument.GetEntries().Count; i++)
        {
            cmapTable = (fontDocument.GetEntries()[i] as CmapTable);
            bool isWrongType = cmapTable == null;
            if (isWrongType)
            {
                throw new FontException2(string.Format(StringDecoder.GetString(1905189153), fontDocument.GetFlags()));
            }
            children[i] = new CmapGlyphResolver(cmapTable, fontDocument);
        }
    }
}
