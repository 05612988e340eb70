/// <summary>
/// Holds glyph count and advance widths
/// </summary>
internal sealed class WidthTable
{
    /// <summary>
    /// glyphCount is stored separately and is not checked against the length of advances.
    /// </summary>
    private int glyphCount;
    private float[] advances;

    public WidthTable(int glyphCount, float[] advances)
    {
        this.glyphCount = glyphCount;
        this.advances = advances;
    }

    public int GetGlyphCount()
    {
        return glyphCount;
    }

    public float[] GetAdvances()
    {
        return advances;
    }
}
