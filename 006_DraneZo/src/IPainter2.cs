/// <summary>
/// Paints a glyph for a document node, given either as a raw uint or as a GlyphInfo2, optionally
/// with a transform matrix and a style. PaintAsync takes the fullest parameter set but returns void
/// rather than a task.
/// </summary>
internal interface IPainter2 {
    void Paint(IDocumentNode2 node, uint glyph);
    void Paint(IDocumentNode2 node, uint glyph, TransformMatrix matrix);
    void Paint(IDocumentNode2 node, GlyphInfo2 glyph);
    void Paint(IDocumentNode2 node, GlyphInfo2 glyph, TransformMatrix matrix);
    void Paint(IDocumentNode2 node, GlyphInfo2 glyph, GlyphStyle style, TransformMatrix matrix);
    void PaintAsync(IDocumentNode2 node, GlyphInfo2 glyph, GlyphStyle style, TransformMatrix matrix);
}
