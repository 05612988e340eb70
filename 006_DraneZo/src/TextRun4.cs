/*
 * Holds a string with its font, color and size. It measures itself once through a typographic
 * StringFormat and caches that size, and it can produce a TextBlock2 layout item. SplitIntoRuns
 * breaks a string into one run per character, all with the same styling.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class TextRun4
{
  private readonly string text;
  private readonly TextFont font;
  private readonly ColorValue9 color;
  private readonly float fontSize;
  private SizeF size;
  private static StringFormat stringFormat;

  internal TextRun4(string a, TextFont b, ColorValue9 c, float d)
  {
    this.text = a;
    this.fontSize = d;
    this.color = c;
    this.font = b;
  }

  public string GetText() => this.text;

  public TextFont GetFont() => this.font;

  public float GetFontSize() => this.fontSize;

  public SizeF MeasureSize()
  {
    // An empty SizeF means not yet measured, so a run whose measured size is itself empty is
    // measured again on every call.
    if (this.size.IsEmpty)
    {
      using (TextMeasurer2 measurer = new TextMeasurer2(TextRun4.GetStringFormat()))
        this.size = measurer.MeasureString(this.text, this.font);
    }
    return this.size;
  }

  /// <summary>
  /// The layout item gets an empty background color, origin and size.
  /// </summary>
  public TextBlock2 ToLayoutItem() => new TextBlock2(this.GetFont(), this.color, ColorValue9.Empty, PointF.Empty, this.GetText(), SizeF.Empty, this.GetFontSize());

  public static TextRun4[] SplitIntoRuns(string a, TextFont b, ColorValue9 c, float d)
  {
    TextRun4[] runs = new TextRun4[a.Length];
    for (int index = 0; index < a.Length; ++index)
    {
      char ch = a[index];
      runs[index] = new TextRun4(ch.ToString(), b, c, d);
    }
    return runs;
  }

  private static StringFormat GetStringFormat()
  {
    if (TextRun4.stringFormat == null)
    {
      // Copies GenericTypographic and adds the flag that counts trailing spaces in the width. It
      // is created once and shared by all runs.
      TextRun4.stringFormat = new StringFormat(StringFormat.GenericTypographic);
      TextRun4.stringFormat.FormatFlags = TextRun4.stringFormat.FormatFlags | StringFormatFlags.MeasureTrailingSpaces;
    }
    return TextRun4.stringFormat;
  }
}
