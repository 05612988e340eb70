/// <summary>
/// Font metrics and text measurement contract: vertical metrics such as ascent, descent, line gap
/// and cap height, spacing values, and widths for a char, a whole string, a substring given by
/// start and length, or a pair of ushort codes.
/// </summary>
internal interface ITextMeasurer
{
  xpi GetFont();
  hdw GetEncoding();
  bool IsBold();
  bool IsItalic();
  ManifestRef GetTextStyle();
  float GetAscent();
  string GetFontName();
  float GetDescent();
  void SetSpacing(float spacing);
  float GetLineGap();
  float GetLineHeight();
  float GetKerning();
  float GetTracking();
  float GetBaseline();
  float GetCapHeight();
  float GetXHeight();
  float GetEmSize();
  float MeasureChar(char character);
  float MeasureWidth(string text);
  float MeasureWidth(string text, int start, int length);
  System.Drawing.SizeF MeasureSize(string text);
  float MeasureKerningPair(ushort first, ushort second);
  float MeasureGlyphAt(int index, char character);
  System.Collections.Generic.List<ILayoutNode2> MeasureRuns(System.Collections.Generic.List<ILayoutNode2> runs);
}
