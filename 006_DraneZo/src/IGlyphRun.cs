/// <summary>
/// Glyph sequence built on IGraphicsState3 with indexed access and count, cursor moves, insertion,
/// compaction, and bulk loading from parallel char, code and width arrays plus a right-to-left
/// flag.
/// </summary>
internal interface IGlyphRun : IGraphicsState3 {
    IDocumentModel2 GetFirstGlyph();
    int GetGlyphCount();
    IDocumentModel2 GetGlyphAt(int index);
    void Reset2();
    void Advance();
    void Rewind();
    void Clear();
    void SetFillRule(int rule);
    void Commit();
    void Insert(int index, GlyphInfo glyph);
    void Compact();
    void SetGlyphs(char[] chars, int[] codes, int[] widths, bool rightToLeft);
}
