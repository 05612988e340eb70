/// <summary>
/// Holds a run of glyph indexes
/// </summary>
internal sealed class GlyphIndexRun : ItemBase
{
    internal int[] glyphIndexes;

    /// <summary>
    /// GlyphIndexRun constructor
    /// </summary>
    public GlyphIndexRun(OwnerContext owner, ContextInfo info, int[] glyphIndexes)
        : base(owner)
    {
        contextInfo = info;
        // The array is stored by reference, so later changes made by the caller show through.
        this.glyphIndexes = glyphIndexes;
    }

    /// <summary>
    /// Glyph indexes
    /// </summary>
    public int[] GetGlyphIndexes()
    {
        // Returns the stored array itself, not a copy.
        return glyphIndexes;
    }

    /// <summary>
    /// Sets glyph indexes
    /// </summary>
    public void SetGlyphIndexes(int[] value)
    {
        glyphIndexes = value;
    }
}
