/*
 * Holds three internal types. RecordBlock reads and writes a header followed by a block of
 * records, checking the header against a default template on read and rewriting the header with
 * its final length on write. CodeTables2 maps each CodeTableKind to one of its static byte tables
 * and throws for any kind it does not list. TextAttributesOperator collects font, size, symbol-set
 * and writing-mode attributes, applies either the writing mode or a scaled font to the render
 * context, and writes the attributes back out before its operator code.
 */
using System;
using System.IO;
using Aspose.Pcl.Creader.Attr;

/// <exclude />
internal sealed class RecordBlock : RecordBase {
    /// <summary>
    /// Built during ReadBody from the counts in the header. WriteBody reads its record count to
    /// fill the header.
    /// </summary>
    private RecordBlock2 extent;
    private PackedHeaderRecord header = new PackedHeaderRecord();
    internal RecordBlock2 GetExtent() {
        return extent;
    }
    internal void SetExtent(RecordBlock2 value) {
        extent = value;
    }
    internal PackedHeaderRecord GetHeader() {
        return header;
    }
    internal void SetHeader(PackedHeaderRecord value) {
        header = value;
    }
    /// <summary>
    /// ReadBody uses this template to check input and WriteBody uses it to build output, so
    /// changing either of its two settings changes what is accepted and what is written.
    /// </summary>
    public static ConfigBuilder CreateDefaultHeader() {
        ConfigBuilder builder = new ConfigBuilder();
        builder.dklr(3);
        builder.dklq(0xf00b);
        return builder;
    }
    protected override void ReadBody(BinaryReader reader) {
        // The input must match the default template before anything else is read. Otherwise a
        // FormatException stops the read.
        if (!ConfigBuilder.dkls(CreateDefaultHeader(), reader)) {
            throw new FormatException(StringTable5.Lookup(-843758652));
        }

        GetHeader().__ncc97784028a2a2ffc65b1930(reader);
        // The extent is sized from the header's payload and kind, both cast to int, so the header
        // must be read before the extent.
        SetExtent(new RecordBlock2((int)GetHeader().GetPayload(), (int)GetHeader().GetKind()));
        GetExtent().__ncc97784028a2a2ffc65b1930(reader);
    }
    protected override void WriteBody(BinaryWriter writer) {
        // The header is rebuilt from the template on every write, so any header that was read
        // earlier is not reused.
        SetHeader(CreateDefaultHeader().dklt());
        // The kind field carries the record count cast to short, so a count above 32767 does not
        // fit.
        GetHeader().SetKind((short)GetExtent().GetRecords().Count);
        // The header is written once as a placeholder, then the extent. The writer seeks back,
        // rewrites the header with the real length and returns to the end. This requires a
        // seekable stream.
        long start = writer.BaseStream.Position;
        GetHeader().__ne615c8d6406eccdde53b4a9c(writer);
        GetExtent().__ne615c8d6406eccdde53b4a9c(writer);
        long end = writer.BaseStream.Position;
        writer.BaseStream.Position = start;
        // The payload excludes the first 8 bytes written from start. For example, start 100 and
        // end 160 give 60 - 8 = 52.
        GetHeader().SetPayload(end - start - 8L);
        GetHeader().__ne615c8d6406eccdde53b4a9c(writer);
        // Restoring the end position lets the caller keep writing after the block instead of over
        // it.
        writer.BaseStream.Position = end;
    }
}

