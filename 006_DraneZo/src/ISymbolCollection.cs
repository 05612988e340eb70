/// <summary>
/// Gives an encoding, character codes overall or for a text, and a glyph metric per code.
/// </summary>
internal interface ISymbolCollection {
  nan GetEncoding();
  CharacterCode[] GetCodes();
  CharacterCode[] GetCodes(string text);
  GlyphMetric GetMetric(CharacterCode code);
}
