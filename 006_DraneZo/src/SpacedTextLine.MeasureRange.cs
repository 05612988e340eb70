internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Sums the glyph width of every segment from first to last. It also adds spacing plus offset
    /// for each segment except the last, or for the last too when inclusive. Three segments of
    /// width 5 with spacing 1 give 17, or 18 when inclusive.
    /// </summary>
    internal override double MeasureRange(int start, int end, bool inclusive) {
        int index;
        double glyphWidth, spacing;
        Layout.SegmentMetrics segment;
        int last, first;
        ComputeSegments(start, end, inclusive, out first, out last);
        glyphWidth = 0d;
        spacing = 0d;
        for (index = first; index <= last; index++) {
            segment = GetLayout(inclusive).GetSegment(index);
            glyphWidth += segment.GlyphWidth;
            if (!(index == last) | inclusive) spacing += segment.Spacing + segment.Offset;
        }
        return glyphWidth + spacing;
    }
    /// <summary>
    /// Same sum split into its parts. spacedCount counts the included segments whose spacing is
    /// above 0, while spacingWidth also holds their offsets.
    /// </summary>
    internal override double MeasureRangeDetailed(int start, int end, bool inclusive, out double glyphWidth, out double spacingWidth, out int spacedCount) {
        glyphWidth = 0d;
        spacingWidth = 0d;
        spacedCount = 0;
        int index;
        double glyphs, spacing;
        Layout.SegmentMetrics segment;
        int last, first;
        ComputeSegments(start, end, inclusive, out first, out last);
        glyphs = 0d;
        spacing = 0d;
        for (index = first; index <= last; index++) {
            segment = GetLayout(inclusive).GetSegment(index);
            glyphs += segment.GlyphWidth;
            if (!(index == last) | inclusive) {
                spacing += segment.Spacing + segment.Offset;
                if (segment.Spacing > 0d) spacedCount = spacedCount + 1;
            }
        }
        double total = glyphs + spacing;
        glyphWidth = glyphs;
        spacingWidth = spacing;
        return total;
    }
}
