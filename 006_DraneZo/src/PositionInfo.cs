/// <summary>
/// Value type pairing glyph metrics with a float offset and an integer index.
/// </summary>
internal struct PositionInfo {
    internal GlyphMetrics2 Metrics;
    internal float Offset;
    internal int Index;
}
