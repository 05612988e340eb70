/// <summary>
/// Resolves one text value into an array of glyph results.
/// </summary>
internal interface IGlyphResolver {
    duy[] ResolveGlyphs(jlw text);
}
