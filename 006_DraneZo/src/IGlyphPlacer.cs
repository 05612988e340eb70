/// <summary>
/// Places a glyph at either a float offset or a given position.
/// </summary>
internal interface IGlyphPlacer
{
    void Place(syv glyph, float offset);

    void Place(syv glyph, kny position);
}
