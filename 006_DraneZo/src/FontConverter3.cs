using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class FontConverter3
{
    internal enum FontFormat
    {
        Type1Ascii = 0,
        Type1Binary = 1,
        AfmMetrics = 2,
        WindowsMetrics = 3,
    }

    internal static readonly Dictionary<ushort, ushort> CharacterMap =
        new Dictionary<ushort, ushort>()
        {
            { 0, 0x90 },
            { 1, 0x91 },
            { 2, 0x92 },
            { 3, 0x93 },
            { 4, 0x94 },
            { 5, 0x95 },
            { 6, 0x96 },
            { 7, 0x97 },
            { 8, 0x98 },
            { 9, 0x99 },
            { 10, 0x9A },
            { 11, 0x9B },
            { 12, 0x9C },
            { 13, 0x9D },
            { 14, 0x9E },
            { 15, 0x9F },
            { 16, 0xA0 },
            { 17, 0xA1 },
            { 18, 0xA2 },
            { 19, 0xA3 },
            { 20, 0xA4 },
            { 21, 0xA5 },
            { 22, 0xA6 },
            { 23, 0xA7 },
            { 24, 0xA8 },
            { 25, 0xA9 },
            { 26, 0xAA },
            { 27, 0xAB },
            { 28, 0xAC },
            { 29, 0xAD },
            { 30, 0xAE },
            { 31, 0xAF },
            { 32, 0xB0 },
        };

    public static void ConvertFile(string bytecodeFilePath, string outFilePath)
    {
        byte[] buffer = File.ReadAllBytes(bytecodeFilePath);
        string extention = Path.GetExtension(bytecodeFilePath);
        FontFormat fontType = FontFormat.Type1Binary;
        if (extention.Equals(StringDecoder2.GetString(1581236070)))
        {
            fontType = FontFormat.Type1Ascii;
        }
        else if (extention.Equals(StringDecoder2.GetString(1581236091)))
        {
            fontType = FontFormat.AfmMetrics;
        }
        else if (extention.Equals(StringDecoder2.GetString(1581235980)))
        {
            fontType = FontFormat.WindowsMetrics;
        }

        ConvertBytes(buffer, Path.GetFileNameWithoutExtension(bytecodeFilePath), fontType, outFilePath);
    }

    internal static void ConvertStream(System.IO.Stream inputStream, string subsetName, FontFormat fontType, string outFilePath)
    {
        byte[] buffer = CopyToArray(inputStream);
        ConvertBytes(buffer, subsetName, fontType, outFilePath);
    }

    internal static void ConvertStreamToStream(System.IO.Stream inputStream, FontFormat fontType, System.IO.Stream outStream)
    {
        byte[] buffer = CopyToArray(inputStream);
        PdfElement fontRepository = ParseFontProgram(buffer, fontType);
        fontRepository.Save(outStream);
    }

    internal static void ConvertBytes(byte[] buffer, string subsetName, FontFormat fontType, string outFilePath)
    {
        PdfElement fontRepository = ParseFontProgram(buffer, fontType);
        fontRepository.SaveToFile(string.Format(StringDecoder2.GetString(1581235969), outFilePath, subsetName, StringDecoder2.GetString(1580698067)));
        // Reports the input size, not the size of the saved output.
        SizeReporter.ReportSize((long)(buffer.Length));
    }

    private static byte[] CopyToArray(System.IO.Stream inputStream)
    {
        // The whole stream is read into one array, so it must be seekable and report its Length.
        // Read is repeated because a single call may return fewer bytes than asked for.
        byte[] buffer = new byte[inputStream.Length];
        inputStream.Seek(0, System.IO.SeekOrigin.Begin);
        int offset = 0;
        int count;
        while (offset < buffer.Length && (count = inputStream.Read(buffer, offset, buffer.Length - offset)) > 0)
        {
            offset += count;
        }
        return buffer;
    }

    #region Subsetting

    private static PdfElement ParseFontProgram(byte[] data, FontFormat fontType)
    {
        FontFile2 program = new FontFile2(global::FontFormat.Type1, new ResourceKey5(GetFormatName(fontType), (StreamSource2)new ByteArrayStream2(data)));
        PdfElement fontRepository = PdfElement.FromSource(program);

        PdfElement font = fontRepository.Attach(global::FontFormat.TrueType);
        return font;
    }

    private static string GetFormatName(FontFormat fontType)
    {
        switch (fontType)
        {
            case FontFormat.Type1Ascii:
                return "pfa";
            case FontFormat.Type1Binary:
                return "pfb";
            case FontFormat.AfmMetrics:
                return "afm";
            case FontFormat.WindowsMetrics:
                return "pfm";
            default:
                // Values outside the four known formats fall back to the lower-case enum name.
                return fontType.ToString().ToLower();
        }
    }
    #endregion

    public static TextFont ImportFont(ConfigTable fontDict)
    {
        int dataObjectCount = fontDict.GetInt(StringDecoder2.GetString(1580472787));

        // Only a count of exactly 1 is accepted; anything else throws before any other key is
        // read.
        if (dataObjectCount != 1)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581235984));
        }

        string fileName = fontDict.GetString(StringDecoder2.GetString(1580571882));
        ConfigTable charStrings = fontDict.GetChildTable(StringDecoder2.GetString(1580572541));
        ArrayNode encoding = fontDict.GetNode(StringDecoder2.GetString(1580571784));
        ConfigTable info = fontDict.GetChildTable(StringDecoder2.GetString(1580211329));
        PageFlags flags = (PageFlags)fontDict.GetValue(StringDecoder2.GetString(1580212074));
        ConfigTable glyphTable = null;
        if (info != null)
        {
            glyphTable = info.GetChildTable(StringDecoder2.GetString(1580211727));
        }
        // Only the first element returned for the encoding is used as the formatter.
        IStringFormatter2 formatter = (IStringFormatter2)FontSubsetter3.GetFontKey(encoding)[0];
        MetadataProvider3 program = CreateProgram(fontDict, charStrings);
        return CreateTextFont(program, fileName, charStrings, glyphTable, formatter, flags);
    }

    private static MetadataProvider3 CreateProgram(ConfigTable fontDict, ConfigTable charStrings)
    {
        FontFile2 fontFile = new FontFile2(global::FontFormat.Type1, (StreamSource2)null);
        MetadataProvider3 program = new MetadataProvider3(fontFile);
        RenderState10 state = new RenderState10();

        ConfigTable info = fontDict.GetChildTable(StringDecoder2.GetString(1580211329));
        if (info != null)
        {
            state.SetTransform(ReadFontInfo(info));
        }

        ArrayNode encoding = fontDict.GetNode(StringDecoder2.GetString(1580571784));
        if (encoding != null)
        {
            state.SetPalette(ReadEncoding(encoding));
        }

        ArrayNode fontMatrix = fontDict.GetNode(StringDecoder2.GetString(1580572494));
        if (fontMatrix != null)
        {
            state.SetMatrix(ReadFontMatrix(fontMatrix));
        }

        ArrayNode fontBBox = fontDict.GetNode(StringDecoder2.GetString(1580571861));
        if (fontBBox != null)
        {
            state.SetBounds(ReadFontBBox(fontBBox));
        }

        ConfigTable privateDict = fontDict.GetChildTable(StringDecoder2.GetString(1580571656));
        if (privateDict != null)
        {
            state.SetFont(ReadPrivateDict(privateDict));
        }

        if (charStrings != null)
        {
            ConfigTable decodedCharStrings = fontDict.GetChildTable(StringDecoder2.GetString(1580212034));
            // A stored lenIV of 0 means none was read from the private dictionary, so the default
            // of 4 is used; this must match the default in ReadPrivateDict so glyphs and
            // subroutines decrypt alike.
            int lenIV = state.GetFont().GetPriority() == 0 ? 4 : state.GetFont().GetPriority();
            EntryTable5 glyphs;
            if (decodedCharStrings != null)
            {
                glyphs = ReadCharStrings(charStrings, decodedCharStrings, encoding, lenIV);
            }
            else
            {
                glyphs = ReadCharStrings(charStrings, encoding, lenIV);
            }
            state.SetStroke(glyphs);
        }

        program.SetContext(state);
        return program;
    }

    private static ConfigurationData ReadFontInfo(ConfigTable info)
    {
        ConfigurationData fontInfo = new ConfigurationData();

        string title = info.GetString(StringDecoder2.GetString(1581236023));
        if (title != null)
        {
            fontInfo.SetTitle(title);
        }

        string author = info.GetString(StringDecoder2.GetString(1580571682));
        if (author != null)
        {
            fontInfo.SetAuthor(author);
        }

        string creator = info.GetString(StringDecoder2.GetString(1580571844));
        if (creator != null)
        {
            fontInfo.SetCreator(creator);
        }

        string producer = info.GetString(StringDecoder2.GetString(1580571839));
        if (producer != null)
        {
            fontInfo.SetProducer(producer);
        }

        string keywords = info.GetString(StringDecoder2.GetString(1580571697));
        if (keywords != null)
        {
            fontInfo.SetKeywords(keywords);
        }

        ProtocolMessage width = info.GetValue(StringDecoder2.GetString(1580572431));
        if (width != null)
        {
            fontInfo.SetWidth(((NumericValue3)width).ToDouble());
        }

        ProtocolMessage flagged = info.GetValue(StringDecoder2.GetString(1580572629));
        if (flagged != null)
        {
            fontInfo.SetFlagged(((SerializableFlag)flagged).GetEnabled());
        }

        ProtocolMessage offsetX = info.GetValue(StringDecoder2.GetString(1580572659));
        if (offsetX != null)
        {
            fontInfo.SetOffsetX(((NumericValue3)offsetX).ToDouble());
        }

        ProtocolMessage offsetY = info.GetValue(StringDecoder2.GetString(1580572571));
        if (offsetY != null)
        {
            fontInfo.SetOffsetY(((NumericValue3)offsetY).ToDouble());
        }

        return fontInfo;
    }

    private static OctalKeyTable ReadEncoding(ArrayNode encoding)
    {
        OctalKeyTable table = new OctalKeyTable();
        // Exactly 256 entries are read, so the encoding array must hold at least 256 elements,
        // each a StringLiteral, or the cast or lookup fails.
        for (int index = 0; index < 256; index++)
        {
            StringLiteral name = (StringLiteral)encoding.GetElement(index);
            table.SetEntry(index, name.GetText());
        }
        return table;
    }

    private static DoubleArrayHolder ReadFontMatrix(ArrayNode fontMatrix)
    {
        DoubleArrayHolder holder = new DoubleArrayHolder();
        holder.SetValues(fontMatrix.ToDoubleArray());
        return holder;
    }

    private static ValueBuffer ReadFontBBox(ArrayNode fontBBox)
    {
        ValueBuffer buffer = new ValueBuffer();
        buffer.SetValues(fontBBox.ToDoubleArray());
        return buffer;
    }

    private static CacheSettings ReadPrivateDict(ConfigTable privateDict)
    {
        CacheSettings settings = new CacheSettings();

        int lenIV = privateDict.GetInt(StringDecoder2.GetString(1580470863));
        if (lenIV != 0)
        {
            settings.SetPriority(lenIV);
        }
        // Subroutines use the same lenIV rule as glyphs: 0 falls back to 4, and any other value is
        // used as given.
        int charStringLenIV = lenIV == 0 ? 4 : lenIV;

        ArrayNode subrs = privateDict.GetNode(StringDecoder2.GetString(1580572288));
        if (subrs != null)
        {
            settings.SetPrimaryStore(ReadSubroutines(subrs, charStringLenIV));
        }

        ArrayNode otherSubrs = privateDict.GetNode(StringDecoder2.GetString(1580472817));
        if (otherSubrs != null)
        {
            settings.SetFallbackStore(ReadSubroutines(otherSubrs, charStringLenIV));
        }

        ArrayNode hostValues = privateDict.GetNode(StringDecoder2.GetString(1580470087));
        if (hostValues != null)
        {
            settings.SetHost(GetStringFromCharStrings(hostValues));
        }

        ArrayNode pathValues = privateDict.GetNode(StringDecoder2.GetString(1580472739));
        if (pathValues != null)
        {
            settings.SetPath(GetStringFromCharStrings(pathValues));
        }

        ArrayNode keyValues = privateDict.GetNode(StringDecoder2.GetString(1580472762));
        if (keyValues != null)
        {
            settings.SetKey(GetStringFromCharStrings(keyValues));
        }

        int capacity = privateDict.GetInt(StringDecoder2.GetString(1580571899));
        if (capacity != 0)
        {
            settings.SetCapacity(capacity);
        }

        ArrayNode weights = privateDict.GetNode(StringDecoder2.GetString(1580572199));
        if (weights != null)
        {
            settings.SetWeights(weights.ToDoubleArray());
        }

        ArrayNode limits = privateDict.GetNode(StringDecoder2.GetString(1580572214));
        if (limits != null)
        {
            settings.SetLimits(limits.ToDoubleArray());
        }

        ArrayNode scores = privateDict.GetNode(StringDecoder2.GetString(1580572353));
        if (scores != null)
        {
            settings.SetScores(scores.ToDoubleArray());
        }

        ArrayNode samples = privateDict.GetNode(StringDecoder2.GetString(1580572371));
        if (samples != null)
        {
            settings.SetSamples(samples.ToDoubleArray());
        }

        double ratio = privateDict.GetDouble(StringDecoder2.GetString(1580570968));
        if (ratio != 0d)
        {
            settings.SetRatio(ratio);
        }

        int offset = privateDict.GetInt(StringDecoder2.GetString(1580570984));
        if (offset != 0)
        {
            settings.SetOffset(offset);
        }

        int size = privateDict.GetInt(StringDecoder2.GetString(1580570920));
        if (size != 0)
        {
            settings.SetSize(size);
        }

        ArrayNode labelValues = privateDict.GetNode(StringDecoder2.GetString(1580572408));
        if (labelValues != null)
        {
            settings.SetLabel(GetStringFromCharStrings(labelValues));
        }

        ArrayNode prefixValues = privateDict.GetNode(StringDecoder2.GetString(1580572300));
        if (prefixValues != null)
        {
            settings.SetPrefix(GetStringFromCharStrings(prefixValues));
        }

        ArrayNode suffixValues = privateDict.GetNode(StringDecoder2.GetString(1580571000));
        if (suffixValues != null)
        {
            settings.SetSuffix(GetStringFromCharStrings(suffixValues));
        }

        ArrayNode regionValues = privateDict.GetNode(StringDecoder2.GetString(1580570888));
        if (regionValues != null)
        {
            settings.SetRegion(GetStringFromCharStrings(regionValues));
        }

        ProtocolMessage enabled = privateDict.GetValue(StringDecoder2.GetString(1580570904));
        if (enabled != null)
        {
            settings.SetEnabled(((SerializableFlag)enabled).GetEnabled());
        }

        int retries = privateDict.GetInt(StringDecoder2.GetString(1580570956));
        if (retries != 0)
        {
            settings.SetRetries(retries);
        }

        int timeout = privateDict.GetInt(StringDecoder2.GetString(1581236165));
        if (timeout != 0)
        {
            settings.SetTimeout(timeout);
        }

        ArrayNode ownerValues = privateDict.GetNode(StringDecoder2.GetString(1580472704));
        if (ownerValues != null)
        {
            settings.SetOwner(GetStringFromCharStrings(ownerValues));
        }

        ProtocolMessage locked = privateDict.GetValue(StringDecoder2.GetString(1580472723));
        if (locked != null)
        {
            settings.SetIsLocked(((SerializableFlag)locked).GetEnabled());
        }

        return settings;
    }

    private static ItemHolder3 ReadSubroutines(ArrayNode subrs, int lenIV)
    {
        ItemHolder3 holder = new ItemHolder3();
        PayloadHolder2[] items = new PayloadHolder2[subrs.Count()];
        for (int index = 0; index < subrs.Count(); index++)
        {
            ProtocolMessage element = subrs.GetElement(index);
            PayloadHolder2 item = new PayloadHolder2();
            if (element is TextSegment2 segment)
            {
                item.SetPayload(GetCharData(segment, lenIV));
            }
            else if (element is PayloadNode2 payload)
            {
                item.SetPayload(payload.GetPayload2());
            }
            else
            {
                item.SetPayload(new byte[0]);
            }
            items[index] = item;
        }
        holder.Items = items;
        return holder;
    }

    private static byte[] GetCharData(TextSegment2 charString, int lenIV)
    {
        int data;
        int length = 0;
        byte[] buffer = new byte[1024];
        // Close2 is called on the segment before its stream is read, so the stream reflects the
        // finished segment.
        charString.Close2();
        // Decrypts the glyph program with key 4330 and skips the first lenIV plain bytes, so with
        // lenIV 4 a 20-byte encrypted string yields 16 bytes.
        Type1FontStream decrypterStream = new Type1FontStream(charString.GetStream(), 4330, lenIV);
        // Copies the decrypted glyph program into a growable buffer; it starts at 1024 bytes and
        // doubles when full, so a 3000-byte program grows it 1024 -> 2048 -> 4096 before the final
        // trim to exactly 3000 bytes.
        while (-1 != (data = decrypterStream.ReadByte()))
        {
            if (length == buffer.Length)
            {
                Array.Resize(ref buffer, buffer.Length * 2);
            }
            buffer[length] = (byte)data;
            length++;
        }
        byte[] byteRes = new byte[length];
        Array.Copy(buffer, 0, byteRes, 0, length);
        return byteRes;
    }

    private static string GetStringFromCharStrings(ArrayNode values)
    {
        StringBuilder stringBuilder = new StringBuilder();
        for (int index = 0; index < values.Count(); index++)
        {
            // Elements are joined with single spaces, so [1, 2, 3] gives "1 2 3".
            if (index > 0)
            {
                stringBuilder.Append(' ');
            }
            ProtocolMessage item = values.GetElement(index);
            stringBuilder.Append(item.ToString());
        }
        string res = stringBuilder.ToString();
        return res;
    }

    private static EntryTable5 ReadCharStrings(ConfigTable charStrings, ConfigTable decodedCharStrings, ArrayNode encoding, int lenIV)
    {
        EntryTable5 table = new EntryTable5();
        KeyData[] entries = new KeyData[charStrings.EntryCount()];
        Dictionary<string, int> indexMap = new Dictionary<string, int>();
        List<StringLiteral> missing = new List<StringLiteral>();
        int code = -1;
        int count = 0;
        foreach (ProtocolMessage key in charStrings.GetKeys())
        {
            StringLiteral name = (StringLiteral)key;
            // The encoding is searched from the previous hit onward; 65535 means no match and
            // restarts the next search at -1. The result is only carried forward and is never
            // stored in the table.
            int found = encoding.IndexOfText(name, code);
            code = found == 65535 ? -1 : found;
            KeyData entry = new KeyData();
            entry.SetKey(name.GetText());
            // A glyph already present in the decoded table is reused as is. Only the glyph with
            // the special name is decrypted here, and its bytes are cached back into the decoded
            // table.
            if (decodedCharStrings != null && decodedCharStrings.GetValue(key) != null)
            {
                entry.SetData(((PayloadNode2)decodedCharStrings.GetValue(key)).GetPayload2());
            }
            else if (name.GetText().Equals(StringDecoder2.GetString(1580668227)))
            {
                entry.SetData(GetCharData((TextSegment2)charStrings.GetValue(key), lenIV));
                if (decodedCharStrings != null)
                {
                    decodedCharStrings.SetEntry(key, new PayloadNode2(entry.GetData(), decodedCharStrings.IsEmpty()));
                }
            }
            else
            {
                // Any other glyph with no decoded data is left out of the table and later removed
                // from charStrings, so the two stay in step.
                missing.Add(name);
                continue;
            }
            entries[count] = entry;
            // Add throws on a duplicate glyph name, so charStrings keys must be unique by text.
            indexMap.Add(name.GetText(), count);
            count++;
        }

        // The entry array was sized for every key; when glyphs were skipped it is cut to the
        // filled count so no null slots remain.
        if (missing.Count > 0)
        {
            KeyData[] trimmed = new KeyData[count];
            Array.Copy(entries, trimmed, count);
            entries = trimmed;
            foreach (StringLiteral name in missing)
            {
                charStrings.Remove(name);
            }
        }

        table.Entries = entries;
        table.IndexMap = indexMap;
        return table;
    }

    private static EntryTable5 ReadCharStrings(ConfigTable charStrings, ArrayNode encoding, int lenIV)
    {
        EntryTable5 table = new EntryTable5();
        KeyData[] entries = new KeyData[charStrings.EntryCount()];
        Dictionary<string, int> indexMap = new Dictionary<string, int>();
        int code = -1;
        int count = 0;
        foreach (ProtocolMessage key in charStrings.GetKeys())
        {
            StringLiteral name = (StringLiteral)key;
            KeyData entry = new KeyData();
            entry.SetKey(name.GetText());
            // Every glyph value here must be a TextSegment2; the cast throws for any other node
            // type.
            entry.SetData(GetCharData((TextSegment2)charStrings.GetValue(key), lenIV));
            entries[count] = entry;
            int found = encoding.IndexOfText(name, code);
            code = found == 65535 ? -1 : found;
            indexMap.Add(name.GetText(), count);
            count++;
        }
        table.Entries = entries;
        table.IndexMap = indexMap;
        return table;
    }

    private static TextFont CreateTextFont(MetadataProvider3 program, string fileName, ConfigTable charStrings, ConfigTable glyphTable, IStringFormatter2 formatter, PageFlags flags)
    {
        OpenTypeFont font = BuildFont(program, fileName, charStrings, glyphTable, formatter, flags);
        object[] fontSpec = FontSubsetter3.ParseFontSpec(fileName);
        FontStyle style = (FontStyle)fontSpec[1];
        return FontSubsetter3.RenderFont(font, 1f, style, null, false, false);
    }

    private static OpenTypeFont BuildFont(MetadataProvider3 program, string fileName, ConfigTable charStrings, ConfigTable glyphTable, IStringFormatter2 formatter, PageFlags flags)
    {
        GlyphInfo[] glyphs = program.GetItems();
        OpenTypeFont font = (OpenTypeFont)PdfElement.Wrap(global::FontFormat.TrueType, program, new ToggleState4(true));
        font.SetAuthor(Path.GetFileNameWithoutExtension(fileName));
        font.FontSet().SetZOrder(program.FontSet().GetZOrder());
        ((ChartSeriesAdapter)font.FontSet()).SetX(program.FontSet().GetY() / 2.048);
        ((ChartSeriesAdapter)font.FontSet()).SetWidth(program.FontSet().GetHeight() / 2.048);

        Dictionary<string, ushort> glyphIndices = new Dictionary<string, ushort>();
        for (int index = 0; index < glyphs.Length; index++)
        {
            LabelValue2 glyphName = (LabelValue2)glyphs[index];
            // The glyph with the special name is not added as a record; it is pinned to index 0 in
            // charStrings below instead.
            if (glyphName.ToString().Equals(StringDecoder2.GetString(1580668227)))
            {
                continue;
            }
            ShapeContainer shape = program.GetShape(glyphName);
            // A shape with a zero horizontal offset is given 1 before it is added.
            if (shape.GetOffsetX().Equals(0d))
            {
                shape.SetOffsetX(1d);
            }
            ushort glyphIndex = font.AddGlyphRecord(shape);
            glyphIndices.Add(glyphName.ToString(), glyphIndex);
        }

        // The special glyph is written first as index 0; entries written in the loop below then
        // map each other glyph name to its own glyph record.
        charStrings.SetEntry(StringDecoder2.GetString(1580668227), new IntegerValue6(0));
        // Every one of the 256 single-byte codes is tried; codes whose glyph name has no record
        // are skipped.
        for (int code = 0; code <= 255; code++)
        {
            GlyphInfo name = LookupGlyphName(program.GetContext().GetPalette(), (uint)code);
            ushort glyphIndex;
            if (!glyphIndices.TryGetValue(name.ToString(), out glyphIndex))
            {
                continue;
            }
            char character = (char)code;
            // With a glyph table, the character comes from it and no flags are set. Without one,
            // codes 1 to 31 and 127 set the header flag and codes above 127 set the footer flag.
            if (glyphTable != null && glyphTable.EntryCount() > 0)
            {
                character = FontSubsetter3.ResolveGlyphCode(new StringLiteral(name.ToString()), glyphTable, formatter);
            }
            else if (code > 0 && code < 32 || code == 127)
            {
                flags.SetShowHeader(true);
            }
            else if (code > 127)
            {
                flags.SetShowFooter(true);
            }
            font.Encoding().SetMapping(glyphIndex, character);
            charStrings.SetEntry(name.ToString(), new IntegerValue6((int)glyphIndex));
        }

        // Only one of the two flags may remain set, and the header flag wins.
        if (flags.GetShowHeader() && flags.GetShowFooter())
        {
            flags.SetShowFooter(false);
        }
        return font;
    }

    internal static GlyphInfo LookupGlyphName(OctalKeyTable encoding, uint code)
    {
        // A code missing from the encoding gives a LabelValue2 with a null name rather than
        // throwing.
        string name = encoding.ContainsKey((int)code) ? encoding[(int)code] : null;
        return new LabelValue2(name);
    }

    internal static char MapCharacter(ushort code)
    {
        ushort mapped;
        // Codes 0 to 32 are shifted to 0x90 to 0xB0; so 5 becomes 0x95, and every other code
        // passes through unchanged.
        if (!CharacterMap.TryGetValue(code, out mapped))
        {
            return (char)code;
        }
        return (char)mapped;
    }

    internal static string GetKeyAt(Dictionary<string, ushort> m, int i)
    {
        int index = 0;
        var entr = m.Keys.GetEnumerator();
        // Walks the key enumeration to position i. An i at or past Count leaves Current undefined,
        // so i must be in range.
        while (index < i)
        {
            entr.MoveNext();
            index++;
        }
        entr.MoveNext();
        return entr.Current;
    }

    internal static Dictionary<string, int> InvertDictionary(Dictionary<int, string> mapping)
    {
        KeyValuePair<int, string> pair = default;
        Dictionary<string, int> reverseMapping = new Dictionary<string, int>();
        // The special name is fixed to 0 first, and its entries in the mapping are skipped, so it
        // always maps to 0.
        reverseMapping.Add(StringDecoder2.GetString(1580668227), 0);
        foreach (KeyValuePair<int, string> entry in mapping)
        {
            pair = entry;

            if (pair.Value.Equals(StringDecoder2.GetString(1580668227)))
                continue;

            // When several codes share a name, the first one enumerated is kept.
            if (!reverseMapping.ContainsKey(pair.Value))
            {
                reverseMapping.Add(pair.Value, pair.Key);
            }
        }
        return reverseMapping;
    }
}
