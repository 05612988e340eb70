/*
 * Font-descriptor contract built from get/set pairs: identity and origin, bounds, encoding,
 * extents, weight, ascent, descent, line gap, cap and x height, stems, flags, italic angle, style
 * booleans, font program, glyph codes and host. It extends IFontMetrics and adds a per-code width
 * lookup.
 */
using System.Collections.Generic;

#nullable disable
internal interface IDocumentStyle : IFontMetrics
{
  string Path();

  IRecordList GetOrigin();

  void SetOrigin(IRecordList p0);

  IEnumerable<EntryTable2.EntryRecord> VisibleItems();

  FontStyle3 GetBounds();

  void SetBounds(FontStyle3 p0);

  int GetLeft();

  void SetLeft(int p0);

  Binding GetTransform();

  void SetTransform(Binding p0);

  FontWeight2 GetEncoding();

  void SetEncoding(FontWeight2 p0);

  int GetTop();

  void SetTop(int p0);

  int GetRight();

  void SetRight(int p0);

  int GetMinX();

  void SetMinX(int p0);

  int GetMinY();

  void SetMinY(int p0);

  int GetMaxX();

  void SetMaxX(int p0);

  int GetMaxY();

  void SetMaxY(int p0);

  int GetWeight();

  void SetWeight(int p0);

  int GetAscent();

  void SetAscent(int p0);

  int GetDescent();

  void SetDescent(int p0);

  int GetLineGap();

  void SetLineGap(int p0);

  int GetCapHeight();

  void SetCapHeight(int p0);

  int GetXHeight();

  void SetXHeight(int p0);

  int GetStemV();

  void SetStemV(int p0);

  int GetStemH();

  void SetStemH(int p0);

  int GetFlags();

  void SetFlags(int p0);

  /// <summary>
  /// Italic angle is a float, unlike the int metrics around it.
  /// </summary>
  float GetItalicAngle();

  void SetItalicAngle(float p0);

  bool IsFixedPitch();

  void SetFixedPitch(bool p0);

  EntryTable7 Session();

  void SetSession(EntryTable7 p0);

  bool IsSerif();

  void SetSerif(bool p0);

  bool IsSymbolic();

  void SetSymbolic(bool p0);

  /// <summary>
  /// The font program can be given as an IPayloadSource or as raw bytes; each form has its own
  /// getter and setter.
  /// </summary>
  IPayloadSource GetFontFile();

  void SetFontFile(IPayloadSource p0);

  byte[] GetFontData();

  void SetFontData(byte[] p0);

  short GetGlyphCode();

  void SetGlyphCode(short p0);

  /// <summary>
  /// Nullable shorts let an implementation report that no optional or alternate glyph code is set,
  /// distinct from a code of zero.
  /// </summary>
  short? GetOptionalGlyphCode();

  void SetOptionalGlyphCode(short? p0);

  short? GetAlternateGlyphCode();

  void SetAlternateGlyphCode(short? p0);

  ParserServices Host();

  void SetHost(ParserServices p0);

  /// <summary>
  /// Width lookup for one integer code, returned as a double.
  /// </summary>
  double GetWidth(int p0);
}
