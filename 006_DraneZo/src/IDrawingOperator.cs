/// <summary>
/// Applies a drawing operation to an IDocumentNode3, where the operation is identified either by a
/// numeric code or by a GlyphInfo. Overloads add an optional AffineMatrix6 and a ShapeContainer.
/// ApplyDirect takes the same arguments as the fullest Apply overload.
/// </summary>
internal interface IDrawingOperator
{
    void Apply(IDocumentNode3 node, uint code);

    void Apply(IDocumentNode3 node, uint code, AffineMatrix6 matrix);

    void Apply(IDocumentNode3 node, GlyphInfo glyph);

    void Apply(IDocumentNode3 node, GlyphInfo glyph, AffineMatrix6 matrix);

    void Apply(IDocumentNode3 node, GlyphInfo glyph, ShapeContainer container, AffineMatrix6 matrix);

    void ApplyDirect(IDocumentNode3 node, GlyphInfo glyph, ShapeContainer container, AffineMatrix6 matrix);
}
