/// <summary>
/// Value type pairing a graphics-state snapshot with a float Width and an int Offset.
/// </summary>
internal struct GlyphPosition2 {
    internal GraphicsStateSnapshot Glyph;
    internal float Width;
    internal int Offset;
}
