/*
 * Mutable text run over a ByteStream, with get and set pairs for size, alignment, weight, font
 * name, segments, colour and border. Implementers are disposable.
 */
using System;
using System.Collections.Generic;

#nullable disable
#pragma warning disable CS1591
internal interface IFormattedText : ByteStream, IDisposable
{
  float GetFontSize();

  void SetFontSize(float size);

  TextLayout.Alignment GetAlignment();

  void SetAlignment(TextLayout.Alignment alignment);

  bool IsBold();

  void SetBold(bool bold);

  string GetFontName();

  void SetFontName(string name);

  IList<TextSegment> GetSegments();

  void SetSegments(IList<TextSegment> segments);

  TextColor GetColor();

  void SetColor(TextColor color);

  TextBorder GetBorder();

  void SetBorder(TextBorder border);

  /// <summary>
  /// Both Append overloads return IFormattedText, so calls chain, as in
  /// text.Append("a").Append(list).
  /// </summary>
  IFormattedText Append(string text);

  IFormattedText Append(List<TextSegment> segments);
}
