/// <summary>
/// Glyph source with a replaceable index mapper, a load check, and glyph and path lookups.
/// </summary>
internal interface IGlyphSource
{
    IGlyphIndexer GetMapper();

    void SetMapper(IGlyphIndexer mapper);

    bool IsLoaded();

    jga GetGlyph(IDataSource2 source);

    mat GetGlyphPath(IDataSource2 source, lvq node);

    jga GetDefaultGlyph();
}
