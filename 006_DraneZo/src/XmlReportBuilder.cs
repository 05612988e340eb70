/*
 * Builds an XML document that describes an OpenTypeFont and returns it as text. The constructor
 * creates the document skeleton: a document type, a root, a description stamped with the current
 * time, and a definitions element. AddFontElement must run first, because AddFaceElement,
 * AddMissingGlyph and AddGlyphs all append to the element it stores; before that call the stored
 * element is null. Face attributes are read from several font tables and are mostly left out when
 * a value is zero or missing. Glyph elements get an advance value and path text from
 * BuildPathData. GetXml can serialize the document at any point.
 */
using System;using System.Collections;using System.Text;
using System.Xml;
using DraneZo;
internal sealed class XmlReportBuilder
{
    private OpenTypeFont font;
    private System.Xml.XmlDocument document;
    /// <summary>
    /// Set by CreateDocument. It is the parent for the font element.
    /// </summary>
    private System.Xml.XmlElement definitions;
    /// <summary>
    /// Null until AddFontElement runs. Every glyph and face element is appended here.
    /// </summary>
    private System.Xml.XmlElement fontElement;

    public XmlReportBuilder(OpenTypeFont font)
    {
        this.font = font;
        document = CreateDocument();
    }

    public System.String GetXml()
    {
        // The document is written to a StringWriter, so the result is an in-memory string and no
        // file or stream is touched.
        using (System.IO.StringWriter writer = new System.IO.StringWriter())
        {
            document.Save(writer);
            return writer.ToString();
        }
    }

    private System.Xml.XmlDocument CreateDocument()
    {
        System.Xml.XmlDocument result = new System.Xml.XmlDocument();
        // The document type node is appended before the root, because XmlDocument requires a
        // document type to come before the document element.
        result.AppendChild(result.CreateDocumentType(StringDecoder2.GetString(1580724941), StringDecoder2.GetString(1580467636), StringDecoder2.GetString(1580467290), (System.String)null));
        XmlElement root = result.CreateElement(StringDecoder2.GetString(1580724941), StringDecoder2.GetString(1580722650));
        root.SetAttribute(StringDecoder2.GetString(1580466284), StringDecoder2.GetString(1580467876));
        root.SetAttribute(StringDecoder2.GetString(1580670036), StringDecoder2.GetString(1580466497));
        XmlElement description = result.CreateElement(StringDecoder2.GetString(1580670177), (System.String)null);
        description.RemoveAttribute(StringDecoder2.GetString(1580712287));
        // The description text comes from DateTime.Now in current-culture form, so two runs on the
        // same font give different XML.
        description.InnerText = System.String.Format(StringDecoder2.GetString(1580466523), System.DateTime.Now.ToString());
        XmlElement defs = result.CreateElement(StringDecoder2.GetString(1580467251), (System.String)null);
        defs.RemoveAllAttributes();
        result.AppendChild(root);
        root.AppendChild(description);
        root.AppendChild(defs);
        // Kept so that AddFontElement can append the font element under definitions.
        definitions = defs;
        return result;
    }

    public void AddFontElement()
    {
        XmlElement element = document.CreateElement(StringDecoder2.GetString(1580697201));
        element.SetAttribute(StringDecoder2.GetString(1580718051), CellHelper.dics(font));
        // The default advance is truncated by the UInt16 cast. For example, an average of 556.7 is
        // written as 556.
        UInt16 advance = ((UInt16)(GetDefaultAdvance(font)));
        element.SetAttribute(StringDecoder2.GetString(1580467396), advance.ToString());
        definitions.AppendChild(element);
        fontElement = element;
    }

