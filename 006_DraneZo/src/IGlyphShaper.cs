/// <summary>
/// Shapes a glyph run with an integer argument and returns a matcher.
/// </summary>
internal interface IGlyphShaper
{
    IMatcher Shape(GlyphRun p0, int p1);
}
