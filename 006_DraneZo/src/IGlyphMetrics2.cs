/// <summary>
/// Computes a glyph's bounding edges from its position, size, shift, mode and extra values. One
/// overload returns float edges and the other returns int edges, and a separate query returns
/// flags.
/// </summary>
internal interface IGlyphMetrics2
{
    int GetFlags();

    void ComputeBounds(int glyph, int x, int y, int width, int height, int shift, int mode, int[] values, out float left, out float top, out float right, out float bottom);

    void ComputeBounds(int glyph, int x, int y, int width, int height, int shift, int mode, int[] values, out int left, out int top, out int right, out int bottom);
}
