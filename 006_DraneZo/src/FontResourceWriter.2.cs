/*
 * Writes one font as a set of objects through a DataSession: an entry in the font dictionary, a
 * descriptor dictionary, an extra text stream of code-to-Unicode ranges for composite fonts, and
 * the embedded font file. The constructor resolves a StyledFont and its CmapLookup once, and every
 * later write method reads those fields. Each object name is GetResourceName() plus a fixed lookup
 * suffix, so the names interned in WriteFontDictionary and WriteFontDescriptor match the names
 * under which WriteFontObjects and WriteFontFile create the objects. The font file is written
 * last, from FinishDocument, after the base class has finished.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

#nullable disable
internal sealed class FontResourceWriter : FontWriterBase
{
  /// <summary>
  /// Raw font bytes from the caller; WriteFontFile passes them with styledFont to
  /// FontPatcher.GetFontBytes and embeds the bytes that call returns.
  /// </summary>
  private byte[] fileContents;
  internal FontInstance font;
  private StyledFont styledFont;
  /// <summary>
  /// Used only by composite fonts, to write the code ranges in WriteFontProgram.
  /// </summary>
  private CmapLookup cmap;

  public FontResourceWriter(DataSession pdfDocumentBase,
    string resourceName,
    byte[] fileContents,
    ProjectSink innerAttachmentList,
    ConfigSection createPartsStrategy,
    FontInstance innerFont)
    : base(pdfDocumentBase, resourceName, innerAttachmentList, createPartsStrategy)
  {
    this.fileContents = fileContents;
    this.font = innerFont;
    // styledFont must be set before the next two lines, because the cmap lookup needs both the
    // styled font and its context.
    this.styledFont = FontPatcher.GetOrCreateFont(innerFont);
    FontContext context = this.styledFont.Font().GetContext();
    this.cmap = FontPatcher.GetCmapTable(this.styledFont, context);
  }

  protected internal override void BeginDocument()
  {
    base.BeginDocument();
  }

  protected internal override void BuildGlyphMap()
  {
    // With a fallback, the 256-slot tables come from this instance's own code mappings; slots that
    // no mapping fills keep char 0 and the default name repeated on the next lines.
    if (this.font.GetFallback() != null)
    {
      this.glyphCodes = new char[256];
      this.glyphNames = Enumerable.Repeat(StringTable5.Lookup(-844715107), 256).ToArray();
      Dictionary<string, CodeMapping> mappings = this.font.GetCodeMappings();
      foreach (string key in mappings.Keys)
      {
        // The cast goes through object, so a mapping that is not a GlyphCode throws
        // InvalidCastException here.
        GlyphCode glyphCode = (GlyphCode) (object) mappings[key];
        // Only codes 0 through 254 are stored. For example, code 65 puts char 65 and its key at
        // index 65. If two keys share a code, the key enumerated later keeps the name slot.
        if ((int) glyphCode.GetCode() < (int) byte.MaxValue)
        {
          this.glyphCodes[(int) glyphCode.GetCode()] = (char) glyphCode.GetCode();
          this.glyphNames[(int) glyphCode.GetCode()] = key;
        }
      }
    }
    else
      base.BuildGlyphMap();
  }

  protected internal override void WriteFontDictionary(ScopedLogger obj)
  {
    // The font is referenced by GetName(). A second reference is added only for composite fonts.
    obj.Write(StringTable5.Lookup(-845039071), this.session.CreateReference(this.GetName()));
    if (this.IsComposite())
      obj.Write(StringTable5.Lookup(-844877449), this.session.CreateReference(StringTable5.Lookup(-845039054)));
    // These interned names link the dictionary entries to the objects that WriteFontObjects later
    // creates under the same suffixes.
    obj.Write(StringTable5.Lookup(-845038900), this.session.Intern(this.GetResourceName() + StringTable5.Lookup(-845038900)));
    if (!this.IsComposite())
      return;
    obj.Write(StringTable5.Lookup(-845038873), this.session.Intern(this.GetResourceName() + StringTable5.Lookup(-845038873)));
  }

  protected internal override void WriteFontObjects()
  {
    // The descriptor is written for every font. The range stream is written only when the font is
    // composite, matching the entry added in WriteFontDictionary.
    FontResourceWriter.WriteFontDescriptor(this.session, this.GetResourceName(), this.styledFont, this.GetName(), this.GetBoundingBox());
    if (!this.IsComposite())
      return;
    FontResourceWriter.WriteFontProgram(this.session, this.GetResourceName(), this.cmap);
  }

  internal static void WriteFontDescriptor(
    DataSession pdfDocumentBase,
    string resourceName,
    StyledFont innerFont,
    string fontName,
    RectangleF bbox)
  {
    // The dictionary is released only after every entry below has been written, and its final
    // entry names the stream that WriteFontFile creates.
    ScopedLogger descriptor = pdfDocumentBase.CreateDictionary(resourceName + StringTable5.Lookup(-845038900));
    descriptor.Write(StringTable5.Lookup(-844737472), pdfDocumentBase.CreateReference(StringTable5.Lookup(-845038900)));
    descriptor.Write(StringTable5.Lookup(-845038857), (double) innerFont.Ascent());
    descriptor.Write(StringTable5.Lookup(-845038854), (double) innerFont.Descent());
    descriptor.Write(StringTable5.Lookup(-844877483), pdfDocumentBase.CreateReference(fontName));
    descriptor.Write(StringTable5.Lookup(-845038964), FontResourceWriter.ComputeFontFlags(innerFont.Font()));
    descriptor.Write(StringTable5.Lookup(-844778982), innerFont.Font().GetPostScriptName());
    descriptor.Write(StringTable5.Lookup(-844877334), (double) innerFont.Font().GetItalicAngle());
    descriptor.Write(StringTable5.Lookup(-845038960), 80);
    // The rectangle is converted from origin and size to corner coordinates. For example, X=0,
    // Y=-200, W=1000, H=1100 becomes [0, -200, 1000, 900].
    descriptor.Write(StringTable5.Lookup(-844877500), new double[]
    {
      bbox.X,
      bbox.Y,
      bbox.X + bbox.Width,
      bbox.Y + bbox.Height
    });
    descriptor.Write(StringTable5.Lookup(-845038940), pdfDocumentBase.Intern(resourceName + StringTable5.Lookup(-845038940)));
    pdfDocumentBase.Release(descriptor);
  }

  internal static void WriteFontProgram(DataSession pdfDocumentBase, string resourceName, CmapLookup ttInfo)
  {
    PdfContentWriter stream = pdfDocumentBase.ExecuteQuery(resourceName + StringTable5.Lookup(-845038873), new string[2]
    {
      StringTable5.Lookup(-845047689),
      StringTable5.Lookup(-845047685)
    });
    // The stream text is exactly this sequence: fixed header lines, then the ranges from
    // WriteCodeRanges, then fixed closing lines.
    stream.WriteLine(StringTable5.Lookup(-844712490));
    stream.WriteLine(StringTable5.Lookup(-844712453));
    stream.WriteLine(StringTable5.Lookup(-844712553));
    stream.WriteLine(StringTable5.Lookup(-844712537));
    stream.WriteLine(StringTable5.Lookup(-844712526));
    stream.WriteLine(StringTable5.Lookup(-844712361));
    stream.WriteLine(StringTable5.Lookup(-844712351));
    stream.WriteLine(StringTable5.Lookup(-844712323));
    stream.WriteLine(StringTable5.Lookup(-845090191));
    stream.WriteLine(StringTable5.Lookup(-845090279));
    stream.WriteLine(StringTable5.Lookup(-844712398));
    stream.WriteLine(StringTable5.Lookup(-845038924));
    stream.WriteLine(StringTable5.Lookup(-844712221));
    FontResourceWriter.WriteCodeRanges(stream, ttInfo);
    stream.WriteLine(StringTable5.Lookup(-844712071));
    stream.WriteLine(StringTable5.Lookup(-844712181));
    stream.WriteLine(StringTable5.Lookup(-844711993));
    stream.WriteLine(StringTable5.Lookup(-844711993));
    pdfDocumentBase.Release(stream);
  }

  private static void WriteCodeRanges(PdfContentWriter writer, CmapLookup ttInfo)
  {
    GlyphRangeInfo ranges = FontPatcher.BuildCharWidths(ttInfo, true);
    // The count line comes before the entries and is taken from the same ranges object the loop
    // walks, so the two always agree.
    writer.WriteLine(string.Format(StringTable5.Lookup(-845090253), (object) Conversions.ToInvariantString(ranges.Count())));
    for (int index = 0; index < ranges.Count(); ++index)
    {
      int num1 = ranges.GetCode(index);
      int num2 = (int) ranges.GetUnicode(index);
      // Each line pairs the code at an index with the Unicode value at the same index, formatted
      // with the K and M patterns.
      writer.WriteLine(string.Format(StringTable5.Lookup(-844712102), (object) Conversions.FormatIntWithPatternK(num1), (object) Conversions.FormatIntWithPatternM(num2)));
    }
    writer.WriteLine(StringTable5.Lookup(-844712087));
  }

  /// <summary>
  /// Empty override, so nothing is written at this step.
  /// </summary>
  protected internal override void Flush(IValueFormatter prod)
  {
  }

  protected internal override void FinishDocument()
  {
    base.FinishDocument();
    // The font file is written only after base.FinishDocument has completed.
    this.WriteFontFile();
  }

  private void WriteFontFile()
  {
    byte[] fileContents = FontPatcher.GetFontBytes(this.styledFont, this.fileContents);
    PdfContentWriter ttf = this.session.ExecuteQuery(this.GetResourceName() + StringTable5.Lookup(-845038940), new string[2]
    {
      StringTable5.Lookup(-845047689),
      StringTable5.Lookup(-845047685)
    });
    // The length entry points at a name interned now, and the value is bound to that name only
    // after the stream is released.
    ttf.Write(StringTable5.Lookup(-845038779), this.session.Intern(ttf.Prefix() + StringTable5.Lookup(-845038761)));
    ttf.WriteBytes(fileContents);
    this.session.Release(ttf);
    // The bound value is the size of the patched bytes, not of fileContents. For example, 40,000
    // returned bytes bind 40000.
    this.session.Bind(ttf.Prefix() + StringTable5.Lookup(-845038761), fileContents.Length);
  }

  /// <summary>
  /// Empty override, so this writer draws no glyph outlines.
  /// </summary>
  protected internal override void DrawPath(
    string text,
    GraphicsPath xformPath,
    GlyphInfo fnt)
  {
  }

  protected internal override string FormatName() => StringTable5.Lookup(-844715431);

  internal static int ComputeFontFlags(FontData2 fontParams)
  {
    // Bit 32 is always set, 64 is added for italic and 262144 for bold. For example, bold italic
    // gives 32|64|262144 = 262240.
    return 32 | ((fontParams.GetStyle() & FontStyle.Italic) != 0 ? 64 : 0) | ((fontParams.GetStyle() & FontStyle.Bold) != 0 ? 262144 : 0);
  }
}
