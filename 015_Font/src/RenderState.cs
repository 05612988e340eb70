/// <summary>
/// Pairs an advance width with a glyph contour path. The getter names differ from the fields:
/// GetIndex returns the advance width and GetTarget returns the path.
/// </summary>
internal sealed class RenderState
{
    /// <summary>
    /// Advance Width.
    /// </summary>
    private int advanceWidth;

    /// <summary>
    /// Glyph contour path.
    /// </summary>
    private FontHeader2 path;

    /// <summary>
    /// Initializes a new instance of the <see cref="RenderState"/> class.
    /// </summary>
    /// <param name="advanceWidth">
    /// Advance Width.
    /// </param>
    /// <param name="path">
    /// Glyph contour path.
    /// </param>
    internal RenderState(int advanceWidth, FontHeader2 path)
    {
        this.advanceWidth = advanceWidth;
        this.path = path;
    }

    /// <summary>
    /// Gets the advance width.
    /// </summary>
    public int GetIndex()
    {
        return this.advanceWidth;
    }

    /// <summary>
    /// Gets the contour path.
    /// </summary>
    public FontHeader2 GetTarget()
    {
        return this.path;
    }
}
