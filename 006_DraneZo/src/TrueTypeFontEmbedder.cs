/*
 * Writes a TrueType font, subset to the code points the source FontWrapper uses, as text to a
 * StreamTextWriter. ResetState loads and subsets the font bytes, then writes a header with the
 * font name and a scaled bounding box. LoadFormat then writes one entry per code point, pairing a
 * glyph name with a glyph index. EndRender writes the font data in deflated chunks, a CMap for
 * those codes and a trailer, then flushes. LoadFont fills openTypeFont and glyphMap, which
 * WriteGlyphs and WriteFontData read, so ResetState has to run before the other two, and
 * SetFontName before ResetState.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

internal sealed class TrueTypeFontEmbedder : GlyphRenderer2
{
    internal StreamTextWriter writer;
    internal FontWrapper sourceFont;
    private TextFont textFont;
    private OpenTypeFont openTypeFont;
    /// <summary>
    /// Code-to-glyph table from the subset font, set by LoadFont.
    /// </summary>
    private ComponentRecord2 glyphMap;
    /// <summary>
    /// Written by ResetState, EndRender and WriteCMap; it stays null unless SetFontName ran.
    /// </summary>
    private string fontName;

    protected int defaultWidth = 11;

    internal TrueTypeFontEmbedder(FontWrapper font, StreamTextWriter writer)
    {
        this.writer = writer;
        this.sourceFont = font;
        textFont = font.GetGlyphMetrics();

        // Without cached metrics, builds them from the native font's family, point size and style,
        // and stores them on the wrapper so later embedders of the same FontWrapper reuse them.
        if (textFont is null)
        {
            Font nativeFont = font.NativeFont();
            textFont = FontConfiguration.GetInstance().CreateFormat(nativeFont.FontFamily.Name, nativeFont.SizeInPoints, nativeFont.Style);
            font.SetGlyphMetrics(textFont);
        }
    }

    private void LoadFont()
    {
        int length = textFont.GetFont().fvax().__naf62cd763b5bb1b5db9887fb();
        byte[] data = new byte[length];
        using (Stream stream = textFont.GetFont().fvax().__nca85de61dbd5f0b7cc04b3a5())
        {
            int offset = 0;
            // Stream.Read may return fewer bytes than asked, so reading loops; a zero read ends
            // the loop early and leaves the rest of the buffer zero.
            while (offset < length)
            {
                int read = stream.Read(data, offset, length - offset);
                if (read <= 0)
                    break;
                offset += read;
            }
        }
        openTypeFont = (OpenTypeFont)PdfElement.FromIdWithBytes(FontFormat.TrueType, data);
        // Subsetting keeps only glyphs for the code points the FontWrapper reports.
        openTypeFont = (OpenTypeFont)openTypeFont.ConvertFormatSubset(openTypeFont.Id(), sourceFont.GetCodePoints());
        glyphMap = openTypeFont.GetTables().eddd().GetPrimaryEntry();
        // Without a primary table entry, the first listed entry is used when HasUniqueId is true;
        // otherwise loading fails with the font's name in the message.
        if (glyphMap == null)
        {
            if (openTypeFont.HasUniqueId())
                glyphMap = ((LookupTable4.TableEntry)openTypeFont.GetTables().eddd().GetAllEntries()[0]).dryy;
            else
                throw new Exception(StringDecoder2.GetString(1580665392) + textFont.GetFontName());
        }
    }

    public string GetFontName() => this.fontName;

    public void SetFontName(string name)
    {
        this.fontName = name;
    }

    protected internal override void DrawGlyph(string text, GraphicsPath path, CodeRange range)
    {
    }
    protected internal override void SetWidths(double[] widths)
    {
    }
    protected internal override void LoadFormat(IStringFormatter2 formatter)
    {
        this.writer.WriteLine(StringDecoder2.GetString(1580665572));
        WriteGlyphs(formatter);
    }
    protected internal void WriteGlyphs(IStringFormatter2 formatter)
    {
        // The declared entry count is one more than the number of code points: 3 code points give
        // 4.
        int count = this.sourceFont.GetCodePoints().Count + 1;
        this.writer.WriteLine(StringDecoder2.GetString(1580665474) + count.ToString() + StringDecoder2.GetString(1580665518));
        this.writer.WriteLine(StringDecoder2.GetString(1580665524));
        LookupSet lookup = this.textFont.GetFont().fvap();
        // Called for its check: it throws when the lookup has no primary encoder and fvaz is
        // false.
        this.ResolveEncoder(lookup);
        foreach (uint code in this.sourceFont.GetCodePoints())
        {
            int index = (int)code;
            // The char cast keeps only the low 16 bits of the code.
            string name = formatter.NameForCode((char)index);
            // When the formatter's name equals a fixed string, a name generated from the code is
            // used instead.
            if (name.Equals(StringDecoder2.GetString(1580668227)))
                name = this.FormatGlyphName(index);
            // The glyph index comes from the subset font's table, so LoadFont must have run.
            int glyph = (int)this.glyphMap.Translate((uint)index);
            this.writer.WriteLine(StringDecoder2.GetString(1580711127) + name + StringDecoder2.GetString(1580706615) + glyph.ToString() + StringDecoder2.GetString(1580668241));
        }
        this.writer.WriteLine(StringDecoder2.GetString(1580668266));
    }
    /// <summary>
    /// Convert.ToUInt16 throws OverflowException for codes above 65535.
    /// </summary>
    private string FormatGlyphName(int code) => string.Format(StringDecoder2.GetString(1580668275), Convert.ToUInt16(code));
    private CharEncoder ResolveEncoder(LookupSet lookup)
    {
        CharEncoder encoder = lookup.FindPrimary();
        if (encoder == null)
        {
            if (this.textFont.GetFont().fvaz())
                encoder = lookup.FindFirst();
            else
                throw new Exception(StringDecoder2.GetString(1580665392) + this.textFont.GetFontName());
        }
        return encoder;
    }
    protected internal override void ResetState()
    {
        this.LoadFont();
        this.WriteFontInfo();
        this.textFont.GetFont().fvap();
        // The y values are negated, which flips the vertical axis, and every edge is divided by
        // 2048 and then by 2: bounds X -200, Y -1800, width 2400 and height 2200 give about
        // -0.049, 0.439, 0.537 and -0.098.
        RectangleF bounds = this.GetBounds();
        double left = bounds.X;
        double top = -bounds.Y;
        double right = bounds.X + bounds.Width;
        double bottom = -bounds.Y - bounds.Height;
        this.writer.WriteLine(StringDecoder2.GetString(1580668163));
        this.writer.WriteLine(StringDecoder2.GetString(1580668207));
        this.writer.WriteLine(StringDecoder2.GetString(1580668212) + this.fontName + StringDecoder2.GetString(1580668241));
        this.writer.WriteLine(StringDecoder2.GetString(1580668358));
        this.writer.WriteLine(StringDecoder2.GetString(1580668399));
        this.writer.WriteLine(StringDecoder2.GetString(1580668299)
            + GlyphRenderer2.FormatNumber(left / 2048d / 2d) + StringDecoder2.GetString(1580706615)
            + GlyphRenderer2.FormatNumber(top / 2048d / 2d) + StringDecoder2.GetString(1580706615)
            + GlyphRenderer2.FormatNumber(right / 2048d / 2d) + StringDecoder2.GetString(1580706615)
            + GlyphRenderer2.FormatNumber(bottom / 2048d / 2d) + StringDecoder2.GetString(1580668309));
    }
    private void WriteFontInfo()
    {
        this.writer.WriteLine(StringDecoder2.GetString(1580668328) + this.GetName());
        this.writer.WriteLine(StringDecoder2.GetString(1580668340) + this.GetName());
    }
    private void WriteTrailer()
    {
        this.writer.WriteLine(StringDecoder2.GetString(1580667987));
    }
    protected internal override void OnInitialized()
    {
    }
    protected internal override void EndRender()
    {
        // Font data comes first, then the name line, the CMap and the trailer, with Flush at the
        // end.
        this.writer.WriteLine(StringDecoder2.GetString(1580668003));
        this.WriteFontData();
        this.writer.WriteLine(StringDecoder2.GetString(1580668016));
        this.writer.WriteLine(StringDecoder2.GetString(1580711127) + this.fontName + StringDecoder2.GetString(1580667908));
        this.WriteCMap();
        this.WriteTrailer();
        this.writer.Flush();
    }
    private void WriteFontData()
    {
        IList<byte[]> chunks = new List<byte[]>();
        // Chunks from FontSubsetWriter must not exceed 31948 bytes; a longer one stops the write
        // with an exception naming the font and the limit.
        int maxChunkSize = 31948;
        FontSubsetWriter subsetWriter = new FontSubsetWriter(this.openTypeFont, chunks, maxChunkSize);
        subsetWriter.Process();
        foreach (byte[] chunk in chunks)
        {
            if (chunk.Length > maxChunkSize)
                throw new Exception(StringDecoder2.GetString(1580667938) + this.textFont.GetFontName() + StringDecoder2.GetString(1580667958) + maxChunkSize.ToString());
            this.writer.WriteIndented(StringDecoder2.GetString(1580706448));
            // Each chunk is deflated on its own into a fresh buffer and written between two fixed
            // markers, followed by a newline.
            using (MemoryStream buffer = new MemoryStream())
            {
                DeflateStreamWrapper deflate = new DeflateStreamWrapper(buffer);
                deflate.Write(chunk, 0, chunk.Length);
                deflate.Flush();
                byte[] compressed = buffer.ToArray();
                this.writer.WriteBuffer(compressed);
            }
            this.writer.WriteIndented(StringDecoder2.GetString(1580706472));
            this.writer.WriteNewLine();
        }
    }
    private void WriteCMap()
    {
        string name = this.fontName;
        this.writer.WriteLine(StringDecoder2.GetString(1580668040));
        this.writer.WriteLine(StringDecoder2.GetString(1580668093));
        this.writer.WriteLine(StringDecoder2.GetString(1580668745));
        this.writer.WriteLine(StringDecoder2.GetString(1580668761));
        this.writer.WriteLine(StringDecoder2.GetString(1580668772));
        this.writer.WriteLine(StringDecoder2.GetString(1580668681));
        this.writer.WriteLine(StringDecoder2.GetString(1580668695));
        this.writer.WriteLine(StringDecoder2.GetString(1580668707));
        this.writer.WriteLine(StringDecoder2.GetString(1580668726) + name + StringDecoder2.GetString(1580668241));
        this.writer.WriteLine(StringDecoder2.GetString(1580668894));
        this.writer.WriteLine(StringDecoder2.GetString(1580668900));
        this.writer.WriteLine(StringDecoder2.GetString(1580668808));
        this.writer.WriteLine(StringDecoder2.GetString(1580668821));
        // Same count rule as WriteGlyphs: code points plus one.
        int count = this.sourceFont.GetCodePoints().Count + 1;
        this.writer.WriteLine(count.ToString() + StringDecoder2.GetString(1580668861));
        this.writer.WriteLine(StringDecoder2.GetString(1580668494));
        // Sorts the FontWrapper's own code-point list in place, so entries come out in ascending
        // order and the wrapper keeps that order afterwards.
        this.sourceFont.GetCodePoints().Sort();
        foreach (uint code in this.sourceFont.GetCodePoints())
        {
            int index = (int)code;
            string source = string.Format(StringDecoder2.GetString(1580668501), index);
            string target = source;
            // Codes above 255 use a wider source format and the generated glyph name as target,
            // and skip the single-byte branch.
            if (index > 255)
            {
                source = string.Format(StringDecoder2.GetString(1580668521), index);
                target = this.FormatGlyphName(index);
                this.writer.WriteLine(string.Format(StringDecoder2.GetString(1580668540), source, target));
                continue;
            }
            // Code 160 gets a fixed line instead of the formatted pair.
            if (index == 160)
                this.writer.WriteLine(StringDecoder2.GetString(1580668428));
            else
                this.writer.WriteLine(string.Format(StringDecoder2.GetString(1580668444), source, target));
        }
        this.writer.WriteLine(StringDecoder2.GetString(1580668463));
        this.writer.WriteLine(StringDecoder2.GetString(1580668479));
        this.writer.WriteLine(StringDecoder2.GetString(1580668621));
        this.writer.WriteLine(StringDecoder2.GetString(1580668665));
        this.writer.WriteLine(StringDecoder2.GetString(1580668665));
        // The closing line repeats the font name three times.
        this.writer.WriteLine(StringDecoder2.GetString(1580668659) + name + StringDecoder2.GetString(1580668549) + name + StringDecoder2.GetString(1580668570) + name + StringDecoder2.GetString(1580668588));
    }
}
