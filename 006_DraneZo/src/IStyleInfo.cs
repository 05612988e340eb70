/// <summary>
/// Read-only font description: names and version, character map and encoding, glyph count, metrics
/// and tables, bounding edges, vertical and decoration metrics in integer units, weight and style
/// flags, embedded data, and measuring and subsetting calls.
/// </summary>
internal interface IStyleInfo {
  string GetFamilyName();
  string GetStyleName();
  string GetFullName();
  string GetPostScriptName();
  string GetVersion();
  ICharMap GetCharMap();
  vad GetEncoding();
  int GetGlyphCount();
  rlw GetMetrics();
  auw GetTables();
  int GetTop();
  int GetRight();
  int GetBottom();
  int GetLeft();
  int GetAscent();
  int GetDescent();
  int GetLineGap();
  int GetUnitsPerEm();
  int GetCapHeight();
  int GetXHeight();
  int GetUnderlinePosition();
  int GetUnderlineThickness();
  int GetStrikeoutPosition();
  int GetStrikeoutSize();
  int GetWeight();
  int GetWidthClass();
  float GetItalicAngle();
  bool IsBold();
  bool IsItalic();
  bool IsFixedPitch();
  IStreamSource2 GetStreamSource();
  bool IsEmbedded();
  byte[] GetData();
  short GetTypoAscender();
  short GetTypoDescender();
  short GetTypoLineGap();
  float MeasureString(string text, float size);
  /// <summary>
  /// Unlike the whole-string overload, this one measures only length characters starting at index
  /// start.
  /// </summary>
  float MeasureString(string text, int start, int length, float size);
  float MeasureChar(char character, float size);
  float MeasureGlyph(int glyph, float size);
  float Scale(float value, float size);
  bool CanDisplay(string text);
  tsa CreateSubset(bool includeAll, bool compact);
  tsa CreateSubset(bool includeAll);
  IBorderStyleable GetStyleable(int index);
}
