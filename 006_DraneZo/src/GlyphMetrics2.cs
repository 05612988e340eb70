/// <summary>
/// Holds position, size, an integer code, font size and matrix, mode, character spacing, text
/// matrix and rise as fields.
/// </summary>
internal struct GlyphMetrics2
{
internal float X;
internal float Y;
internal float Width;
internal float Height;
internal int Code;
internal float FontSize;
internal DraneZo.Matrix FontMatrix;
internal int Mode;
internal float CharSpacing;
internal DraneZo.Matrix TextMatrix;
internal float Rise;
}
