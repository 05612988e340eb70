/// <summary>
/// Fills fng with one glyph source per entry of fne, choosing the type by each entry's record size.
/// Size 2 must be a LookupGroup and is wrapped in a CffGlyphSource; size 3 must be an EntryRegistry
/// and becomes a TrueTypeGlyphSource. Each source is given fne, fnf and the resolver passed to the
/// constructor. A type mismatch throws FontException2 with fne's flags, and any other size throws
/// FontParseException with the flags and that size.
/// </summary>
internal sealed class GlyphSourceBuilder : EntryBuilderBase
{
    private GlyphResolver glyphResolver;

    internal GlyphSourceBuilder(TableBase table, CMapTable feature, GlyphResolver resolver, int index)
        : base(table, feature, index)
    {
        this.glyphResolver = resolver;
    }

    #region Public Methods

    protected override void CreateGlyphSources()
    {
        fng = new SubstitutionBase[fne.GetEntries().Count];
        for (int i = 0; i < fne.GetEntries().Count; i++)
        {
            int recordSize = fne.GetEntries()[i].GetRecordSize();
            if (recordSize == 2)
            {
                LookupGroup group = fne.GetEntries()[i] as LookupGroup;
                if (group == null)
                {
                    throw new FontException2(string.Format(StringDecoder.GetString(1905189153), fne.GetFlags()));
                }

                fng[i] = new CffGlyphSource(group, fne, fnf, this.glyphResolver);
            }
            else if (recordSize == 3)
            {
                EntryRegistry registry = fne.GetEntries()[i] as EntryRegistry;
                if (registry == null)
                {
                    throw new FontException2(string.Format(StringDecoder.GetString(1905189153), fne.GetFlags()));
                }

                fng[i] = new TrueTypeGlyphSource(registry, fne, fnf, this.glyphResolver);
            }
            else
            {
                throw new FontParseException(string.Format(StringDecoder.GetString(1905189197), fne.GetFlags(), fne.GetEntries()[i].GetRecordSize()));
            }
        }
    }

    #endregion
}
