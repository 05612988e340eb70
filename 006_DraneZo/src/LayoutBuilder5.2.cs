/// <summary>
/// Sets up a font's encoding table as soon as it is constructed: Initialize runs, then Complete.
/// Initialize reads the encoding name and the differences array from the dictionary. A named
/// encoding installs a clone of the matching lookup table and records its kind. Without a name, it
/// installs a clone of the WinAnsiEncoding table and clears hasEncoding. Differences then wrap the
/// current table in a DifferencesTable. CreateItem returns the table's glyph name for code v and
/// ignores isPrintable.
/// </summary>
internal sealed class LayoutBuilder5 : EncodingData
{
    public LayoutBuilder5(ITextRenderingState state) : base(state)
    {
        Initialize();
        Complete();
    }

    public override void Initialize()
    {
        base.Initialize();

        string encoding;
        IItemList3 differences;
        EncodingData.ReadEncoding(GetDictionary(), out encoding, out differences);
        if (encoding != default)
        {
            ElementKind7 kind = MathHelper.ParseEncoding(encoding);
            LookupTableBase table = LookupTables.Create(kind);
            SetTable(table.Clone());
            encodingKind = kind;
        }
        else
        {
            hasEncoding = false;
            SetTable(LookupTables.Create(ElementKind7.WinAnsiEncoding).Clone());
        }

        if (differences != default)
        {
            DifferencesTable encoder = new DifferencesTable(GetTable(), differences);
            SetTable(encoder);
            hasDifferences = true;
        }
    }

    public override Glyph CreateItem(int v, bool isPrintable)
    {
        var result = new GlyphName(GetTable().GetName(v));
        return result;
    }
}
