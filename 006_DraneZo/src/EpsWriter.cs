/*
 * Writes a font as a stream of text lines. Plain header lines come first, then a section passed
 * through a CipherStream, with each glyph's path encoded and enciphered on its own. Both writers
 * end up in one CountingStream, which records where the enciphered section starts and ends.
 * BeginGlyphs creates the enciphered writer, so AddGlyph, EndGlyphs and FinishGlyphs fail with a
 * null writer if called before it.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

internal class EpsWriter : GlyphPathRenderer
{
  /// <summary>
  /// Writes straight to countingStream; also the sink under encryptedWriter, via LineWriterStream
  /// and CipherStream.
  /// </summary>
  private LineWriter headerWriter;
  private LineWriter encryptedWriter;
  /// <summary>
  /// Counts every byte that reaches the caller's stream, which is how startPosition and endPosition
  /// are measured.
  /// </summary>
  private CountingStream countingStream;
  /// <summary>
  /// Both positions start at -1 until OnInitialized and FinishGlyphs set them.
  /// </summary>
  private int startPosition;
  private int endPosition;
  /// <summary>
  /// When false, FinishGlyphs stops right after recording endPosition and adds no trailing lines.
  /// </summary>
  private bool writeTrailer;

  public EpsWriter(System.IO.Stream stream, bool appendTrailer)
  {
    this.countingStream = new CountingStream(stream);
    this.headerWriter = new LineWriter(this.countingStream);
    this.writeTrailer = appendTrailer;
    this.startPosition = this.endPosition = -1;
  }

  /// <summary>
  /// Nothing is stored here; AddGlyph takes each advance from GlyphInfo or from GetDefaultAdvance
  /// instead.
  /// </summary>
  protected internal override void SetWidths(double[] widths)
  {
  }

  protected internal override void BindCharMap(IValueFormatter charMap)
  {
    this.headerWriter.WriteLine(StringTable5.Lookup(-845040297));
    this.headerWriter.WriteLine(StringTable5.Lookup(-845040275));
    // Only codes 0 to 255 are asked for, and codes with a null glyph name get no line, so the map
    // can list fewer than 256 entries.
    for (int index = 0; index < 256; ++index)
    {
      string str = charMap.GetGlyphName(index);
      if (str != null)
        this.headerWriter.WriteLine(StringTable5.Lookup(-845040353) + index.ToString() + StringTable5.Lookup(-844713834) + str + StringTable5.Lookup(-844713827));
    }
    this.headerWriter.WriteLine(StringTable5.Lookup(-844778108));
  }

  protected internal override void LoadGlyphs()
  {
    this.headerWriter.WriteLine(StringTable5.Lookup(-845040348) + this.GetSource().GetSource().GetFontName());
    this.headerWriter.WriteLine(StringTable5.Lookup(-845040324) + this.GetType().FullName);
    this.headerWriter.WriteLine(StringTable5.Lookup(-844712453));
    this.headerWriter.WriteLine(StringTable5.Lookup(-845040171));
    this.headerWriter.WriteLine(StringTable5.Lookup(-845040140) + this.GetSource().GetSource().GetFontInfo().GetFullName() + StringTable5.Lookup(-845040254));
    this.headerWriter.WriteLine(StringTable5.Lookup(-845040227) + this.GetSource().GetSource().GetFontName() + StringTable5.Lookup(-845040254));
    this.headerWriter.WriteLine(StringTable5.Lookup(-844715084));
    this.headerWriter.WriteLine(StringTable5.Lookup(-844712958) + this.GetSourceName() + StringTable5.Lookup(-844715089));
    this.headerWriter.WriteLine(StringTable5.Lookup(-844712944));
    this.headerWriter.WriteLine(StringTable5.Lookup(-845040215));
    LineWriter lineWriter = this.headerWriter;
    string[] strArray = new string[5]
    {
      StringTable5.Lookup(-844713655),
      null,
      null,
      null,
      null
    };
    // Both scale values are formatted with the invariant culture, so the line reads 0.001 and
    // -0.001 with a dot even where the current culture writes 0,001.
    float scale = 0.001f;
    strArray[1] = scale.ToString(CultureInfo.InvariantCulture);
    strArray[2] = StringTable5.Lookup(-845040061);
    scale = -0.001f;
    strArray[3] = scale.ToString(CultureInfo.InvariantCulture);
    strArray[4] = StringTable5.Lookup(-845040045);
    string str3 = string.Concat(strArray);
    lineWriter.WriteLine(str3);
  }

  protected internal override void OnInitialized()
  {
    RectangleF bounds = this.GetBounds();
    // Each edge is rounded on its own, for example X = -12.6 gives -13 and X + Width = 500.4 gives
    // 500. Math.Round rounds halves to even, so 2.5 becomes 2.
    int num1 = (int) System.Math.Round((double) bounds.X);
    int num2 = (int) System.Math.Round((double) bounds.Y);
    int num3 = (int) System.Math.Round((double) (bounds.X + bounds.Width));
    int num4 = (int) System.Math.Round((double) (bounds.Y + bounds.Height));
    this.headerWriter.WriteLine(StringTable5.Lookup(-845040010) + num1.ToString() + StringTable5.Lookup(-844756260) + num2.ToString() + StringTable5.Lookup(-844756260) + num3.ToString() + StringTable5.Lookup(-844756260) + num4.ToString() + StringTable5.Lookup(-845040124));
    this.headerWriter.WriteLine(StringTable5.Lookup(-845040097));
    this.headerWriter.Write(StringTable5.Lookup(-844777657));
    // The start of the enciphered section is taken here, after the last plain header text has been
    // written.
    this.startPosition = this.countingStream.GetPosition();
    this.headerWriter.Flush();
  }

  protected internal override void BeginGlyphs()
  {
    // Enciphered bytes go through LineWriterStream into headerWriter, so they land in
    // countingStream after the plain header.
    this.encryptedWriter = new LineWriter((Stream) new CipherStream((System.IO.Stream) new LineWriterStream((System.IO.Stream) this.headerWriter), 55665));
    this.encryptedWriter.WriteLine(StringTable5.Lookup(-845040087));
    this.encryptedWriter.WriteLine(StringTable5.Lookup(-845039915));
    this.encryptedWriter.WriteLine(StringTable5.Lookup(-845039982));
    this.encryptedWriter.WriteLine(StringTable5.Lookup(-845039943));
    this.encryptedWriter.WriteLine(StringTable5.Lookup(-845039776));
    this.encryptedWriter.WriteLine(StringTable5.Lookup(-845039865));
    this.encryptedWriter.WriteLine(StringTable5.Lookup(-845039847));
    this.encryptedWriter.Write(StringTable5.Lookup(-845039824));
    // The count written is one more than GetGlyphCount(); with 10 glyphs the line carries 11.
    this.encryptedWriter.WriteLine(StringTable5.Lookup(-844715044) + (this.GetGlyphCount() + 1).ToString() + StringTable5.Lookup(-844715032));
  }

  protected internal override void EndGlyphs()
  {
    // The same line is written twice to close the glyph section.
    this.encryptedWriter.WriteLine(StringTable5.Lookup(-844711993));
    this.encryptedWriter.WriteLine(StringTable5.Lookup(-844711993));
  }

  protected internal override void FinishGlyphs()
  {
    this.encryptedWriter.WriteLine(StringTable5.Lookup(-845039679));
    this.encryptedWriter.WriteLine(StringTable5.Lookup(-844779445));
    this.encryptedWriter.WriteLine(StringTable5.Lookup(-845039650));
    this.encryptedWriter.Write(StringTable5.Lookup(-844942933));
    this.encryptedWriter.Write(StringTable5.Lookup(-845039742));
    this.encryptedWriter.Flush();
    // Taken after the flush so the count includes every enciphered byte; GetLength is this minus
    // startPosition.
    this.endPosition = this.countingStream.GetPosition();
    if (!this.writeTrailer)
      return;
    this.headerWriter.WriteNewLine();
    // The trailer is 16 copies of one line followed by a single closing line.
    for (int index = 0; index < 16; ++index)
      this.headerWriter.WriteLine(StringTable5.Lookup(-845039708));
    this.headerWriter.WriteLine(StringTable5.Lookup(-845041587));
  }

  protected internal override void AddGlyph(string glyphName, GraphicsPath path, GlyphInfo info)
  {
    // A missing GlyphInfo gives a left side bearing of 0 and the writer's default advance.
    double num = info != null ? info.GetLeftSideBearing() : 0.0;
    System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
    // Each glyph gets a fresh MemoryStream and CipherStream, so the cipher state starts over for
    // every glyph.
    PathEncoder encoder = new PathEncoder((System.IO.Stream) new CipherStream((System.IO.Stream) memoryStream, 4330));
    double m2Num = num;
    float m3Num;
    if (info == null)
      m3Num = this.GetDefaultAdvance();
    else
      m3Num = info.GetAdvanceWidth();
    encoder.BeginGlyph(m2Num, m3Num);
    encoder.WritePath(path);
    encoder.EndGlyph();
    byte[] array = memoryStream.ToArray();
    LineWriter lineWriter = this.encryptedWriter;
    string[] strArray = new string[5]
    {
      StringTable5.Lookup(-844751364),
      null,
      null,
      null,
      null
    };
    int index1 = 1;
    string referenceName = glyphName;
    strArray[index1] = referenceName;
    strArray[2] = StringTable5.Lookup(-844756260);
    string[] strArray1 = strArray;
    int index2 = 3;
    // The length is the enciphered byte count from the MemoryStream, written before those bytes so
    // a reader knows how many follow.
    int length = array.Length;
    string str1 = length.ToString();
    strArray1[index2] = str1;
    strArray[4] = StringTable5.Lookup(-845041573);
    string str2 = string.Concat(strArray);
    lineWriter.Write(str2);
    // The bytes are written one at a time through encryptedWriter, so they are enciphered a second
    // time by the outer CipherStream.
    for (int j = 0; j < array.Length; ++j)
      this.encryptedWriter.WriteByte(array[j]);
    this.encryptedWriter.WriteLine(StringTable5.Lookup(-844776418));
    this.encryptedWriter.Flush();
  }

  public virtual int GetStart()
  {
    return this.startPosition;
  }

  public virtual int GetLength()
  {
    // Before OnInitialized runs both positions are -1, giving 0; after OnInitialized but before
    // FinishGlyphs the result is negative.
    return this.endPosition - this.startPosition;
  }
}
