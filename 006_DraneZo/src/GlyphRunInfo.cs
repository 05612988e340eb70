/// <summary>
/// Mutable record that groups ascent, width, offset, and start and end positions with glyph codes
/// and indices.
/// </summary>
internal sealed class GlyphRunInfo
{
    public int Ascent;
    public long Offset;
    public int Width;
    public System.Collections.Generic.List<int> Indices;
    public int[] Codes;
    public long StartPosition;
    public long EndPosition;
}