/// <exclude />
internal static class CodeTables2 {
    /// <summary>
    /// Each byte table has a matching length field next to it.
    /// </summary>
    public static readonly byte[] CodeTable00Bytes;
    public static readonly int CodeTable00Length;
    public static readonly byte[] CodeTable01Bytes;
    public static readonly int CodeTable01Length;
    public static readonly byte[] CodeTable02Bytes;
    public static readonly int CodeTable02Length;
    public static readonly byte[] CodeTable03Bytes;
    public static readonly int CodeTable03Length;
    public static readonly byte[] CodeTable04Bytes;
    public static readonly int CodeTable04Length;
    public static readonly byte[] CodeTable05Bytes;
    public static readonly int CodeTable05Length;
    public static readonly byte[] CodeTable06Bytes;
    public static readonly int CodeTable06Length;
    public static readonly byte[] CodeTable07Bytes;
    public static readonly int CodeTable07Length;
    public static readonly byte[] CodeTable08Bytes;
    public static readonly int CodeTable08Length;
    public static readonly byte[] CodeTable09Bytes;
    public static readonly int CodeTable09Length;
    public static readonly byte[] CodeTable10Bytes;
    public static readonly int CodeTable10Length;
    public static readonly byte[] CodeTable11Bytes;
    public static readonly int CodeTable11Length;
    public static readonly byte[] CodeTable12Bytes;
    public static readonly int CodeTable12Length;
    public static readonly byte[] CodeTable13Bytes;
    public static readonly int CodeTable13Length;
    public static readonly byte[] CodeTable14Bytes;
    public static readonly int CodeTable14Length;
    public static readonly byte[] CodeTable15Bytes;
    public static readonly int CodeTable15Length;
    public static readonly byte[] CodeTable16Bytes;
    public static readonly int CodeTable16Length;
    public static readonly byte[] CodeTable17Bytes;
    public static readonly int CodeTable17Length;
    public static readonly byte[] CodeTable18Bytes;
    public static readonly int CodeTable18Length;
    public static readonly byte[] CodeTable19Bytes;
    public static readonly int CodeTable19Length;
    public static readonly byte[] CodeTable20Bytes;
    public static readonly int CodeTable20Length;
    public static readonly byte[] CodeTable21Bytes;
    public static readonly int CodeTable21Length;
    public static readonly byte[] CodeTable22Bytes;
    public static readonly int CodeTable22Length;
    public static readonly byte[] CodeTable23Bytes;
    public static readonly int CodeTable23Length;
    public static readonly byte[] CodeTable24Bytes;
    public static readonly int CodeTable24Length;
    public static readonly byte[] CodeTable25Bytes;
    public static readonly int CodeTable25Length;
    public static readonly byte[] CodeTable26Bytes;
    public static readonly int CodeTable26Length;
    public static readonly byte[] CodeTable27Bytes;
    public static readonly int CodeTable27Length;
    /// <summary>
    /// Kind names do not follow table numbers. Entry11 returns CodeTable20Bytes and Entry12 returns
    /// CodeTable11Bytes, so this switch is the only mapping and must be edited together with the
    /// enum.
    /// </summary>
    public static byte[] GetCodeTable(CodeTableKind kind) {
        switch (kind) {
            case CodeTableKind.Entry00:
                return CodeTable00Bytes;
            case CodeTableKind.Entry01:
                return CodeTable01Bytes;
            case CodeTableKind.Entry06:
                return CodeTable06Bytes;
            case CodeTableKind.Entry04:
                return CodeTable04Bytes;
            case CodeTableKind.Entry05:
                return CodeTable05Bytes;
            case CodeTableKind.Entry03:
                return CodeTable03Bytes;
            case CodeTableKind.Entry02:
                return CodeTable02Bytes;
            case CodeTableKind.Entry07:
                return CodeTable07Bytes;
            case CodeTableKind.Entry08:
                return CodeTable08Bytes;
            case CodeTableKind.Entry09:
                return CodeTable09Bytes;
            case CodeTableKind.Entry10:
                return CodeTable10Bytes;
            case CodeTableKind.Entry12:
                return CodeTable11Bytes;
            case CodeTableKind.Entry13:
                return CodeTable12Bytes;
            case CodeTableKind.Entry14:
                return CodeTable13Bytes;
            case CodeTableKind.Entry15:
                return CodeTable14Bytes;
            case CodeTableKind.Entry16:
                return CodeTable15Bytes;
            case CodeTableKind.Entry11:
                return CodeTable20Bytes;
            case CodeTableKind.Entry17:
                return CodeTable21Bytes;
            case CodeTableKind.Entry18:
                return CodeTable22Bytes;
            case CodeTableKind.Entry19:
                return CodeTable23Bytes;
            case CodeTableKind.Entry20:
                return CodeTable24Bytes;
            case CodeTableKind.Entry21:
                return CodeTable25Bytes;
            case CodeTableKind.Entry22:
                return CodeTable26Bytes;
            case CodeTableKind.Entry23:
                return CodeTable27Bytes;
        }

        // Any kind without a case above ends here with a generic Exception.
        throw new Exception(StringTable5.Lookup(-844470540));
    }
}

