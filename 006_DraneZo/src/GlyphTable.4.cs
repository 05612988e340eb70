/// <summary>
/// Mutable record of format, count, offset, size and an index array for a glyph table.
/// </summary>
internal sealed class GlyphTable
{
    public int Format;
    public int Count;
    public long Offset;
    public int Size;
    public int[] Indices;
}
