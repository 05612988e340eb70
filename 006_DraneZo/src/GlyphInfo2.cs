/// <summary>
/// Holds one positioned glyph: its character code, glyph index, offsets, advance and source index
/// range, plus the text metrics and style used to size it. Width, height and kerning all come from
/// the metrics object, with Scale and Tracking applied as multipliers.
/// </summary>
internal sealed class GlyphInfo2 {
    public bool IsVisible;
    public TextBoundsNode Source;
    public int CharCode;
    public int GlyphIndex;
    public float OffsetX;
    public float OffsetY;
    public float Advance;
    public int StartIndex;
    public int EndIndex;
    private readonly ITextMetrics metrics;
    private NodeWithParent style;
    public float Scale;
    public float Tracking;

    internal bool IsZeroWidth() {
        return CharCode == 8203;
    }

    internal NodeWithParent Style() {
        return style;
    }

    internal void SetStyle(NodeWithParent value) {
        style = value;
    }

    internal ITextMetrics Metrics() {
        return metrics;
    }

    internal float GetWidth() {
        // Character code 8203 is given zero width without consulting the metrics.
        if (IsZeroWidth()) {
            return 0f;
        }

        return metrics.MeasureRange(StartIndex, CharCode) * Scale;
    }

    internal float GetScaledHeight() {
        return metrics.GetHeight() * Tracking;
    }

    internal float GetLineHeight() {
        return metrics.GetLeading();
    }

    public float GetKerning(ushort first, ushort second) {
        // Kerning is skipped entirely when the host's computed style reports None.
        if (Source.GetHost().GetComputedStyle().GetFontKerning() == ValueCatalog.Palette.None) {
            return 0f;
        }

        return metrics.MeasureKerning(first, second);
    }

    public override string ToString() {
        return string.Format(StringDecoder2.GetString(1580336795), new object[] {
            CharCode,
            OffsetX,
            OffsetY,
            GlyphIndex
        });
    }
}
