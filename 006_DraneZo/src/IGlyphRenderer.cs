using DraneZo;

/// <summary>
/// Renders a glyph either with a float argument or with a GlyphKey.
/// </summary>
internal interface IGlyphRenderer
{
    void Render(abac p0, float p1);

    void Render(abac p0, GlyphKey p1);
}
