/// <summary>
/// Moves to a double x and y, draws a GlyphInfo, and exposes lzn state.
/// </summary>
internal interface IPathSurface
{
    void MoveSurface(double x, double y);

    void DrawSurface(GlyphInfo glyph);

    lzn GetSurfaceState();
}
