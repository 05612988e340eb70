/// <summary>
/// Initialize takes a canvas, resource session, glyph list, a flag and CSS values; the other
/// members report decorations, center content, reset layout and apply styles.
/// </summary>
internal interface IRenderBuilder {
    void Initialize(Canvas canvas, IResourceSession session, System.Collections.Generic.List<GlyphInfo2> glyphs, bool flag, System.Collections.Generic.List<CssPrimitiveValue> values);
    DecorationFlags GetDecorations();
    void CenterContent();
    void ResetLayout();
    void ApplyStyles();
}