    public void AddFaceElement()
    {
        XmlElement face = document.CreateElement(StringDecoder2.GetString(1580467414));
        fontElement.AppendChild(face);
        face.SetAttribute(StringDecoder2.GetString(1580726268), CellHelper.dict(font));
        face.SetAttribute(StringDecoder2.GetString(1580726202), CellHelper.GetLanguageTag(font));
        System.UInt32 fontSetValue = font.FontSet().__n2491c46f2ae65192ad0a5db5();
        face.SetAttribute(StringDecoder2.GetString(1580467430), fontSetValue.ToString());
        SetStyleAttribute(face);
        EncryptionContext metrics;
        BoundingBox2 bounds;
        StringTable6 names;
        System.Int16 value;
        System.Double first = default(System.Double);
        System.Double second = default(System.Double);
        // Each axis bound is written only when it is nonzero, truncated to Int16. For example,
        // -212.8 becomes -212.
        CellHelper.GetAxisBounds(font, out first, out second);
        if (first != 0d)
        {
            value = ((System.Int16)(first));
            face.SetAttribute(StringDecoder2.GetString(1580467443), value.ToString());
        }
        if (second != 0d)
        {
            value = ((System.Int16)(second));
            face.SetAttribute(StringDecoder2.GetString(1580467334), value.ToString());
        }
        metrics = font.GetTables().eddv();
        if (metrics != null)
        {
            if (metrics.GetRoundCount() != 0)
            {
                face.SetAttribute(StringDecoder2.GetString(1580655372), CellHelper.GetSizeName(metrics.GetRoundCount()));
            }
            // The key buffer is written only when at least one byte is nonzero, as space-separated
            // decimal values.
            if (HasNonZero(metrics.GetKeyBuffer()))
            {
                face.SetAttribute(StringDecoder2.GetString(1580468065), JoinBytes(metrics.GetKeyBuffer()));
            }
            if (metrics.GetExtraOffset() != 0)
            {
                value = metrics.GetExtraOffset();
                face.SetAttribute(StringDecoder2.GetString(1580467365), value.ToString());
            }
        }
        // Falls back to 1024 when the metrics table is missing or its extra scale is zero.
        System.UInt16 scale = metrics != null && metrics.GetExtraScale() != 0 ? ((System.UInt16)(metrics.GetExtraScale())) : ((System.UInt16)(1024));
        face.SetAttribute(StringDecoder2.GetString(1580467348), scale.ToString());
        bounds = font.FontSet().__nf0595af6786964ea70a32d4c();
        // All four bound values are written through one format string, and only when the box is
        // not empty.
        if (!ValueHelpers2.IsEmptyValue(bounds))
        {
            face.SetAttribute(StringDecoder2.GetString(1580467988), System.String.Format(StringDecoder2.GetString(1580591032), new Object[]{bounds.GetMinX(), bounds.GetMinY(), bounds.GetMaxX(), bounds.GetMaxY()}));
        }
        // The same name table lookup is also used later by AddGlyphs when no mapped glyphs are
        // added.
        names = font.GetTables().eddj();
        if (names != null)
        {
            if (names.GetTop() != 0)
            {
                value = names.GetTop();
                face.SetAttribute(StringDecoder2.GetString(1580467380), value.ToString());
            }
            if (names.GetLeft() != 0)
            {
                value = names.GetLeft();
                face.SetAttribute(StringDecoder2.GetString(1580468062), value.ToString());
            }
        }
        SetRangesAttribute(face);
    }

    public void AddMissingGlyph()
    {
        // Adds the missing-glyph element, using glyph id 0 for its outline and advance.
        XmlElement glyph = CreateGlyphElement(true);
        fontElement.AppendChild(glyph);
        ShapeContainer shape = font.__nd04cf4932fefe935aafe3d7d(new SymbolKey(((System.UInt32)(0))));
        WriteGlyph(glyph, shape);
    }

    /// <summary>
    /// Mapped glyphs are preferred. Named glyphs are added only when the lookup table is absent or
    /// AddMappedGlyphs added nothing.
    /// </summary>
    public void AddGlyphs()
    {
        LookupTable4 table = font.GetTables().eddd();
        if (table != null)
        {
            if (AddMappedGlyphs(table))
            {
                return;
            }
        }
        StringTable6 names = font.GetTables().eddj();
        if (names != null)
        {
            AddNamedGlyphs(names);
        }
    }

    /// <summary>
    /// Bits 0, 6 and 9 of the metrics flags are tested in that order, and the first bit set wins.
    /// For example, flags 0x41 have bits 0 and 6 set, so the bit-0 value is used. Nonzero flags
    /// with none of these bits set return without any attribute. The Symbolic-kind and
    /// title-substring fallbacks run only when the metrics table is missing or its flags are zero,
    /// and they write under a different attribute key than the flag branches.
    /// </summary>
    private void SetStyleAttribute(XmlElement element)
    {
        System.String attributeName = StringDecoder2.GetString(1580726174);
        EncryptionContext metrics = font.GetTables().eddv();
        if (metrics != null)
        {
            if (metrics.GetFlags() != 0)
            {
                if (ValueHelpers2.IsBitSet(((System.UInt32)(metrics.GetFlags())), ((System.UInt16)(0))))
                {
                    element.SetAttribute(attributeName, StringDecoder2.GetString(1580665426).ToLower());
                    return;
                }
                if (ValueHelpers2.IsBitSet(((System.UInt32)(metrics.GetFlags())), ((System.UInt16)(6))))
                {
                    element.SetAttribute(attributeName, StringDecoder2.GetString(1580671978));
                    return;
                }
                if (ValueHelpers2.IsBitSet(((System.UInt32)(metrics.GetFlags())), ((System.UInt16)(9))))
                {
                    element.SetAttribute(attributeName, StringDecoder2.GetString(1580669411));
                    return;
                }
                return;
            }
        }
        if ((font.Kind() & ElementKind6.Symbolic) != 0)
        {
            element.SetAttribute(StringDecoder2.GetString(1580467443), StringDecoder2.GetString(1580665426).ToLower());
            return;
        }
        if (!System.String.IsNullOrEmpty(font.Title()))
        {
            if (font.Title().IndexOf(StringDecoder2.GetString(1580665426), System.StringComparison.CurrentCultureIgnoreCase) != -1)
            {
                element.SetAttribute(StringDecoder2.GetString(1580467443), StringDecoder2.GetString(1580665426).ToLower());
                return;
            }
            if (font.Title().IndexOf(StringDecoder2.GetString(1580669411), System.StringComparison.CurrentCultureIgnoreCase) != -1)
            {
                element.SetAttribute(StringDecoder2.GetString(1580467443), StringDecoder2.GetString(1580669411));
                return;
            }
        }
    }

