/*
 * Turns a TtfFont into an XML document of font metadata and glyph outlines. The constructor builds
 * a skeleton of a doctype, a root element, a metadata element stamped with the current time and an
 * inner container. WriteHeader then adds the font element that WriteFontInfo, WriteNotdefGlyph and
 * WriteGlyphs all append to, so it has to run before them. Glyph outlines become path data
 * strings. Glyphs are named by character code from the best cmap subtable, with post table glyph
 * names as the fallback. ToXmlString serializes whatever has been written so far.
 */
using System;
using System.Xml;
using System.Text;
using System.IO;
using Aspose.Font;
using Aspose.Font.Ttf;
using Aspose.Font.Glyphs;
using Aspose.Font.RenderingPath;
using Aspose.Font.TtfTables;
using Aspose.Font.TtfCMapFormats;
internal sealed class FontXmlWriter
{
    private TtfFont font;
    private XmlDocument document;
    /// <summary>
    /// Set by CreateDocument and receives the header element.
    /// </summary>
    private XmlElement containerElement;
    /// <summary>
    /// Null until WriteHeader runs; the other Write methods append to it and fail with a null
    /// reference before that.
    /// </summary>
    private XmlElement fontElement;
    public FontXmlWriter(TtfFont font)
    {
        this.font = font;
        document = CreateDocument();
    }
    /// <summary>
    /// Can be called at any point and serializes the document as built so far.
    /// </summary>
    public string ToXmlString()
    {
        using (var writer = new StringWriter())
        {
            document.Save(writer);
            return writer.ToString();
        }
    }
    private XmlDocument CreateDocument()
    {
        XmlDocument xmlDocument = new XmlDocument();
        // The document type node is appended before the root element, which keeps it first in the
        // document.
        xmlDocument.AppendChild((XmlNode)xmlDocument.CreateDocumentType(StringDecoder.GetString(1905193744), StringDecoder.GetString(1905193615), StringDecoder.GetString(1905193641), null));
        var svgElement = xmlDocument.CreateElement(StringDecoder.GetString(1905193744), StringDecoder.GetString(1905193582));
        svgElement.SetAttribute(StringDecoder.GetString(1905194880), StringDecoder.GetString(1905194517));
        svgElement.SetAttribute(StringDecoder.GetString(1905215265), StringDecoder.GetString(1905194552));
        XmlElement metadataElement = xmlDocument.CreateElement(StringDecoder.GetString(1905194566), null);
        metadataElement.RemoveAttribute(StringDecoder.GetString(1905194493));
        // Embeds DateTime.Now in the current culture's format, so two runs on the same font give
        // different output.
        metadataElement.InnerText = string.Format(StringDecoder.GetString(1905194577), DateTime.Now.ToString());
        XmlElement innerElement = xmlDocument.CreateElement(StringDecoder.GetString(1905193758), null);
        innerElement.RemoveAllAttributes();
        xmlDocument.AppendChild((XmlNode)svgElement);
        svgElement.AppendChild((XmlNode)metadataElement);
        svgElement.AppendChild((XmlNode)innerElement);
        // Later header elements go under this inner element, not directly under the root.
        containerElement = innerElement;
        return xmlDocument;
    }
    public void WriteHeader()
    {
        var headerElement = document.CreateElement(StringDecoder.GetString(1905193765));
        headerElement.SetAttribute(StringDecoder.GetString(1905193776), FontMetricsHelper.GetFullName(font));
        // The cast drops any fraction, so an average of 512.7 becomes 512. The same attribute key
        // carries each glyph's advance width.
        var averageWidth = (ushort)GetAverageWidth(font);
        headerElement.SetAttribute(StringDecoder.GetString(1905193785), averageWidth.ToString());
        containerElement.AppendChild((XmlNode)headerElement);
        fontElement = headerElement;
    }
    /// <summary>
    /// Adds one child to the font element and fills it with metrics. Most attributes are written
    /// only when their source table is present and the value is nonzero.
    /// </summary>
    public void WriteFontInfo()
    {
        var faceElement = document.CreateElement(StringDecoder.GetString(1905193807));
        fontElement.AppendChild((XmlNode)faceElement);
        faceElement.SetAttribute(StringDecoder.GetString(1905193823), FontMetricsHelper.GetFamilyName(font));
        faceElement.SetAttribute(StringDecoder.GetString(1905194037), FontMetricsHelper.GetWeightName(font));
        faceElement.SetAttribute(StringDecoder.GetString(1905193873), font.Metrics.UnitsPerEM.ToString());
        SetFontStyle(faceElement);
        double ascender = 0;
        double descender = 0;
        FontMetricsHelper.GetAscenderDescender(font, out ascender, out descender);
        // Ascender and descender are truncated to short and left out entirely when zero.
        if (ascender != 0)
        {
            faceElement.SetAttribute(StringDecoder.GetString(1905193892), ((short)ascender).ToString());
        }

        if (descender != 0)
        {
            faceElement.SetAttribute(StringDecoder.GetString(1905193905), ((short)descender).ToString());
        }

        TtfOs2Table os2Table = font.TtfTables.Os2Table;
        if (os2Table != null)
        {
            // FontMetricsHelper.WidthToName turns the width class into a name, which is written
            // only when the class is nonzero.
            if (os2Table.USWidthClass != 0)
            {
                faceElement.SetAttribute(StringDecoder.GetString(1905193858), FontMetricsHelper.WidthToName(os2Table.USWidthClass));
            }

            // Written only if some byte is nonzero, as space-separated decimals: {2, 11, 6, 4}
            // gives "2 11 6 4".
            if (HasNonZeroByte(os2Table.Panose))
            {
                faceElement.SetAttribute(StringDecoder.GetString(1905194006), JoinBytes(os2Table.Panose));
            }

            if (os2Table.SCapHeight != default(short))
            {
                faceElement.SetAttribute(StringDecoder.GetString(1905193938), os2Table.SCapHeight.ToString());
            }
        }

        // Unlike the other metrics, this attribute is always written. It uses 1024 when there is
        // no OS/2 table or its SXHeight is zero.
        ushort xHeight = os2Table != null && os2Table.SXHeight != default(short) ? (ushort)os2Table.SXHeight : (ushort)1024;
        faceElement.SetAttribute(StringDecoder.GetString(1905193923), xHeight.ToString());
        FontBBox boundingBox = font.Metrics.FontBBox;
        // Omitted when ComparisonHelpers.IsEmptyBox reports the box as empty. Otherwise the four
        // bounds fill a format string in XMin, YMin, XMax, YMax order.
        if (!ComparisonHelpers.IsEmptyBox(boundingBox))
        {
            faceElement.SetAttribute(StringDecoder.GetString(1905194082), string.Format(StringDecoder.GetString(1905217831), boundingBox.XMin, boundingBox.YMin, boundingBox.XMax, boundingBox.YMax));
        }

        var postTable = font.TtfTables.PostTable;
        if (postTable != null)
        {
            // Each underline value is skipped when zero.
            if (postTable.UnderlineThickness != default(short))
            {
                faceElement.SetAttribute(StringDecoder.GetString(1905193955), postTable.UnderlineThickness.ToString());
            }

            if (postTable.UnderlinePosition != default(short))
            {
                faceElement.SetAttribute(StringDecoder.GetString(1905193977), postTable.UnderlinePosition.ToString());
            }
        }

        WriteUnicodeRanges(faceElement);
    }
    /// <summary>
    /// Glyph 0 gets its own element type, an advance width and a path, but no name attribute.
    /// </summary>
    public void WriteNotdefGlyph()
    {
        var glyphElement = CreateGlyphElement(true);
        fontElement.AppendChild((XmlNode)glyphElement);
        Glyph glyph = font.GetGlyphById(new GlyphUInt32Id(0));
        SetGlyphAttributes(glyphElement, glyph);
    }
    /// <summary>
    /// Post table names are a fallback, used only when there is no cmap table or the cmap pass
    /// wrote no glyph, so the two passes never both add elements.
    /// </summary>
    public void WriteGlyphs()
    {
        TtfCMapTable cmapTable = font.TtfTables.CMapTable;
        if (cmapTable != null)
        {
            if (WriteCMapGlyphs(cmapTable))
            {
                return;
            }
        }

        var postTable = font.TtfTables.PostTable;
        if (postTable != null)
        {
            WritePostGlyphs(postTable);
        }
    }
    /// <summary>
    /// OS/2 fsSelection bits 0, 6 and 9 are tested in that order, and the first set bit decides the
    /// value. If fsSelection is nonzero but none of these bits is set, no attribute is written and
    /// the font's own style is not consulted. Only a missing table or a zero fsSelection falls
    /// through to FontStyle and then the Style name.
    /// </summary>
    private void SetFontStyle(XmlElement element)
    {
        string styleAttribute = StringDecoder.GetString(1905193837);
        TtfOs2Table os2Table = font.TtfTables.Os2Table;
        if (os2Table != null)
        {
            if (os2Table.FSSelection != 0)
            {
                if (ComparisonHelpers.IsBitSet((uint)os2Table.FSSelection, (ushort)(0)))
                {
                    element.SetAttribute(styleAttribute, StringDecoder.GetString(1905194400).ToLower());
                    return;
                }
                else if (ComparisonHelpers.IsBitSet((uint)os2Table.FSSelection, (ushort)(6)))
                {
                    element.SetAttribute(styleAttribute, StringDecoder.GetString(1905194065));
                    return;
                }
                else if (ComparisonHelpers.IsBitSet((uint)os2Table.FSSelection, (ushort)(9)))
                {
                    element.SetAttribute(styleAttribute, StringDecoder.GetString(1905194379));
                    return;
                }

                return;
            }
        }

        if ((font.FontStyle & FontStyle.Italic) != 0)
        {
            element.SetAttribute(styleAttribute, StringDecoder.GetString(1905194400).ToLower());
            return;
        }
        else if (!string.IsNullOrEmpty(font.Style))
        {
            // The Style name is searched case-insensitively, and the first matching substring
            // wins.
            if (font.Style.IndexOf(StringDecoder.GetString(1905194400), StringComparison.CurrentCultureIgnoreCase) != -1)
            {
                element.SetAttribute(styleAttribute, StringDecoder.GetString(1905194400).ToLower());
            }
            else if (font.Style.IndexOf(StringDecoder.GetString(1905194379), StringComparison.CurrentCultureIgnoreCase) != -1)
            {
                element.SetAttribute(styleAttribute, StringDecoder.GetString(1905194379));
            }
        }
    }
    /// <summary>
    /// Does nothing when there are no ranges. Otherwise it writes a fixed prefix, then each range's
    /// cvb and cvc in the same number format, separated by commas with none after the last.
    /// </summary>
    private void WriteUnicodeRanges(XmlElement element)
    {
        UnicodeRange[] ranges = FontMetricsHelper.GetUnicodeRanges(font);
        if (ranges.Length != 0)
        {
            var builder = new StringBuilder(StringDecoder.GetString(1905194687));
            for (int i = 0; i < ranges.Length; i += 1)
            {
                builder.Append(string.Format(StringDecoder.GetString(1905194692), ranges[i].cvb.ToString(StringDecoder.GetString(1905194710)), ranges[i].cvc.ToString(StringDecoder.GetString(1905194710))));
                if (i != ranges.Length - 1)
                {
                    builder.Append(',');
                }
            }

            element.SetAttribute(StringDecoder.GetString(1905194017), builder.ToString());
        }
    }
    private void SetGlyphAttributes(XmlElement element, Glyph glyph)
    {
        element.SetAttribute(StringDecoder.GetString(1905193785), ((double)glyph.WidthVectorX).ToString());
        SetGlyphPath(element, glyph);
    }
    /// <summary>
    /// isUnicode chooses which of two attribute keys holds the name, so cmap characters and post
    /// table names land in different attributes.
    /// </summary>
    private void SetGlyphAttributes(XmlElement element, Glyph glyph, string name, bool isUnicode)
    {
        string nameAttribute = isUnicode ? StringDecoder.GetString(1905194338) : StringDecoder.GetString(1905194317);
        element.SetAttribute(nameAttribute, name);
        element.SetAttribute(StringDecoder.GetString(1905193785), ((double)glyph.WidthVectorX).ToString());
        SetGlyphPath(element, glyph);
    }
    private void SetGlyphPath(XmlElement element, Glyph glyph)
    {
        string pathData = BuildPathData(glyph);
        // Glyphs with no drawable segments get no path attribute.
        if (!string.IsNullOrEmpty(pathData))
        {
            element.SetAttribute(StringDecoder.GetString(1905225261), pathData);
        }
    }
    private bool WriteCMapGlyphs(TtfCMapTable cmapTable)
    {
        var written = false;
        ushort platformId, encodingId;
        bool isSymbol;
        // Only the returned subtable is used here; the symbol flag and the platform and encoding
        // ids are not read. A null result makes WriteGlyphs fall back to the post table.
        TtfCMapFormatBaseTable cmap = FontMetricsHelper.FindBestCMap(cmapTable, out isSymbol, out platformId, out encodingId);
        if (cmap == null)
        {
            return false;
        }

        // Each code gets its own element, so several codes mapped to one glyph repeat that glyph's
        // outline.
        foreach (uint code in cmap.GetAllCodes())
        {
            uint glyphIndex = cmap.GetGlyphIndex(code);
            // Codes mapped to the notdef glyph are skipped, since WriteNotdefGlyph writes that
            // glyph separately.
            if (glyphIndex != GlyphUInt32Id.NotDefId.Value)
            {
                Glyph glyph = font.GetGlyphById(new GlyphUInt32Id(glyphIndex));
                if (glyph != null)
                {
                    var glyphElement = CreateGlyphElement(false);
                    fontElement.AppendChild((XmlNode)glyphElement);
                    SetGlyphAttributes(glyphElement, glyph, EncodeCharacter(code), true);
                    if (!written)
                    {
                        written = true;
                    }
                }
            }
        }

        // True once at least one element was appended, which tells WriteGlyphs to skip the post
        // table.
        return written;
    }
    private void WritePostGlyphs(TtfPostTable postTable)
    {
        // Starts at 1 because glyph 0 is handled by WriteNotdefGlyph. Glyphs whose post name
        // equals the notdef name are skipped as well.
        for (uint glyphIndex = 1; glyphIndex < font.NumGlyphs; glyphIndex++)
        {
            string glyphName = postTable.GetGlyphName(glyphIndex);
            if (glyphName != GlyphStringId.NotDefId.Value)
            {
                Glyph glyph = font.GetGlyphById(new GlyphUInt32Id(glyphIndex));
                if (glyph != null)
                {
                    var glyphElement = CreateGlyphElement(false);
                    fontElement.AppendChild((XmlNode)glyphElement);
                    SetGlyphAttributes(glyphElement, glyph, glyphName, false);
                }
            }
        }
    }
    /// <summary>
    /// An empty array yields false.
    /// </summary>
    private static bool HasNonZeroByte(byte[] values)
    {
        for (int i = 0; i < values.Length; i++)
        {
            var value = values[i];
            if (value != 0)
            {
                return true;
            }
        }

        return false;
    }
    private static string JoinBytes(byte[] values)
    {
        var builder = new StringBuilder();
        for (int i = 0; i < values.Length; i++)
        {
            builder.Append(values[i]);
            if (i != values.Length - 1)
            {
                builder.Append(' ');
            }
        }

        return builder.ToString();
    }
    /// <summary>
    /// Prefers the OS/2 average width. Otherwise it averages the nonzero advance widths of all
    /// glyphs, which needs both the maxp and hmtx tables: advances 500, 0 and 700 give (500 + 700)
    /// / 2 = 600. With a missing table or only zero advances it returns 1000.
    /// </summary>
    private static double GetAverageWidth(TtfFont ttfFont)
    {
        int count;
        int glyphIndex;
        int total;
        TtfOs2Table os2Table = ttfFont.TtfTables.Os2Table;
        if (os2Table != null && os2Table.XAvgCharWidth != 0)
        {
            return os2Table.XAvgCharWidth;
        }

        int advanceWidth;
        TtfHmtxTable hmtxTable = ttfFont.TtfTables.HmtxTable;
        if (ttfFont.TtfTables.MaxpTable == null || hmtxTable == null)
        {
            return 1000;
        }
        else
        {
            total = 0;
            count = 0;
            for (glyphIndex = 0; glyphIndex < ttfFont.NumGlyphs; glyphIndex += 1)
            {
                advanceWidth = FontMetricsHelper.GetAdvanceWidth(ttfFont, glyphIndex);
                if (advanceWidth != 0)
                {
                    total += advanceWidth;
                    count++;
                }
            }

            if (count != 0)
            {
                return (double)total / count;
            }
            else
            {
                return 1000;
            }
        }
    }
    /// <summary>
    /// Walks the outline once and appends one command per segment. Segment types other than move,
    /// line, curve and close are skipped.
    /// </summary>
    private string BuildPathData(Glyph glyph)
    {
        var builder = new StringBuilder();
        foreach (IPathSegment segment in glyph.Path.Segments)
        {
            if (segment is MoveTo)
            {
                MoveTo moveTo = segment as MoveTo;
                // Move and line coordinates use the invariant culture, so decimal separators do
                // not depend on the machine's locale.
                builder.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, StringDecoder.GetString(1905194719), moveTo.X, moveTo.Y));
                continue;
            }

