/*
 * Writes a font description with one encoded entry per glyph, in phases, through a byte-counting
 * wrapper around the caller's stream. LoadFormat, ResetState and OnInitialized write plain lines
 * to output, and OnInitialized then records the byte count as startOffset. BeginRender opens
 * encryptedOutput, layered onto output, which DrawGlyph, EndGlyphs and EndRender all use, so
 * BeginRender must run before them. EndRender records endOffset, and GetStartOffset and GetLength
 * expose the span between the two marks.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;

internal class ContentStreamWriter3 : GlyphRenderer2
{
    private Emitter3 output;

    private Emitter3 encryptedOutput;

    /// <summary>
    /// Wraps the caller's stream so that the offsets below can be read as byte counts.
    /// </summary>
    private CountingStream2 countingStream;

    private int startOffset;

    private int endOffset;

    private bool writeTrailer;

    public ContentStreamWriter3(Stream stream, bool writeTrailer)
    {
        countingStream = new CountingStream2(stream);
        output = new Emitter3(countingStream);
        this.writeTrailer = writeTrailer;
        // Both offsets stay -1 until OnInitialized and EndRender set them, so GetLength returns 0
        // if neither has run.
        startOffset = endOffset = -1;
    }

    protected internal override void SetWidths(double[] widths)
    {
    }

    protected internal override void LoadFormat(IStringFormatter2 formatter)
    {
        output.WriteLine(StringDecoder2.GetString(1580209090));
        output.WriteLine(StringDecoder2.GetString(1580209124));
        // Codes 0 to 255 are probed, and codes for which the formatter returns null get no line,
        // so only named codes appear.
        for (int i = 0; i < 256; i++)
        {
            string glyphName = formatter.NameForCode(i);

            if (glyphName != null)
            {
                output.WriteLine(StringDecoder2.GetString(1580209050) + i + StringDecoder2.GetString(1580666952) + glyphName + StringDecoder2.GetString(1580666947));
            }
        }

        output.WriteLine(StringDecoder2.GetString(1580471061));
    }

    protected internal override void ResetState()
    {
        float scale = 0.001F;

        output.WriteLine(StringDecoder2.GetString(1580209071) + GetSource().GetSource().GetFontName());
        output.WriteLine(StringDecoder2.GetString(1580209079) + GetType().FullName);
        output.WriteLine(StringDecoder2.GetString(1580668093));
        output.WriteLine(StringDecoder2.GetString(1580208732));
        output.WriteLine(StringDecoder2.GetString(1580208767) + GetSource().GetSource().GetFontFamily().GetName() + StringDecoder2.GetString(1580208649));
        output.WriteLine(StringDecoder2.GetString(1580208660) + GetSource().GetSource().GetFontName() + StringDecoder2.GetString(1580208649));
        output.WriteLine(StringDecoder2.GetString(1580668266));
        output.WriteLine(StringDecoder2.GetString(1580668212) + GetName() + StringDecoder2.GetString(1580668241));
        output.WriteLine(StringDecoder2.GetString(1580668358));
        output.WriteLine(StringDecoder2.GetString(1580208672));
        Emitter3 writer = output;
        string[] array = new string[5];

        array[0] = StringDecoder2.GetString(1580666895);
        // InvariantCulture keeps the decimal point a dot under any current culture, which gives
        // 0.001 and -0.001.
        array[1] = scale.ToString(CultureInfo.InvariantCulture);
        array[2] = StringDecoder2.GetString(1580208846);
        array[3] = (-scale).ToString(CultureInfo.InvariantCulture);
        array[4] = StringDecoder2.GetString(1580208862);
        writer.WriteLine(string.Concat(array));
    }

    protected internal override void OnInitialized()
    {
        RectangleF rectangleF = GetBounds();
        // Math.Round rounds halves to even by default, so an X of 2.5 gives 2 and 3.5 gives 4. The
        // far edges are rounded from X plus Width, not built by adding rounded parts.
        int x1 = (int)Math.Round(rectangleF.X);
        int y1 = (int)Math.Round(rectangleF.Y);
        int x2 = (int)Math.Round(rectangleF.X + rectangleF.Width);
        int y2 = (int)Math.Round(rectangleF.Y + rectangleF.Height);

        output.WriteLine(StringDecoder2.GetString(1580208893) + x1 + StringDecoder2.GetString(1580706615) + y1 + StringDecoder2.GetString(1580706615) + x2 + StringDecoder2.GetString(1580706615) + y2 + StringDecoder2.GetString(1580208783));
        output.WriteLine(StringDecoder2.GetString(1580208794));
        output.Write(StringDecoder2.GetString(1580471000));
        // The flush comes before reading the count, so buffered text is included in startOffset.
        output.Flush();
        startOffset = countingStream.GetBytesWritten();
    }

    protected internal override void BeginRender()
    {
        int glyphCount;

        // Everything written through encryptedOutput passes through DeflateStreamWrapper and then
        // EncryptingStream2, which is given 55665, before reaching output. The plain output stays
        // usable for the trailer.
        encryptedOutput = new Emitter3(new EncryptingStream2(new DeflateStreamWrapper(output), 55665));
        encryptedOutput.WriteLine(StringDecoder2.GetString(1580208800));
        encryptedOutput.WriteLine(StringDecoder2.GetString(1580211548));
        encryptedOutput.WriteLine(StringDecoder2.GetString(1580211481));
        encryptedOutput.WriteLine(StringDecoder2.GetString(1580211504));
        encryptedOutput.WriteLine(StringDecoder2.GetString(1580211691));
        encryptedOutput.WriteLine(StringDecoder2.GetString(1580211698));
        encryptedOutput.WriteLine(StringDecoder2.GetString(1580211600));
        encryptedOutput.Write(StringDecoder2.GetString(1580211643));
        // Writes one more than GetValidCount, so 10 valid entries write 11.
        encryptedOutput.WriteLine(StringDecoder2.GetString(1580665474) + (glyphCount = GetValidCount() + 1) + StringDecoder2.GetString(1580665518));
    }

    protected internal override void EndGlyphs()
    {
        encryptedOutput.WriteLine(StringDecoder2.GetString(1580668665));
        encryptedOutput.WriteLine(StringDecoder2.GetString(1580668665));
    }

    protected internal override void EndRender()
    {
        encryptedOutput.WriteLine(StringDecoder2.GetString(1580211272));
        encryptedOutput.WriteLine(StringDecoder2.GetString(1580473836));
        encryptedOutput.WriteLine(StringDecoder2.GetString(1580211285));
        encryptedOutput.Write(StringDecoder2.GetString(1580375662));
        encryptedOutput.Write(StringDecoder2.GetString(1580211209));
        encryptedOutput.Flush();
        // The count is taken after the flush, so the span from startOffset covers everything
        // written after OnInitialized, including all encrypted output.
        endOffset = countingStream.GetBytesWritten();
        // The trailer is written after endOffset is recorded, so it falls outside GetLength.
        if (writeTrailer)
        {
            output.WriteNewLine();
            for (int i = 0; i < 16; i++)
            {
                output.WriteLine(StringDecoder2.GetString(1580211247));
            }

            output.WriteLine(StringDecoder2.GetString(1580211396));
        }
    }

    protected internal override void DrawGlyph(string glyphName, GraphicsPath path, CodeRange range)
    {
        // Without a range the width is 0 and the second value falls back to GetScale().
        double width = (range != null) ? range.GetPriority() : 0;
        MemoryStream memoryStream = new MemoryStream();
        // Each glyph is encoded into its own memory buffer with a fresh EncryptingStream2 given
        // 4330, because its byte length must be known for the header line that precedes the bytes.
        CharStringWriter charStringWriter = new CharStringWriter(new EncryptingStream2(memoryStream, 4330));
        float sideBearing;

        if (range == null)
        {
            sideBearing = GetScale();
        }
        else
        {
            sideBearing = range.GetEnd();
        }

        charStringWriter.WriteMoveTo(width, sideBearing);
        charStringWriter.WritePath(path);
        charStringWriter.WriteClosePath();
        byte[] array = memoryStream.ToArray();

        // The header carries the glyph name and the encoded byte count, so a 37-byte glyph writes
        // 37 and then its 37 raw bytes.
        encryptedOutput.Write(StringDecoder2.GetString(1580711127) + glyphName + StringDecoder2.GetString(1580706615) + array.Length + StringDecoder2.GetString(1580211414));
        for (int count = 0; count < array.Length; count++)
        {
            encryptedOutput.WriteByte(array[count]);
        }

        encryptedOutput.WriteLine(StringDecoder2.GetString(1580472739));
        encryptedOutput.Flush();
    }

    public virtual int GetStartOffset()
    {
        return startOffset;
    }

    public virtual int GetLength()
    {
        return endOffset - startOffset;
    }
}
