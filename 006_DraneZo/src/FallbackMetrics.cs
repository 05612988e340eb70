/// <summary>
/// Supplies fallback glyph metrics for a font profile: the radius is the wrapped target's glyph
/// width at index 0 when present, else 250, and glyph lookups go through GlyphHelper.
/// </summary>
internal sealed class FallbackMetrics : MorphologyProcessor
{
    protected override double ComputeRadius()
    {
        if ((Profile as PdfFontWrapper).GetWrappedTarget().GetChildren().HasGlyphWidths(0))
        {
            return (Profile as PdfFontWrapper).GetWrappedTarget().GetChildren().GetGlyphWidths(0);
        }
        else
        {
            return 250d;
        }
    }

    protected override GlyphInfo FindGlyph(char ch)
    {
        PdfFontWrapper font = Profile as PdfFontWrapper;
        IDocumentNode3 node = Context.Owner.GetDocument();
        return GlyphHelper.FindGlyph(font, node, ch);
    }
}