            if (segment is LineTo)
            {
                LineTo lineTo = segment as LineTo;
                builder.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, StringDecoder.GetString(1905194734), lineTo.X, lineTo.Y));
            }
            else if (segment is CurveTo)
            {
                CurveTo curveTo = segment as CurveTo;
                // Curve points are truncated to short, so 12.7 becomes 12. They are passed in X2,
                // Y2, X3, Y3, X1, Y1 order and formatted with the current culture.
                builder.Append(string.Format(StringDecoder.GetString(1905194745), (short)curveTo.X2, (short)curveTo.Y2, (short)curveTo.X3, (short)curveTo.Y3, (short)curveTo.X1, (short)curveTo.Y1));
            }
            else if (segment is ClosePath)
            {
                builder.Append('z');
            }
        }

        return builder.ToString();
    }
    /// <summary>
    /// Codes below 127 other than 38 are emitted as the character itself, control codes included.
    /// Every other code, such as 38 or 233, is written as its formatted number between a fixed
    /// prefix and suffix.
    /// </summary>
    private string EncodeCharacter(uint code)
    {
        if (IsPlainCharacter(code))
        {
            return new string((char)code, 1);
        }
        else
        {
            return StringDecoder.GetString(1905194902) + code.ToString(StringDecoder.GetString(1905194803)) + StringDecoder.GetString(1905194808);
        }
    }
    private bool IsPlainCharacter(uint code)
    {
        if (code >= 127)
        {
            return false;
        }
        else
        {
            return code != 38;
        }
    }
    /// <summary>
    /// The notdef glyph and mapped glyphs use two different element names.
    /// </summary>
    private XmlElement CreateGlyphElement(bool isNotdef)
    {
        if (isNotdef)
        {
            return document.CreateElement(StringDecoder.GetString(1905194283));
        }
        else
        {
            return document.CreateElement(StringDecoder.GetString(1905194915));
        }
    }
}