/// <exclude />
internal sealed class TextAttributesOperator : AttributeValue2 {
    /// <summary>
    /// All four are set by VisitNode or the setters. ApplyEntry reads fontName, charSize and
    /// writingMode.
    /// </summary>
    private Attribute3 fontName;
    private Attribute3 charSize;
    private Attribute3 symbolSet;
    private Attribute3 writingMode;
    public override void ApplyEntry(RenderContext2 context) {
        float size;
        TextAttributeSet attributes;
        string name;
        FontMetrics font;
        // A writing mode takes priority. When it is present, its text without the first character
        // is parsed and applied, and font settings are skipped.
        if (writingMode != null) {
            string text = AttributeValue2.GetStringValue(writingMode);
            attributes = new TextAttributeSet();
            attributes.Parse(text.Substring(1));
            attributes.Apply(context);
            return;
        }

        // A font is applied only when both a name and a size are present. Otherwise the context is
        // left unchanged.
        if (fontName != null) {
            name = AttributeValue2.GetStringValue(fontName).Trim();
            if (charSize != null) {
                size = AttributeValue2.GetFloatValue(charSize);
                // The size is scaled by the ratio of two context values. For example, a size of 12
                // with a ratio of 2.5 becomes 30.
                float scale = ((PageViewport)context.__n9531c9536985e3676d8cee53()).bkqu() / ((IIndexedCollection)context).__nc6801e9380e9b8c4367ff749().__n0b9ebd95757abd6a18b1f106().dwmq();
                size *= scale;
                // Scaled sizes above 32767 are dropped without applying anything.
                if (size <= 32767.0f) {
                    // A font found by name gets its metrics and the size set on the context's font
                    // object. An unknown name falls back to ApplyNamedFont with the same size.
                    font = ((FontLookup)context.__n44a1b102c91f815ae024bc8d()).cdmb(name);
                    if (font != null) {
                        context.__n6cd3a20b99d8b1e976480efa().SetColor(font, true);
                        context.__n6cd3a20b99d8b1e976480efa().SetSize(size, true);
                    } else {
                        ((FontManager2)context.__n6cd3a20b99d8b1e976480efa()).ApplyNamedFont(name, size);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the hex form of 111, the same code that the emitter writes last.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public override string GetOperatorName() {
        return AttributeValue2.ToHexString(111);
    }

    /// <summary>
    /// The four attributes are written in a fixed order with the operator code after them. Null
    /// attributes are passed to WriteAttribute as they are.
    /// </summary>
    public override void __ne615c8d6406eccdde53b4a9c(Emitter4 emitter) {
        AttributeValue2.WriteAttribute(fontName, emitter);
        AttributeValue2.WriteAttribute(charSize, emitter);
        AttributeValue2.WriteAttribute(symbolSet, emitter);
        AttributeValue2.WriteAttribute(writingMode, emitter);
        emitter.godk(111);
    }

    /// <summary>
    /// Each check runs on its own without returning early, and a later attribute with the same name
    /// replaces the stored one.
    /// </summary>
    protected internal override void VisitNode(Attribute3 attribute) {
        if (attribute.gfnf() == AttrName.FontName) {
            fontName = attribute;
        }

        if (attribute.gfnf() == AttrName.CharSize) {
            charSize = attribute;
        }

        if (attribute.gfnf() == AttrName.SymbolSet) {
            symbolSet = attribute;
        }

        if (attribute.gfnf() == AttrName.WritingMode) {
            writingMode = attribute;
        }
    }

    public Attribute3 GetFontName() {
        return fontName;
    }

    public void SetFontName(Attribute3 value) {
        fontName = value;
    }

    public Attribute3 GetCharSize() {
        return charSize;
    }

    public void SetCharSize(Attribute3 value) {
        charSize = value;
    }

    public Attribute3 GetSymbolSet() {
        return symbolSet;
    }

    public void SetSymbolSet(Attribute3 value) {
        symbolSet = value;
    }

    public Attribute3 GetWritingMode() {
        return writingMode;
    }

    public void SetWritingMode(Attribute3 value) {
        writingMode = value;
    }
}
