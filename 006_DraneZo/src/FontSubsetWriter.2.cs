/*
 * Writes a font into ContentWriter3 output as a subset of the source's characters. The source's
 * TrueType bytes are parsed, cut down to those characters, and a character map is found in them.
 * BindCharMap emits one entry per character, pairing a glyph name with its glyph id. LoadGlyphs
 * writes the header and bounding box, and FinishGlyphs writes the font bytes in chunks, the
 * encoding vector and the footer. LoadGlyphs must run before BindCharMap and FinishGlyphs, because
 * it fills fontFile and cmapTable, which they read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class FontSubsetWriter : GlyphPathRenderer
  {
    /// <summary>
    /// Destination for every line this writer emits; FinishGlyphs flushes it.
    /// </summary>
    internal ContentWriter3 Output;
    internal FontInstance Source;
    /// <summary>
    /// Font whose bytes are subset; taken from the source, or created by the constructor when the
    /// source has none.
    /// </summary>
    private StyledFont styledFont;
    /// <summary>
    /// Subset font file built in LoadFontFile; WriteGlyphData splits and writes it.
    /// </summary>
    private FontFile2 fontFile;
    /// <summary>
    /// Map from character code to glyph id in the subset, used by WriteGlyphTable.
    /// </summary>
    private CmapTable3 cmapTable;
    /// <summary>
    /// Null until SetFontName is called; string concatenation then writes nothing where the name
    /// goes.
    /// </summary>
    private string fontName;
    protected int dictSize = 11;

    internal FontSubsetWriter(FontInstance a, ContentWriter3 b)
    {
      this.Output = b;
      this.Source = a;
      this.styledFont = a.__nfdba9b1932336ea9e0d8addd();
      if (this.styledFont != null)
        return;
      Font font = a.BaseFont();
      // Builds a font from the base font's family name, size in points and style, then hands it
      // back to the source through Descriptor.
      this.styledFont = FontFactory.GetDefault().CreateFont(font.FontFamily.Name, font.SizeInPoints, font.Style);
      a.Descriptor(this.styledFont);
    }

    private void LoadFontFile()
    {
      int length = this.styledFont.Font().crzm().__ne0ddab0aec952cb75429c38e();
      byte[] buffer = new byte[length];
      // Reads the raw font bytes into a buffer whose length comes from the same font object.
      using (Stream stream = this.styledFont.Font().crzm().__n8cdc6d621e18ac3bbcbff49b())
        stream.Read(buffer, 0, length);
      this.fontFile = (FontFile2) ElementBase5.Create(FontFormat2.TTF, buffer);
      // Replaces the parsed file with a copy of the same kind restricted to the source's
      // characters, so only those glyphs are kept.
      this.fontFile = (FontFile2) this.fontFile.CreateCopy(this.fontFile.GetKind(), (ICollection<uint>) this.Source.GetCharacters());
      this.cmapTable = this.fontFile.__n0b73f6506d65c31e0cda82bf().flzr().cgvz();
      if (this.cmapTable != null)
        return;
      // Falls back to the first subtable when no map is found directly, and throws with the font
      // name when cgtw reports false.
      if (!this.fontFile.cgtw())
        throw new Exception(StringTable5.Lookup(-844715250) + this.styledFont.FontName());
      this.cmapTable = ((CmapSubtable.PacketSection) this.fontFile.__n0b73f6506d65c31e0cda82bf().flzr().cgwe()[0]).cgwj;
    }

    public string GetFontName()
    {
      return this.fontName;
    }

    public void SetFontName(string a)
    {
      this.fontName = a;
    }

    protected internal override void AddGlyph(string a, GraphicsPath b, GlyphInfo c)
    {
    }

    protected internal override void SetWidths(double[] a)
    {
    }

    protected internal override void BindCharMap(IValueFormatter a)
    {
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844715214));
      this.WriteGlyphTable(a);
    }

    protected internal void WriteGlyphTable(IValueFormatter a)
    {
      // The count written is one more than the number of characters, e.g. 3 characters give 4.
      int lastChar = this.Source.GetCharacters().Count + 1;
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844715044) + lastChar.ToString() + StringTable5.Lookup(-844715032));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844715134));
      FontContext glyphset = this.styledFont.Font().crze();
      // Called here for its check: it throws with the font name when the context has no map and
      // crzo returns false.
      this.GetCharMap(glyphset);
      foreach (uint code in this.Source.GetCharacters())
      {
        int index = (int) code;
        string glyphname = a.__n487f7410cdcd3a7db89440b4((char) index);
        // When the formatter returns the looked-up placeholder name, a name is built from the code
        // itself instead.
        if (glyphname.Equals(StringTable5.Lookup(-844715107)))
          glyphname = this.FormatGlyphName(index);
        // The glyph id comes from the subset's map, so it refers to the subset and not to the full
        // font.
        int num1 = (int) this.cmapTable.MapId((uint) index);
        this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844751364) + glyphname + StringTable5.Lookup(-844756260) + num1.ToString() + StringTable5.Lookup(-844715089));
      }
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844715084));
    }

    private string FormatGlyphName(int a)
    {
      // Convert.ToUInt16 throws an OverflowException for codes outside 0 to 65535.
      return string.Format(StringTable5.Lookup(-844712883), (object) Convert.ToUInt16(a));
    }

    private RangeOwner GetCharMap(FontContext a)
    {
      RangeOwner cmap = a.bbfc();
      if (cmap == null)
      {
        if (!this.styledFont.Font().crzo())
          throw new Exception(StringTable5.Lookup(-844715250) + this.styledFont.FontName());
        cmap = a.bbfd();
      }
      return cmap;
    }

    protected internal override void LoadGlyphs()
    {
      // Loading must come first, since the bounding box and every later step depend on the subset
      // file and its map.
      this.LoadFontFile();
      this.WriteEncoding();
      this.styledFont.Font().crze();
      RectangleF bbox = this.GetBounds();
      double x1 = bbox.X;
      // Y values are negated when written. With bounds (0, -2048, 4096, 4096) the four numbers are
      // 0, 2048, 4096 and -2048, and after dividing by 2048 and then by 2 they become 0, 0.5, 1
      // and -0.5.
      double num1 = -bbox.Y;
      double num2 = bbox.X + bbox.Width;
      double num3 = -bbox.Y - bbox.Height;
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712867));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712855));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712958) + this.fontName + StringTable5.Lookup(-844715089));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712944));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712919));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712747) + GlyphPathRenderer.FormatNumber(x1 / 2048.0 / 2.0) + StringTable5.Lookup(-844756260) + GlyphPathRenderer.FormatNumber(num1 / 2048.0 / 2.0) + StringTable5.Lookup(-844756260) + GlyphPathRenderer.FormatNumber(num2 / 2048.0 / 2.0) + StringTable5.Lookup(-844756260) + GlyphPathRenderer.FormatNumber(num3 / 2048.0 / 2.0) + StringTable5.Lookup(-844712733));
    }

    private void WriteEncoding()
    {
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712714) + this.GetSourceName());
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712830) + this.GetSourceName());
    }

    private void WriteFooter()
    {
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712787));
    }

    protected internal override void OnInitialized()
    {
    }

    protected internal override void FinishGlyphs()
    {
      // The order matters: font data comes first, then the name line, the encoding vector and the
      // footer, and the output is flushed last.
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712771));
      this.WriteGlyphData();
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712626));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844751364) + this.fontName + StringTable5.Lookup(-844712622));
      this.WriteEncodingVector();
      this.WriteFooter();
      this.Output.Flush();
    }

    private void WriteGlyphData()
    {
      IList<byte[]> bufList = (IList<byte[]>) new List<byte[]>();
      // FontSplitter cuts the file into buffers no larger than this. A larger buffer throws,
      // naming the font and the limit.
      int maxSize = 31948;
      new FontSplitter(this.fontFile, bufList, maxSize).Write();
      foreach (byte[] buf in (IEnumerable<byte[]>) bufList)
      {
        if (buf.Length > maxSize)
          throw new Exception(StringTable5.Lookup(-844712580) + this.styledFont.FontName() + StringTable5.Lookup(-844712704) + maxSize.ToString());
        this.Output.k0IRmrjzFA05jSiHhq3VEjhH(StringTable5.Lookup(-844756039));
        // Each chunk goes through LineWriterStream into memory, and the result is written between
        // an opening and a closing marker.
        using (MemoryStream memoryStream = new MemoryStream())
        {
          LineWriterStream writer = new LineWriterStream(memoryStream);
          writer.Write(buf, 0, buf.Length);
          writer.Flush();
          byte[] numArray = memoryStream.ToArray();
          this.Output.Ihh5Nm8lX2woKGlNbFReuPf(numArray);
        }
        this.Output.k0IRmrjzFA05jSiHhq3VEjhH(StringTable5.Lookup(-844753855));
        this.Output.b956yzzBe5ISD0hjzTP8rl();
      }
    }

    private void WriteEncodingVector()
    {
      string name = this.fontName;
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712490));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712453));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712553));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712537));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712526));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712361));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712351));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712323));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712448) + name + StringTable5.Lookup(-844715089));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712424));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712398));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712234));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712221));
      // As in WriteGlyphTable, the count is the number of characters plus one.
      int num1 = this.Source.GetCharacters().Count + 1;
      this.Output.Q9IWNXy9dXbtZT1uZU4(num1.ToString() + StringTable5.Lookup(-844712197));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712312));
      // Sorts the source's own list in place, so later readers of GetCharacters see ascending
      // order.
      this.Source.GetCharacters().Sort();
      foreach (uint code in this.Source.GetCharacters())
      {
        int charCode = (int) code;
        string glyphname = string.Format(StringTable5.Lookup(-844712285), (object) charCode);
        string s = glyphname;
        // Codes up to 255 are written with one format, and code 160 gets a fixed line. Higher
        // codes use a different format with a name from FormatGlyphName, e.g. 65 takes the first
        // branch and 19968 the second.
        if (charCode <= (int) byte.MaxValue)
        {
          if (charCode == 160)
            this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712118));
          else
            this.Output.Q9IWNXy9dXbtZT1uZU4(string.Format(StringTable5.Lookup(-844712102), (object) glyphname, (object) s));
        }
        else
        {
          glyphname = string.Format(StringTable5.Lookup(-844712265), (object) charCode);
          s = this.FormatGlyphName(charCode);
          this.Output.Q9IWNXy9dXbtZT1uZU4(string.Format(StringTable5.Lookup(-844712262), (object) glyphname, (object) s));
        }
      }
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712087));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712071));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844712181));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844711993));
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844711993));
      // Closes the vector by writing the font name three times into one line.
      this.Output.Q9IWNXy9dXbtZT1uZU4(StringTable5.Lookup(-844711987) + name + StringTable5.Lookup(-844711981) + name + StringTable5.Lookup(-844711964) + name + StringTable5.Lookup(-844711958));
    }
  }
