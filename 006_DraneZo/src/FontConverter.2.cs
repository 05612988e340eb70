/*
 * Converts font data between formats. It also builds a styled font object from an already parsed
 * font dictionary. The byte path is ConvertFile, ConvertStream, ConvertStreamTo and ConvertBytes:
 * each gets the raw bytes, LoadFont wraps them as a Type1 font tagged with a short format name,
 * then converts a copy to TTF and saves it. The dictionary path is BuildFont: CreateFontData fills
 * a ListFormatState from optional sections, then BuildTrueTypeFile turns that state into a
 * TrueType file and writes glyph ids back into the caller's char-strings section. ControlCharMap
 * is static shared state that the static constructor fills once before any member is used.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class FontConverter
{
    /// <summary>
    /// Kinds of input font data; GetFormatName maps each to the short name LoadFont attaches to the
    /// input. The nested name shadows the global FontFormat2, which is why other code qualifies
    /// that one with global::.
    /// </summary>
    internal enum FontFormat2
    {
        PostscriptAscii,
        PostscriptBinary,
        AdobeMetrics,
        PrinterMetrics
    }

    /// <summary>
    /// Maps codes 0 through 32 onto 144 through 176, always offset by 144; for example 10 maps to
    /// 154. MapCharCode reads it, and the static constructor is its only writer.
    /// </summary>
    internal static readonly Dictionary<ushort, ushort> ControlCharMap = new Dictionary<ushort, ushort>();

    /// <summary>
    /// Adds 33 entries in a row; Dictionary.Add throws on a repeated key, so each code must appear
    /// once.
    /// </summary>
    static FontConverter()
    {
        ControlCharMap.Add(0, 144);
        ControlCharMap.Add(1, 145);
        ControlCharMap.Add(2, 146);
        ControlCharMap.Add(3, 147);
        ControlCharMap.Add(4, 148);
        ControlCharMap.Add(5, 149);
        ControlCharMap.Add(6, 150);
        ControlCharMap.Add(7, 151);
        ControlCharMap.Add(8, 152);
        ControlCharMap.Add(9, 153);
        ControlCharMap.Add(10, 154);
        ControlCharMap.Add(11, 155);
        ControlCharMap.Add(12, 156);
        ControlCharMap.Add(13, 157);
        ControlCharMap.Add(14, 158);
        ControlCharMap.Add(15, 159);
        ControlCharMap.Add(16, 160);
        ControlCharMap.Add(17, 161);
        ControlCharMap.Add(18, 162);
        ControlCharMap.Add(19, 163);
        ControlCharMap.Add(20, 164);
        ControlCharMap.Add(21, 165);
        ControlCharMap.Add(22, 166);
        ControlCharMap.Add(23, 167);
        ControlCharMap.Add(24, 168);
        ControlCharMap.Add(25, 169);
        ControlCharMap.Add(26, 170);
        ControlCharMap.Add(27, 171);
        ControlCharMap.Add(28, 172);
        ControlCharMap.Add(29, 173);
        ControlCharMap.Add(30, 174);
        ControlCharMap.Add(31, 175);
        ControlCharMap.Add(32, 176);
    }

    /// <summary>
    /// Picks the input kind by comparing the path's extension with three strings from StringTable5.
    /// string.Equals is ordinal and case-sensitive, so an extension that differs only in case, or
    /// matches none, falls through to PostscriptBinary. The whole file is read into memory first.
    /// </summary>
    public static void ConvertFile(String fontFilePath, String outputFilePath)
    {
        String ext = Path.GetExtension(fontFilePath);
        byte[] fontData = File.ReadAllBytes(fontFilePath);
        FontFormat2 fileType = FontFormat2.PostscriptBinary;
        if (ext.Equals(StringTable5.Lookup(-844230424)))
        {
            fileType = FontFormat2.PostscriptAscii;
        }
        else if (ext.Equals(StringTable5.Lookup(-844230403)))
        {
            fileType = FontFormat2.AdobeMetrics;
        }
        else if (ext.Equals(StringTable5.Lookup(-844230526)))
        {
            fileType = FontFormat2.PrinterMetrics;
        }

        // The file name without its extension becomes the font name that ConvertBytes puts into
        // the output path.
        ConvertBytes(fontData, Path.GetFileNameWithoutExtension(fontFilePath), fileType, outputFilePath);
    }

    /// <summary>
    /// Reads the entire stream from position 0, then hands the bytes to ConvertBytes, so the size
    /// report happens here too.
    /// </summary>
    internal static void ConvertStream(Stream inputFileStream, String fontName, FontFormat2 fileType, String outputDirectory)
    {
        ConvertBytes(ReadStream(inputFileStream), fontName, fileType, outputDirectory);
    }

    /// <summary>
    /// Writes to a caller-owned stream and skips the size report that ConvertBytes makes.
    /// </summary>
    internal static void ConvertStreamTo(Stream fileStream, FontFormat2 fileType, Stream outputStream)
    {
        byte[] fontData = ReadStream(fileStream);
        ElementBase5 font = LoadFont(fontData, fileType);
        font.Save(outputStream);
    }

    /// <summary>
    /// The output path is a format string from StringTable5, filled with the directory, the font
    /// name and a second looked-up string. The size is reported only after Save returns; if Save
    /// throws, nothing is reported.
    /// </summary>
    internal static void ConvertBytes(byte[] fileBinaryData, String fontName, FontFormat2 fileType, String outputDirectory)
    {
        LoadFont(fileBinaryData, fileType).Save(
            string.Format(
                StringTable5.Lookup(-844230505), (object)outputDirectory, (object)fontName, (object)StringTable5.Lookup(-844748606)));
        UsageReporter2.ReportSize((long)fileBinaryData.Length);
    }

    /// <summary>
    /// Needs a stream that supports Length and Seek. It rewinds to the start, so the caller's
    /// current position does not matter. The loop stops when the buffer is full or Read returns 0.
    /// If the stream ends early, the unread tail of the array stays zero.
    /// </summary>
    private static byte[] ReadStream(Stream fileStream)
    {
        byte[] data = new byte[fileStream.Length];
        fileStream.Seek(0, SeekOrigin.Begin);
        int offset = 0;
        int count;
        while (offset < data.Length && (count = fileStream.Read(data, offset, data.Length - offset)) > 0)
        {
            offset += count;
        }
        return data;
    }

    /// <summary>
    /// Gives the four named kinds fixed lower-case names. The default branch handles only values
    /// outside the enum, such as (FontFormat2)7, which becomes "7".
    /// </summary>
    private static string GetFormatName(FontFormat2 fileType)
    {
        switch (fileType)
        {
            case FontFormat2.PostscriptAscii:
                return "pfa";
            case FontFormat2.PostscriptBinary:
                return "pfb";
            case FontFormat2.AdobeMetrics:
                return "afm";
            case FontFormat2.PrinterMetrics:
                return "pfm";
            default:
                return fileType.ToString().ToLower();
        }
    }

    /// <summary>
    /// Wraps the bytes as a Type1 font file keyed by the format name and returns a TTF copy of it.
    /// Callers decide whether to save to a path or to a stream.
    /// </summary>
    private static ElementBase5 LoadFont(byte[] fileBinaryData, FontFormat2 fileType)
    {
        String formatName = GetFormatName(fileType);
        return ElementBase5.Create(
                new FontFile3(global::FontFormat2.Type1, new ResourceKey2(formatName, new ByteArraySource2(fileBinaryData))))
            .CreateCopy(global::FontFormat2.TTF);
    }

    /// <summary>
    /// Rejects any dictionary whose integer entry under the first looked-up key is not exactly 1; a
    /// missing entry gets whatever GetInt returns. The flags entry is cast directly, so an entry of
    /// another type throws InvalidCastException. Unicode names are read only when the font-info
    /// section exists. The formatter is the first element returned by GetFontIdentity for the
    /// encoding. CreateFontData runs before CreateStyledFont because the latter reads the state it
    /// builds.
    /// </summary>
    public static StyledFont BuildFont(ConfigSection fontData)
    {
        if (fontData.GetInt(StringTable5.Lookup(-844776370)) != 1)
        {
            throw new ArgumentException(StringTable5.Lookup(-844230490));
        }

        String fontName = fontData.GetText(StringTable5.Lookup(-844877483));
        ConfigSection charStrings = fontData.GetNode(StringTable5.Lookup(-844877348));
        ValueList3 encoding = fontData.GetList(StringTable5.Lookup(-844877449));
        ConfigSection fontInfo = fontData.GetNode(StringTable5.Lookup(-845041654));
        FlaggedNode flags = (FlaggedNode)fontData.GetEntryByName(StringTable5.Lookup(-845041425));
        ConfigSection unicodeNames = null;
        if (fontInfo != null)
        {
            unicodeNames = fontInfo.GetNode(StringTable5.Lookup(-845041276));
        }

        IValueFormatter formatter = (IValueFormatter)FontPatcher.GetFontIdentity(encoding)[0];
        return CreateStyledFont(CreateFontData(fontData, charStrings), fontName, charStrings, unicodeNames, formatter, flags);
    }

    /// <summary>
    /// The Type1 font file here has a null data source; all content comes from the state object
    /// filled below. Each section is optional, and a missing one leaves that part of the state
    /// unset.
    /// </summary>
    private static ActiveItem CreateFontData(ConfigSection fontData, ConfigSection charStrings)
    {
        ActiveItem font = new ActiveItem(new FontFile3(global::FontFormat2.Type1, (IDataSource2)null));
        ListFormatState state = new ListFormatState();

        ConfigSection fontInfo = fontData.GetNode(StringTable5.Lookup(-845041654));
        if (fontInfo != null)
        {
            state.SetGeometry(ReadFontInfo(fontInfo));
        }

        ValueList3 encoding = fontData.GetList(StringTable5.Lookup(-844877449));
        if (encoding != null)
        {
            state.SetStyle(ReadEncoding(encoding));
        }

        ValueList3 matrix = fontData.GetList(StringTable5.Lookup(-844877527));
        if (matrix != null)
        {
            state.SetMatrix(ReadMatrix(matrix));
        }

        ValueList3 bounds = fontData.GetList(StringTable5.Lookup(-844877500));
        if (bounds != null)
        {
            state.SetBounds(ReadBounds(bounds));
        }

        // The private dictionary must be read before the char strings, because the lenIV used to
        // decrypt them comes from the layout set here.
        ConfigSection privateDict = fontData.GetNode(StringTable5.Lookup(-844877577));
        if (privateDict != null)
        {
            state.SetLayout(ReadPrivateDict(privateDict));
        }

        if (charStrings != null)
        {
            ConfigSection decodedStrings = fontData.GetNode(StringTable5.Lookup(-845041449));
            // A lenIV of 0 means unset and becomes 4; a stored value of 5, for example, is used as
            // is.
            int lenIV = state.GetLayout().GetLenIV() == 0 ? 4 : state.GetLayout().GetLenIV();
            LookupTable3 glyphTable;
            // When a decoded-strings section exists, glyphs can come from it and anything else is
            // dropped; otherwise every char string is decrypted.
            if (decodedStrings != null)
            {
                glyphTable = ReadCharStrings(charStrings, decodedStrings, encoding, lenIV);
            }
            else
            {
                glyphTable = ReadCharStrings(charStrings, encoding, lenIV);
            }

            state.SetOptions(glyphTable);
        }

        font.SetState(state);
        return font;
    }

    /// <summary>
    /// Copies each font-info field only when present. Numeric entries are cast to ActionTypeBase
    /// and the fixed-pitch entry to BoolValue, so an entry of another type throws.
    /// </summary>
    private static FontInfo2 ReadFontInfo(ConfigSection fontInfo)
    {
        FontInfo2 info = new FontInfo2();

        String version = fontInfo.GetText(StringTable5.Lookup(-844230471));
        if (version != null)
        {
            info.SetVersion(version);
        }

        String notice = fontInfo.GetText(StringTable5.Lookup(-844877667));
        if (notice != null)
        {
            info.SetNotice(notice);
        }

        String fullName = fontInfo.GetText(StringTable5.Lookup(-844877645));
        if (fullName != null)
        {
            info.SetFullName(fullName);
        }

        String familyName = fontInfo.GetText(StringTable5.Lookup(-844877542));
        if (familyName != null)
        {
            info.SetFamilyName(familyName);
        }

        String weight = fontInfo.GetText(StringTable5.Lookup(-844877664));
        if (weight != null)
        {
            info.SetWeight(weight);
        }

        DocumentItem italicAngle = fontInfo.GetEntryByName(StringTable5.Lookup(-844877334));
        if (italicAngle != null)
        {
            info.SetItalicAngle(((ActionTypeBase)italicAngle).AsDouble());
        }

        DocumentItem fixedPitch = fontInfo.GetEntryByName(StringTable5.Lookup(-844877244));
        if (fixedPitch != null)
        {
            info.SetIsFixedPitch(((BoolValue)fixedPitch).GetValue());
        }

        DocumentItem underlinePosition = fontInfo.GetEntryByName(StringTable5.Lookup(-844877202));
        if (underlinePosition != null)
        {
            info.SetUnderlinePosition(((ActionTypeBase)underlinePosition).AsDouble());
        }

        DocumentItem underlineThickness = fontInfo.GetEntryByName(StringTable5.Lookup(-844877306));
        if (underlineThickness != null)
        {
            info.SetUnderlineThickness(((ActionTypeBase)underlineThickness).AsDouble());
        }

        return info;
    }

    /// <summary>
    /// Always reads positions 0 through 255. Each item must be a NamedKey, or the cast throws. Code
    /// n maps to that glyph name; LookupGlyph later reads this table.
    /// </summary>
    private static CodeMap ReadEncoding(ValueList3 encoding)
    {
        CodeMap codeMap = new CodeMap();
        for (int code = 0; code < 256; code++)
        {
            NamedKey name = (NamedKey)encoding.GetItem(code);
            codeMap.AddEntry(code, name.Name());
        }

        return codeMap;
    }

    /// <summary>
    /// Copies the list's numbers unchanged into a FontNotice.
    /// </summary>
    private static FontNotice ReadMatrix(ValueList3 matrix)
    {
        FontNotice result = new FontNotice();
        result.SetValues(matrix.ToDoubleArray());
        return result;
    }

    /// <summary>
    /// Copies the list's numbers unchanged into a VectorHolder.
    /// </summary>
    private static VectorHolder ReadBounds(ValueList3 bounds)
    {
        VectorHolder result = new VectorHolder();
        result.SetValues(bounds.ToDoubleArray());
        return result;
    }

    /// <summary>
    /// Integer and double fields treat 0 as absent, so an explicit 0 is never stored and the layout
    /// keeps its default. List and flag fields are stored only when present.
    /// </summary>
    private static LayoutData ReadPrivateDict(ConfigSection privateDict)
    {
        LayoutData layout = new LayoutData();

        int lenIV = privateDict.GetInt(StringTable5.Lookup(-844777942));
        if (lenIV != 0)
        {
            layout.SetLenIV(lenIV);
        }

        // Subroutines are decrypted with 4 when lenIV is 0, even though the layout itself stays
        // unset; a lenIV of 2 is used for both.
        int streamLenIV = lenIV == 0 ? 4 : lenIV;

        ValueList3 subroutines = privateDict.GetList(StringTable5.Lookup(-844876929));
        if (subroutines != null)
        {
            layout.SetSubroutines(ReadSubroutines(subroutines, streamLenIV));
        }

        ValueList3 otherSubroutines = privateDict.GetList(StringTable5.Lookup(-844776352));
        if (otherSubroutines != null)
        {
            layout.SetOtherSubroutines(ReadSubroutines(otherSubroutines, streamLenIV));
        }

        ValueList3 hintText1 = privateDict.GetList(StringTable5.Lookup(-844783310));
        if (hintText1 != null)
        {
            layout.SetHintText1(JoinValues(hintText1));
        }

        ValueList3 hintText2 = privateDict.GetList(StringTable5.Lookup(-844776418));
        if (hintText2 != null)
        {
            layout.SetHintText2(JoinValues(hintText2));
        }

        ValueList3 hintText3 = privateDict.GetList(StringTable5.Lookup(-844776411));
        if (hintText3 != null)
        {
            layout.SetHintText3(JoinValues(hintText3));
        }

        int hintInt1 = privateDict.GetInt(StringTable5.Lookup(-844877466));
        if (hintInt1 != 0)
        {
            layout.SetHintInt1(hintInt1);
        }

        ValueList3 hintArray1 = privateDict.GetList(StringTable5.Lookup(-844877166));
        if (hintArray1 != null)
        {
            layout.SetHintArray1(hintArray1.ToDoubleArray());
        }

        ValueList3 hintArray2 = privateDict.GetList(StringTable5.Lookup(-844877151));
        if (hintArray2 != null)
        {
            layout.SetHintArray2(hintArray2.ToDoubleArray());
        }

        ValueList3 hintArray3 = privateDict.GetList(StringTable5.Lookup(-844877136));
        if (hintArray3 != null)
        {
            layout.SetHintArray3(hintArray3.ToDoubleArray());
        }

        ValueList3 hintArray4 = privateDict.GetList(StringTable5.Lookup(-844876978));
        if (hintArray4 != null)
        {
            layout.SetHintArray4(hintArray4.ToDoubleArray());
        }

        double hintScale = privateDict.GetDouble(StringTable5.Lookup(-844876857));
        if (hintScale != 0d)
        {
            layout.SetHintScale(hintScale);
        }

        int hintInt2 = privateDict.GetInt(StringTable5.Lookup(-844876841));
        if (hintInt2 != 0)
        {
            layout.SetHintInt2(hintInt2);
        }

        int hintInt3 = privateDict.GetInt(StringTable5.Lookup(-844876905));
        if (hintInt3 != 0)
        {
            layout.SetHintInt3(hintInt3);
        }

        ValueList3 hintText4 = privateDict.GetList(StringTable5.Lookup(-844876953));
        if (hintText4 != null)
        {
            layout.SetHintText4(JoinValues(hintText4));
        }

        ValueList3 hintText5 = privateDict.GetList(StringTable5.Lookup(-844876949));
        if (hintText5 != null)
        {
            layout.SetHintText5(JoinValues(hintText5));
        }

        ValueList3 hintText6 = privateDict.GetList(StringTable5.Lookup(-844876825));
        if (hintText6 != null)
        {
            layout.SetHintText6(JoinValues(hintText6));
        }

        ValueList3 hintText7 = privateDict.GetList(StringTable5.Lookup(-844876809));
        if (hintText7 != null)
        {
            layout.SetHintText7(JoinValues(hintText7));
        }

        DocumentItem hintFlag1 = privateDict.GetEntryByName(StringTable5.Lookup(-844876921));
        if (hintFlag1 != null)
        {
            layout.SetHintFlag1(((BoolValue)hintFlag1).GetValue());
        }

        int hintInt4 = privateDict.GetInt(StringTable5.Lookup(-844877013));
        if (hintInt4 != 0)
        {
            layout.SetHintInt4(hintInt4);
        }

        int hintInt5 = privateDict.GetInt(StringTable5.Lookup(-844230325));
        if (hintInt5 != 0)
        {
            layout.SetHintInt5(hintInt5);
        }

        ValueList3 hintText8 = privateDict.GetList(StringTable5.Lookup(-844776321));
        if (hintText8 != null)
        {
            layout.SetHintText8(JoinValues(hintText8));
        }

        DocumentItem hintFlag2 = privateDict.GetEntryByName(StringTable5.Lookup(-844776434));
        if (hintFlag2 != null)
        {
            layout.SetHintFlag2(((BoolValue)hintFlag2).GetValue());
        }

        return layout;
    }

    /// <summary>
    /// Keeps one holder per source entry, at the same index, so references by position stay valid.
    /// Text segments are decrypted, array nodes supply their bytes directly, and any other entry
    /// becomes an empty array rather than being dropped.
    /// </summary>
    private static FontStreams ReadSubroutines(ValueList3 entries, int lenIV)
    {
        FontStreams streams = new FontStreams();
        ByteHolder[] holders = new ByteHolder[entries.Size()];
        for (int index = 0; index < entries.Size(); index++)
        {
            DocumentItem entry = entries.GetItem(index);
            ByteHolder holder = new ByteHolder();
            if (entry is TextSegment6)
            {
                holder.SetData(DecryptCharString((TextSegment6)entry, lenIV));
            }
            else if (entry is ArrayNode)
            {
                holder.SetData(((ArrayNode)entry).GetBytes());
            }
            else
            {
                holder.SetData(new byte[0]);
            }

            holders[index] = holder;
        }

        streams.Streams = holders;
        return streams;
    }

    /// <summary>
    /// Resets the segment first, so a repeated call decrypts from the beginning again. The constant
    /// 4330 and lenIV go to DecryptingStream. The buffer starts at 1024 bytes and doubles when
    /// full; for 1500 output bytes it grows once to 2048, and the result is then trimmed to exactly
    /// 1500.
    /// </summary>
    private static byte[] DecryptCharString(TextSegment6 segment, int lenIV)
    {
        byte[] buffer = new byte[1024];
        segment.Reset();
        DecryptingStream stream = new DecryptingStream(segment.GetStream(), 4330, lenIV);
        int value;
        int count = 0;
        while ((value = stream.ReadByte()) != -1)
        {
            if (count == buffer.Length)
            {
                Array.Resize(ref buffer, buffer.Length * 2);
            }

            buffer[count] = (byte)value;
            count++;
        }

        byte[] result = new byte[count];
        Array.Copy(buffer, 0, result, 0, count);
        return result;
    }

    /// <summary>
    /// Joins the items' ToString results with single spaces; an empty list gives an empty string
    /// and one item gives just its text.
    /// </summary>
    private static String JoinValues(ValueList3 values)
    {
        StringBuilder builder = new StringBuilder();
        for (int index = 0; index < values.Size(); index++)
        {
            if (index > 0)
            {
                builder.Append(' ');
            }

            DocumentItem item = values.GetItem(index);
            builder.Append(item.ToString());
        }

        return builder.ToString();
    }

    /// <summary>
    /// Keeps a glyph only if decodedStrings already holds bytes for its key, or if its name equals
    /// one looked-up name. That name's glyph is decrypted and cached back into decodedStrings.
    /// Every other glyph is skipped. The encoding search result feeds the next search, restarting
    /// from -1 when it returns 65535.
    /// </summary>
    private static LookupTable3 ReadCharStrings(ConfigSection charStrings, ConfigSection decodedStrings, ValueList3 encoding, int lenIV)
    {
        LookupTable3 table = new LookupTable3();
        GlyphData[] glyphs = new GlyphData[charStrings.NodeCount()];
        Dictionary<string, int> glyphIndex = new Dictionary<string, int>();
        List<NamedKey> skipped = new List<NamedKey>();
        int previous = -1;
        int count = 0;

        foreach (DocumentItem key in charStrings.GetKeys())
        {
            NamedKey name = (NamedKey)key;
            int next = encoding.FindNext(name, previous);
            previous = next == 65535 ? -1 : next;

            GlyphData glyph = new GlyphData();
            glyph.SetName(name.Name());
            if (decodedStrings != null && decodedStrings.GetEntry(key) != null)
            {
                glyph.SetData(((ArrayNode)decodedStrings.GetEntry(key)).GetBytes());
            }
            else if (name.Name().Equals(StringTable5.Lookup(-844715107)))
            {
                glyph.SetData(DecryptCharString((TextSegment6)charStrings.GetEntry(name), lenIV));
                if (decodedStrings != null)
                {
                    decodedStrings.SetEntry(key, new ArrayNode(glyph.GetData(), decodedStrings.IsDirty()));
                }
            }
            else
            {
                // Skipped names are removed only after the loop, so the section is not changed
                // while GetKeys is being enumerated.
                skipped.Add(name);
                continue;
            }

            glyphs[count] = glyph;
            // Dictionary.Add throws if two kept glyphs share a name.
            glyphIndex.Add(name.Name(), count);
            count++;
        }

        // Trims the array to the kept glyphs so no null slots remain; for example, 10 keys with 3
        // skipped leave 7 entries.
        if (skipped.Count > 0)
        {
            GlyphData[] trimmed = new GlyphData[count];
            Array.Copy(glyphs, trimmed, count);
            glyphs = trimmed;
            foreach (NamedKey name in skipped)
            {
                charStrings.RemoveEntry(name);
            }
        }

        table.Entries = glyphs;
        table.Index = glyphIndex;
        return table;
    }

    /// <summary>
    /// Decrypts every entry, so each one must be a TextSegment6 or the cast throws. Array positions
    /// follow the order of GetKeys, and the index maps each name to its position.
    /// </summary>
    private static LookupTable3 ReadCharStrings(ConfigSection charStrings, ValueList3 encoding, int lenIV)
    {
        LookupTable3 table = new LookupTable3();
        GlyphData[] glyphs = new GlyphData[charStrings.NodeCount()];
        Dictionary<string, int> glyphIndex = new Dictionary<string, int>();
        int previous = -1;
        int count = 0;

        foreach (DocumentItem key in charStrings.GetKeys())
        {
            NamedKey name = (NamedKey)key;
            GlyphData glyph = new GlyphData();
            glyph.SetName(name.Name());
            glyph.SetData(DecryptCharString((TextSegment6)charStrings.GetEntry(name), lenIV));
            glyphs[count] = glyph;

            int next = encoding.FindNext(name, previous);
            previous = next == 65535 ? -1 : next;

            glyphIndex.Add(name.Name(), count);
            count++;
        }

        table.Entries = glyphs;
        table.Index = glyphIndex;
        return table;
    }

    /// <summary>
    /// Font size is fixed at 1 and the style is taken from the second element that ParseFontSpec
    /// returns for the font name.
    /// </summary>
    private static StyledFont CreateStyledFont(ActiveItem font, String fontName, ConfigSection charStrings, ConfigSection unicodeNames, IValueFormatter formatter, FlaggedNode flags)
    {
        FontFile2 fontFile = BuildTrueTypeFile(font, fontName, charStrings, unicodeNames, formatter, flags);
        object[] fontSpec = FontPatcher.ParseFontSpec(fontName);
        FontStyle style = (FontStyle)fontSpec[1];
        return FontPatcher.CreateFontInstance(fontFile, 1f, style, null, false, false);
    }

    /// <summary>
    /// Converts the state to TTF and then adds a glyph for each name except the looked-up special
    /// name. A width of 0 becomes 1. The special name is then recorded as id 0 in charStrings.
    /// Codes 0 to 255 are mapped through the encoding, and each matched glyph's new id is written
    /// into charStrings, which changes the caller's section.
    /// </summary>
    private static FontFile2 BuildTrueTypeFile(ActiveItem font, String fontName, ConfigSection charStrings, ConfigSection unicodeNames, IValueFormatter formatter, FlaggedNode flags)
    {
        Glyph[] glyphs = font.Entries();
        FontFile2 fontFile = (FontFile2)ElementBase5.Build(global::FontFormat2.TTF, font, new FontOptionsTrue(true));
        fontFile.SetDescription(Path.GetFileNameWithoutExtension(fontName));
        // Ascent and descent are divided by 2.048; for example, an ascent of 2048 becomes 1000.
        fontFile.GetFormat().SetInfo(font.GetFormat().GetInfo());
        ((IFontTransform)fontFile.GetFormat()).SetAscent(font.GetFormat().GetAscent() / 2.048);
        ((IFontTransform)fontFile.GetFormat()).SetDescent(font.GetFormat().GetDescent() / 2.048);

        Dictionary<string, ushort> glyphIds = new Dictionary<string, ushort>();
        for (int index = 0; index < glyphs.Length; index++)
        {
            GlyphName glyphName = (GlyphName)glyphs[index];
            if (!glyphName.ToString().Equals(StringTable5.Lookup(-844715107)))
            {
                GlyphMetrics metrics = font.GetGlyphMetrics(glyphName);
                if (metrics.GetWidth().Equals(0d))
                {
                    metrics.SetWidth(1d);
                }

                ushort glyphId = fontFile.AddGlyph(metrics);
                // Dictionary.Add throws if two glyphs share a name.
                glyphIds.Add(glyphName.ToString(), glyphId);
            }
        }

        charStrings.SetEntryByName(StringTable5.Lookup(-844715107), new IntegerValue(0));

        ushort id;
        for (int code = 0; code <= 255; code++)
        {
            Glyph glyph = LookupGlyph(font.GetState().GetStyle(), (ushort)code);
            // Codes whose name got no id are skipped, including codes absent from the encoding,
            // since they look up a null name.
            if (glyphIds.TryGetValue(glyph.ToString(), out id))
            {
                char character = (char)code;
                // With Unicode names present, the character is resolved through them and the flags
                // are left alone. Otherwise the raw code is the character, code 1 to 31 or 127
                // sets IsActive, and code above 127 sets IsLocked; && binds tighter than ||, so
                // 127 counts on its own.
                if (unicodeNames != null && unicodeNames.NodeCount() > 0)
                {
                    character = FontPatcher.ResolveGlyphChar(new NamedKey(glyph.ToString()), unicodeNames, formatter);
                }
                else if (code > 0 && code < 32 || code == 127)
                {
                    flags.SetIsActive(true);
                }
                else if (code > 127)
                {
                    flags.SetIsLocked(true);
                }

                fontFile.GetEncoding().MapGlyph(id, character);
                // If several codes name the same glyph, each maps its own character to the same
                // id, and the charStrings entry is rewritten with that same id.
                charStrings.SetEntryByName(glyph.ToString(), new IntegerValue((int)id));
            }
        }

        // IsActive takes precedence: a font with both control-range and high codes ends with only
        // IsActive set.
        if (flags.GetIsActive() && flags.GetIsLocked())
        {
            flags.SetIsLocked(false);
        }

        return fontFile;
    }

    /// <summary>
    /// A code missing from the map gives a GlyphName holding null, which matches no id in
    /// BuildTrueTypeFile. The uint is cast to int.
    /// </summary>
    internal static Glyph LookupGlyph(CodeMap codeMap, uint code)
    {
        string name = codeMap.ContainsKey((int)code) ? codeMap[(int)code] : null;
        return new GlyphName(name);
    }

    /// <summary>
    /// Codes 0 to 32 come back shifted by 144 (32 becomes 176), and every other code is returned
    /// unchanged as a char.
    /// </summary>
    internal static char MapCharCode(ushort code)
    {
        ushort value = 0;

        if (!ControlCharMap.TryGetValue(code, out value))
        {
            return (char)code;
        }

        return (char)value;
    }

    /// <summary>
    /// Advances position + 1 times and returns the key reached, so position 0 gives the first key
    /// in enumeration order; the cost grows linearly with position.
    /// </summary>
    internal static string GetKeyAt(Dictionary<string, ushort> map, int position)
    {
        var keys = map.Keys.GetEnumerator();

        for (int i = 0; i < position; i++)
        {
            keys.MoveNext();
        }

        keys.MoveNext();
        return keys.Current;
    }

    /// <summary>
    /// The looked-up special name always maps to 0 first, and any later pair with that name is
    /// skipped. For other repeated names the first pair enumerated wins; for example {5:"a", 9:"a"}
    /// gives "a" → 5 when key 5 comes first.
    /// </summary>
    internal static Dictionary<string, int> InvertNameMap(Dictionary<int, string> names)
    {
        Dictionary<string, int> result = new Dictionary<string, int>();

        result.Add(StringTable5.Lookup(-844715107), 0);

        foreach (KeyValuePair<int, string> pair in names)
        {
            if (pair.Value.Equals(StringTable5.Lookup(-844715107)))
            {
                continue;
            }

            if (!result.ContainsKey(pair.Value))
            {
                result.Add(pair.Value, pair.Key);
            }
        }

        return result;
    }
}

/// <summary>
/// Holds four strings, each fetched once from StringTable5 when the type's static fields are first
/// initialized; instances carry no data.
/// </summary>
internal struct StringKeys
{
    public static String FirstKey = StringTable5.Lookup(-844316489);
    public static String SecondKey = StringTable5.Lookup(-844316486);
    public static String ThirdKey = StringTable5.Lookup(-844316351);
    public static String FourthKey = StringTable5.Lookup(-845088847);
}
