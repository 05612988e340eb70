/// <summary>
/// Value type that groups a glyph's origin text state, its float size and an integer index.
/// </summary>
internal struct GlyphPlacement
{
    internal TextState2 Origin;

    internal float Size;

    internal int Index;
}
