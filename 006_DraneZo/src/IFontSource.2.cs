/// <summary>
/// Lookup by data source, ushort and string, plus getters for three table objects.
/// </summary>
internal interface IFontSource
{
    IDocumentSource Lookup(DataSource p0, ushort p1, string p2);

    IXmlSerializer GetCmap();

    IResourceStream2 GetGlyphTable();

    IOutputChannel GetNameTable();
}
