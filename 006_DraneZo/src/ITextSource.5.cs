/// <summary>
/// String transformer over wtp text with clear, substring, range-setting and character reads.
/// Glyphs are looked up by text or by code, and each lookup has an overload taking a cache flag.
/// </summary>
internal interface ITextSource : IStringTransformer {
  wtp GetText();
  void Clear();
  string GetSubstring(string text, bool ignoreCase, bool trim);
  void SetRange(IStringBuffer buffer, bool append);
  char GetChar(int index, bool peek);
  void ReadChar(int index, bool peek, ref CharBuffer buffer);
  global::Glyph[] GetGlyphs(global::IStringBuffer text);
  global::Glyph[] GetGlyphs(global::IStringBuffer text, bool cache);
  global::Glyph GetGlyph(int code);
  global::Glyph GetGlyph(int code, bool cache);
}
