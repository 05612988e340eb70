/// <summary>
/// Holds per-glyph metrics read in sequence from a big-endian reader: metricCount full metric
/// records, then one bare left side bearing for each remaining glyph. GetMetrics resolves any glyph
/// index against these two arrays, and glyphs past the metric table share the advance width of the
/// last full record.
/// </summary>
internal sealed class CharacterMapFilter {
    internal GlyphMetrics4[] Metrics;
    internal short[] LeftSideBearings;
    private ushort lastAdvanceWidth;
    internal CharacterMapFilter(BigEndianReader2 reader, int metricCount, int glyphCount) {
        Metrics = new GlyphMetrics4[metricCount];
        for (int i = 0; i < Metrics.Length; i++) {
            Metrics[i] = new GlyphMetrics4(reader);
        }
        // Only glyphs beyond the full metric records carry a separate bearing; for example, 5
        // glyphs with 3 records read 2 bearings.
        int bearingCount = glyphCount - metricCount;
        LeftSideBearings = new short[bearingCount];
        for (int i = 0; i < LeftSideBearings.Length; i++) {
            LeftSideBearings[i] = reader.ReadInt16();
        }
        SetLastAdvanceWidth(metricCount > 0 ? Metrics[metricCount - 1].AdvanceWidth : (ushort)0);
    }
    internal ushort GetLastAdvanceWidth() {
        return lastAdvanceWidth;
    }
    private void SetLastAdvanceWidth(ushort width) {
        lastAdvanceWidth = width;
    }
    internal GlyphMetrics4 GetMetrics(int glyphIndex) {
        if (glyphIndex < Metrics.Length) {
            return Metrics[glyphIndex];
        }
        // With 3 records and 2 bearings, glyph 4 gets record 2's advance width and
        // LeftSideBearings[1]; an index past both arrays gets a bearing of 0.
        GlyphMetrics4 last = Metrics[Metrics.Length - 1];
        short bearing = 0;
        if (glyphIndex - Metrics.Length < LeftSideBearings.Length) {
            bearing = LeftSideBearings[glyphIndex - Metrics.Length];
        }
        return new GlyphMetrics4(last.AdvanceWidth, bearing);
    }
}
