/*
 * Text style exposing font family, name, style, size, bold and italic flags, alignment, and
 * spacing and vertical metrics, with line spacing the only settable value. It measures characters,
 * strings, substrings, kerning pairs and layout items.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface ITextStyle2
{
  IDocumentInfo GetFontFamily();

  ikg GetFontStyle();

  bool IsBold();

  bool IsItalic();

  mlb GetAlignment();

  float GetFontSize();

  string GetFontName();

  float GetLineSpacing();

  void SetLineSpacing(float spacing);

  float GetAscent();

  float GetDescent();

  float GetLeading();

  float GetKerning();

  float GetTracking();

  float GetBaselineShift();

  float GetWordSpacing();

  float GetSpacing();

  float MeasureChar(char c);

  float MeasureString(string text);

  /// <summary>
  /// This overload measures only the length characters that begin at start.
  /// </summary>
  float MeasureString(string text, int start, int length);

  SizeF MeasureSize(string text);

  float MeasureKerningPair(ushort first, ushort second);

  float MeasureCharAt(int index, char c);

  /// <summary>
  /// The input and the result are both lists of ILayoutItem.
  /// </summary>
  List<ILayoutItem> MeasureItems(List<ILayoutItem> items);
}
