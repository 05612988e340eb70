/// <summary>
/// Read access to one font: names, style, metrics, glyph and character tables, raw bytes, and
/// integer design values such as ascent, descent, units per em and bounding box. It also offers
/// width measurement for strings, chars and glyph indices, each taking a float argument alongside
/// the text.
/// </summary>
internal interface IFontInfo
{
  string GetFontName();

  string GetFontFamily();

  string GetFullName();

  string GetFontVariant();

  string GetStyleName();

  IIndexedList GetIndexList();

  FontMetrics3 GetMetrics();

  int GetAscent();

  GlyphTable GetGlyphTable();

  CharMap2 GetCharMap();

  int GetUnitsPerEm();

  int GetLineGap();

  int GetWeight();

  int GetLeading();

  int GetDescent();

  int GetCapHeight();

  int GetXHeight();

  int GetMinX();

  int GetMinY();

  int GetMaxX();

  int GetMaxY();

  int GetStemV();

  int GetStemH();

  int GetTableCount();

  int GetSubtableCount();

  int GetPlatformId();

  float GetScale();

  bool IsEmbedded();

  bool IsSymbolic();

  bool IsFixedPitch();

  IStreamSource GetStyleInfo();

  bool IsBold();

  byte[] GetFontData();

  short GetAdvance();

  /// <summary>
  /// Nullable short return, like GetMissingWidth, so a font may report no value and callers must
  /// handle null.
  /// </summary>
  short? GetDefaultAdvance();

  short? GetMissingWidth();

  float MeasureString(string p0, float p1);

  /// <summary>
  /// Overload that adds two ints around the float, allowing a measurement of part of the string.
  /// </summary>
  float MeasureString(string p0, int p1, int p2, float p3);

  float MeasureChar(char p0, float p1);

  float MeasureGlyph(int p0, float p1);

  float ScaleValue(float p0, float p1);

  bool HasGlyph(string p0);

  ICharacterTable GetColorMode(bool strType, bool isPublic);

  ICharacterTable GetColorMode(bool p0);

  IGraphicsDrawer GetDrawer(int id);
}