    private void SetRangesAttribute(XmlElement element)
    {
        // Nothing is written when the font has no blocks. Otherwise a prefix is followed by each
        // block's start and end, both formatted with the same specifier and joined by commas. For
        // example, three blocks give two commas and no trailing comma.
        UnicodeBlock[] blocks = CellHelper.GetZones(font);
        if (blocks.Length != 0)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder(StringDecoder2.GetString(1580466490));
            for (Int32 i = 0;i < blocks.Length;i++)
            {
                builder.Append(System.String.Format(StringDecoder2.GetString(1580466637), ((Object)(blocks[i].grdi.ToString(StringDecoder2.GetString(1580669079))))
                ,((Object)(blocks[i].rangeEnd.ToString(StringDecoder2.GetString(1580669079))))));
                if (i != blocks.Length - 1)
                {
                    builder.Append(',');
                }
            }
            element.SetAttribute(StringDecoder2.GetString(1580468086), builder.ToString());
        }
    }

    private void WriteGlyph(XmlElement element, ShapeContainer shape)
    {
        // The advance is the shape's X offset, written with default double formatting, which
        // follows the current culture.
        System.Double advance = shape.GetOffsetX();
        element.SetAttribute(StringDecoder2.GetString(1580467396), advance.ToString());
        WritePath(element, shape);
    }

    private void WriteGlyph(XmlElement element, ShapeContainer shape, System.String text, System.Boolean isCharacter)
    {
        // The text goes under one of two attribute names: one for character codes and one for
        // glyph names.
        System.String attributeName = isCharacter ? StringDecoder2.GetString(1580467732) : StringDecoder2.GetString(1580467717);
        element.SetAttribute(attributeName, text);
        System.Double advance = shape.GetOffsetX();
        element.SetAttribute(StringDecoder2.GetString(1580467396), advance.ToString());
        WritePath(element, shape);
    }

    private void WritePath(XmlElement element, ShapeContainer shape)
    {
        System.String path = BuildPathData(shape);
        // Shapes with no path text, such as those without segments, get no path attribute at all.
        if (!System.String.IsNullOrEmpty(path))
        {
            element.SetAttribute(StringDecoder2.GetString(1580565523), path);
        }
    }

    private System.Boolean AddMappedGlyphs(LookupTable4 table)
    {
        System.Boolean added = false;
        ComponentRecord2 record;
        System.UInt32 glyphId;
        ShapeContainer shape;
        XmlElement glyph;
        System.Collections.Generic.List<uint> codes;
        System.Boolean found;
        System.UInt16 first;
        System.UInt16 second;
        // Returns false right away when no matching record is found, which lets AddGlyphs fall
        // back to named glyphs.
        record = CellHelper.FindMatchingRule(table, out found, out first, out second);
        if (record == null)
        {
            return false;
        }
        codes = record.GetOffsets();
        foreach (System.UInt32 code in codes)
        {
            glyphId = record.Translate(code);
            // Codes that translate to the empty symbol key's raw value are skipped, as are glyph
            // ids with no shape. The result is true once at least one glyph element has been
            // appended.
            if (glyphId != SymbolKey.GetEmpty().GetRawValue())
            {
                shape = font.__nd04cf4932fefe935aafe3d7d(new SymbolKey(glyphId));
                if (shape != null)
                {
                    glyph = CreateGlyphElement(false);
                    fontElement.AppendChild(glyph);
                    WriteGlyph(glyph, shape, GetCharName(code), true);
                    if (!added)
                    {
                        added = true;
                    }
                }
            }
        }
        return added;
    }

    private void AddNamedGlyphs(StringTable6 names)
    {
        // Starts at index 1, because glyph 0 is written by AddMissingGlyph, and stops before
        // Depth(). Names equal to the empty label's text are skipped.
        for (System.UInt32 index = 1; index < font.Depth(); index++)
        {
            System.String name = names.NameAt(index);
            if (name != LabelValue2.GetEmptyInstance().GetText())
            {
                ShapeContainer shape = font.__nd04cf4932fefe935aafe3d7d(new SymbolKey(index));
                if (shape != null)
                {
                    XmlElement glyph = CreateGlyphElement(false);
                    fontElement.AppendChild(glyph);
                    WriteGlyph(glyph, shape, name, false);
                }
            }
        }
    }

    /// <summary>
    /// Returns false for an empty array as well as for an all-zero array.
    /// </summary>
    private static System.Boolean HasNonZero(System.Byte[] bytes)
    {
        foreach (System.Byte value in bytes)
        {
            if (value != 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// For example, bytes {1, 0, 12} give "1 0 12".
    /// </summary>
    private static System.String JoinBytes(System.Byte[] bytes)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        for (Int32 i = 0;i < bytes.Length;i++)
        {
            builder.Append(((Object)(bytes[i])));
            if (i != bytes.Length - 1)
            {
                builder.Append(' ');
            }
            continue;
        }
        return builder.ToString();
    }

    /// <summary>
    /// Order of choice: a nonzero secondary scale from the metrics table, then 1000 when either
    /// table is missing, then the mean of the nonzero cell values over indices 0 to Depth()-1. For
    /// example, cells 500, 0 and 700 give 1200 / 2 = 600. When every cell is zero, the result is
    /// 1000.
    /// </summary>
    private static System.Double GetDefaultAdvance(OpenTypeFont font)
    {
        EncryptionContext metrics = font.GetTables().eddv();
        if (metrics != null && metrics.GetSecondaryScale() != 0)
        {
            return metrics.GetSecondaryScale();
        }
        PairTable pairs = font.GetTables().eddh();
        if (font.GetTables().edcx() == null || pairs == null)
        {
            return 1000;
        }
        System.Int32 total = 0;
        System.Int32 count = 0;
        for (Int32 i = 0;i < font.Depth();i++)
        {
            System.Int32 width = CellHelper.ReadCellIndex(font, i);
            if (width != 0)
            {
                total += width;
                count++;
            }
        }
        if (count != 0)
        {
            return ((System.Double)(total)) / ((System.Double)(count));
        }
        return 1000;
    }

    private System.String BuildPathData(ShapeContainer shape)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        // Segment types are tested in this order, and each segment is handled by the first type it
        // matches. A Point2D adds a 'z', and segments of any other type add nothing.
        foreach (ICloneableVector segment in shape.GetGeometry().fmga())
        {
            if (segment is Point2D3)
            {
                Point2D3 point = (Point2D3)((System.Object)segment);
                builder.Append(System.String.Format(StringDecoder2.GetString(1580466627), ((Object)(point.GetX()))
                ,((Object)(point.GetY()))));
            }
            else if (segment is Point2D2)
            {
                Point2D2 point = (Point2D2)((System.Object)segment);
                builder.Append(System.String.Format(StringDecoder2.GetString(1580466640), ((Object)(point.GetX()))
                ,((Object)(point.GetY()))));
            }
            else if (segment is Transform2D)
            {
                Transform2D curve = (Transform2D)((System.Object)segment);
                // All six curve coordinates are truncated to Int16 before formatting.
                builder.Append(System.String.Format(StringDecoder2.GetString(1580466657), new Object[]{((System.Int16)(curve.bpvl()))
                ,((System.Int16)(curve.bpvn()))
                ,((System.Int16)(curve.bpvp()))
                ,((System.Int16)(curve.bpvr()))
                ,((System.Int16)(curve.bpvh()))
                ,((System.Int16)(curve.bpvj()))
                }));
            }
            else if (segment is Point2D)
            {
                builder.Append('z');
            }
        }
        return builder.ToString();
    }

    private System.String GetCharName(System.UInt32 code)
    {
        // Codes below 127 other than '&' become that single character; this includes control codes
        // below 32. For example, 65 gives "A". Any other code is wrapped as prefix + formatted
        // code + suffix.
        if (IsPlainChar(code))
        {
            return new System.String((System.Char)code, 1);
        }
        return StringDecoder2.GetString(1580466302) + code.ToString(StringDecoder2.GetString(1580466581)) + StringDecoder2.GetString(1580697006);
    }

    private System.Boolean IsPlainChar(System.UInt32 code)
    {
        if (code >= 127)
        {
            return false;
        }
        return code != '&';
    }

    /// <summary>
    /// True selects the missing-glyph element name; false selects the ordinary glyph element name.
    /// </summary>
    private System.Xml.XmlElement CreateGlyphElement(System.Boolean isMissing)
    {
        if (isMissing)
        {
            return document.CreateElement(StringDecoder2.GetString(1580467823));
        }
        return document.CreateElement(StringDecoder2.GetString(1580466189));
    }
}
