/// <summary>
/// A glyph table that the base class locates by position and length. It exposes an int position,
/// and GetEntries returns its glyph-id mappings as a new array.
/// </summary>
internal sealed class ChunkTable : GlyphTableBase
{
    private int position;

    private System.Collections.Generic.List<GlyphIdMapping> entries = new System.Collections.Generic.List<GlyphIdMapping>();

    internal ChunkTable(long position, long length)
        : base(position, length)
    {
    }

    public int GetPosition()
    {
        return this.position;
    }

    public GlyphIdMapping[] GetEntries()
    {
        return entries.ToArray();
    }
}
