/*
 * Turns Type1 font data from a file or stream into a new FontFile2 font, and also holds a
 * pixel-block entropy coder and a few small helper types. FontSubsetter parses the input through
 * FontFile3 and builds the output with CreateFont, which first tries a FontBase instance found by
 * reflection. It then copies names and metrics, adds glyphs and maps character codes to the new
 * glyph IDs before saving. HuffmanEncoder turns pixels into symbols and builds five code tables
 * per histogram group. It writes each table's code description and then streams every symbol
 * through those tables into a BitWriter2.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

internal sealed class FontSubsetter
{
    /// <summary>
    /// Read by MapCharacter; a code with no entry here maps to itself.
    /// </summary>
    internal static readonly Dictionary<ushort, ushort> CharacterMap;
    static FontSubsetter()
    {
        CharacterMap = new Dictionary<ushort, ushort>();
    }

    /// <summary>
    /// Tried in order: a FontBase found by FindFontBase, then Build with a null third argument,
    /// then, only if that throws, Build with the format alone. An exception from the first branch
    /// is not caught here.
    /// </summary>
    internal static FontFile2 CreateFont(ElementBase5 source)
    {
        FontFile2 result = default(FontFile2);
        FontBase fontBase = FindFontBase(true);
        if (fontBase != null)
        {
            return (FontFile2)ElementBase5.Build(FontFormat2.TTF, source, fontBase);
        }
        try
        {
            FontFile2 built = (FontFile2)ElementBase5.Build(FontFormat2.TTF, source, null);
            result = built;
        }
        catch
        {
            FontFile2 fallback = (FontFile2)ElementBase5.Build(FontFormat2.TTF);
            result = fallback;
        }
        return result;
    }

    /// <summary>
    /// FontBase itself is tried first; CreateInstance returns null for an abstract type. After
    /// that, every loadable type in FontBase's assembly is scanned, and the first concrete subclass
    /// that yields an instance wins, in the order GetTypes reports them. Returns null when nothing
    /// can be created.
    /// </summary>
    private static FontBase FindFontBase(bool option)
    {
        FontBase instance;
        Type baseType = typeof(FontBase);
        instance = CreateInstance(baseType, option);
        if (instance != null)
        {
            return instance;
        }
        foreach (Type type in GetLoadableTypes(baseType.Assembly))
        {
            if ((type != null) && !type.IsAbstract && baseType.IsAssignableFrom(type))
            {
                instance = CreateInstance(type, option);
                if (instance != null)
                {
                    return instance;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// GetTypes throws ReflectionTypeLoadException when some types fail to load. The exception's
    /// Types array then holds null for those entries, which is why FindFontBase checks each type
    /// against null.
    /// </summary>
    private static Type[] GetLoadableTypes(Assembly assembly)
    {
        Type[] types = default(Type[]);
        try
        {
            Type[] loaded = assembly.GetTypes();
            types = loaded;
        }
        catch (ReflectionTypeLoadException exception)
        {
            Type[] partial = exception.Types;
            types = partial;
        }
        return types;
    }

    /// <summary>
    /// A constructor taking one bool receives the option directly. Otherwise the parameterless
    /// constructor is used, and the option is then written to a public, writable bool instance
    /// property whose name comes from StringTable5. Returns null when the type is abstract or
    /// neither constructor exists; exceptions from Invoke propagate.
    /// </summary>
    private static FontBase CreateInstance(Type type, bool option)
    {
        if (type.IsAbstract)
        {
            return null;
        }
        var optionConstructor = type.GetConstructor(new Type[] { typeof(bool) });
        if (optionConstructor != null)
        {
            return (FontBase)optionConstructor.Invoke(new object[] { option });
        }
        var defaultConstructor = type.GetConstructor(Type.EmptyTypes);
        if (defaultConstructor == null)
        {
            return null;
        }
        FontBase instance = (FontBase)defaultConstructor.Invoke(new object[] { });
        var property = type.GetProperty(StringTable5.Lookup(-843652039), BindingFlags.Instance | BindingFlags.Public);
        if (property != null)
        {
            if (property.CanWrite && (property.PropertyType == typeof(bool)))
            {
                property.SetValue(instance, option, null);
            }
        }
        return instance;
    }

    /// <summary>
    /// The buffer is sized from input.Length, so the stream must report its length. Read may return
    /// fewer bytes than asked, hence the loop; if the stream ends early, the remaining bytes stay
    /// zero. The rebuilt font is saved into a new MemoryStream that is returned to the caller.
    /// </summary>
    internal static Stream ReencodeStream(Stream input, string fileName)
    {
        Stream output = default(Stream);
        byte[] data = new byte[input.Length];
        int offset = 0;
        int count;
        while (offset < data.Length && (count = input.Read(data, offset, data.Length - offset)) > 0)
        {
            offset += count;
        }
        FontFile3 fontFile = new FontFile3(FontFormat2.Type1, new ByteArraySource2(data));
        MemoryStream stream = new MemoryStream();
        output = stream;
        BuildFont(fontFile, fileName).Save(output);
        Stream result = output;
        return result;
    }

    /// <summary>
    /// A missing source file raises a plain Exception with a formatted message. The file is wrapped
    /// as the single named resource of a Type1 FontFile3 before being rebuilt and saved to
    /// targetPath.
    /// </summary>
    internal static void SubsetFile(string sourcePath, string targetPath)
    {
        if ((!new FileInfo(sourcePath).Exists))
        {
            throw new Exception(string.Format(StringTable5.Lookup(-843651882), sourcePath));
        }
        ResourceKey2[] sources = new ResourceKey2[] { new ResourceKey2(StringTable5.Lookup(-844779178), new FileSource(sourcePath)) };
        BuildFont(new FontFile3(FontFormat2.Type1, sources), targetPath).Save(targetPath);
    }

    /// <summary>
    /// Parses the source into a model and creates the output font. The description is set to the
    /// file name without extension, and the model's divisor is copied. The first loop assigns a
    /// glyph ID to every glyph name; a repeated name makes Dictionary.Add throw. The second loop
    /// maps each single-byte code to the ID of the glyph the model's encoding gives it, and logs
    /// each code in octal.
    /// </summary>
    private static FontFile2 BuildFont(FontFile3 source, string fileName)
    {
        int code;
        ElementBase5 model = new FontModelBuilder().Build(source);
        FontFile2 font;
        int index;
        GlyphName name;
        Dictionary<string, ushort> glyphIds;
        ushort count;
        GlyphMetrics metrics;
        Glyph glyph;
        Glyph[] glyphs = model.Entries();
        font = CreateFont(model);
        font.SetDescription(Path.GetFileNameWithoutExtension(fileName));
        font.GetFormat().SetDivisor(model.GetFormat().GetDivisor());
        glyphIds = new Dictionary<string, ushort>();
        count = 0;

        for (index = 0; (index < glyphs.Length); index++)
        {
            name = (GlyphName)glyphs[index];
            // The glyph with this particular name is given ID 0 and no glyph is added for it, so
            // it is not counted.
            if ((name.ToString() == StringTable5.Lookup(-844715107)))
            {
                glyphIds.Add(name.ToString(), 0);
            }
            else
            {
                metrics = model.GetGlyphMetrics(name);
                // A zero advance width is raised to 1 before the glyph is added.
                if ((metrics.GetAdvanceWidth() == 0))
                {
                    metrics.SetAdvanceWidth(1);
                }
                ushort glyphId = font.AddGlyph(metrics);
                MapCharacter(count);
                glyphIds.Add(name.ToString(), glyphId);
                count++;
            }
        }
        ushort mapped;
        // Covers all 256 single-byte codes, 0 through 255.
        for (code = 0; (code <= 255); code++)
        {
            glyph = model.GetEncoding().FindEntry((ushort)code);
            if ((!glyphIds.TryGetValue(glyph.ToString(), out mapped)))
            {
                // Convert.ToString(value, 8) gives octal, e.g. code 65 prints as "101". Codes
                // whose glyph name got no ID are only logged and get no encoding entry.
                Console.WriteLine((Convert.ToString(code, 8) + (StringTable5.Lookup(-843651849) + (Convert.ToString((int)((ushort)code), 8) + (StringTable5.Lookup(-843651843) + glyph.ToString())))));
            }
            else
            {
                font.GetEncoding().SetEntry(mapped, (ushort)code);
                Console.WriteLine((Convert.ToString(code, 8) + (StringTable5.Lookup(-843651849) + (Convert.ToString((int)((ushort)code), 8) + (StringTable5.Lookup(-843651849) + (Convert.ToString((int)mapped, 8) + (StringTable5.Lookup(-843651849) + glyph.ToString())))))));
            }
        }
        return font;
    }

    /// <summary>
    /// Returns the CharacterMap entry when one exists, otherwise the code itself, e.g. 65 with no
    /// entry gives 'A'.
    /// </summary>
    internal static char MapCharacter(ushort code)
    {
        ushort mapped = 0;
        if ((!CharacterMap.TryGetValue(code, out mapped)))
        {
            return (char)code;
        }
        return (char)mapped;
    }

    /// <summary>
    /// Reads the whole stream the same way ReencodeStream does and parses it as Type1; the cast
    /// throws if Create returns something other than an ActiveItem. Family and unique-ID names
    /// start as the description, and the font info's full and family names replace them when
    /// non-empty. When the source encoding is not a CmapTable4, codes stays null and only the
    /// .notdef glyph is added.
    /// </summary>
    internal static Stream SubsetStream(Stream input)
    {
        ActiveItem source;
        byte[] data = new byte[input.Length];
        int offset = 0;
        int count;
        while (offset < data.Length && (count = input.Read(data, offset, data.Length - offset)) > 0)
        {
            offset += count;
        }
        ByteArraySource2 bytes = new ByteArraySource2(data);
        FontFile3 fontFile = new FontFile3(FontFormat2.Type1, bytes);
        source = (ActiveItem)ElementBase5.Create(fontFile);
        ushort width;
        FontFile2 font = default(FontFile2);
        font = CreateFont(source);
        font.SetDescription(source.GetDescription());
        font.GetTables().GetNameTable().SetName(NameTable5.NameId.FontFamily, font.GetDescription());
        font.GetTables().GetNameTable().SetName(NameTable5.NameId.UniqueFontId, font.GetDescription());
        FontInfo2 info;
        info = source.GetContent().GetFontInfo();
        if ((!string.IsNullOrEmpty(info.GetFullName())))
        {
            font.GetTables().GetNameTable().SetName(NameTable5.NameId.FullName, info.GetFullName());
        }
        if ((!string.IsNullOrEmpty(info.GetFamilyName())))
        {
            font.GetTables().GetNameTable().SetName(NameTable5.NameId.FontFamily, info.GetFamilyName());
        }
        double ascent;
        double descent;
        // Ascent and descent are chosen by the fallback rules in GetAscentDescent and then copied
        // to four format fields and the horizontal header.
        GetAscentDescent(source, out ascent, out descent);
        font.GetFormat().SetDivisor(source.GetFormat().GetDivisor());
        font.GetFormat().SetRate(ascent);
        font.GetFormat().SetRatio(descent);
        font.GetFormat().SetRateView(ascent);
        font.GetFormat().SetRatioView(descent);
        // The cast to ushort drops any fraction, e.g. 718.6 becomes 718.
        font.GetTables().GetHorizontalHeader().SetAscender((ushort)ascent);
        // Descent keeps its sign from GetAscentDescent, so Math.Abs turns e.g. -212 into 212
        // before storing.
        font.GetTables().GetHorizontalHeader().SetDescender((ushort)Math.Abs(descent));
        // Head-table bounds are copied only when the source is not a ColumnDescriptor.
        if ((source as ColumnDescriptor) == null)
        {
            BoundsRect2 headBounds = source.GetFormat().GetQuantity();
            font.GetTables().GetHeadTable().SetXMin((short)headBounds.GetLeft());
            font.GetTables().GetHeadTable().SetXMax((short)headBounds.GetRight());
            font.GetTables().GetHeadTable().SetYMin((short)headBounds.GetBottom());
            font.GetTables().GetHeadTable().SetYMax((short)headBounds.GetTop());
        }
        CodeMap codes = default(CodeMap);
        if (((source.GetEncoding() as CmapTable4) != null))
        {
            codes = ((CmapTable4)source.GetEncoding()).GetCodeMap();
        }
        SortedDictionary<string, string> names;
        names = new SortedDictionary<string, string>();
        GlyphMetrics notDef = default(GlyphMetrics);
        notDef = FindNotDef(codes, source, font);
        if ((notDef == null))
        {
            FontMetrics4 format = default(FontMetrics4);
            format = source.GetFormat();
            BoundsRect2 fontBounds = default(BoundsRect2);
            fontBounds = format.GetQuantity();
            // Width is one less than the right bound when that is positive, otherwise 0. It is
            // capped at the divisor, and 0 becomes 600. For example, right 1001 with divisor 1000
            // gives 1000, right 500 gives 499, and right 0 gives 600.
            width = (fontBounds.GetRight() > 0) ? ((ushort)(fontBounds.GetRight() - 1)) : (ushort)0;
            if ((width > format.GetDivisor()))
            {
                width = (ushort)format.GetDivisor();
            }
            if ((width == 0))
            {
                width = 600;
            }
            // Height is the top bound minus 1, or the divisor when the top is not positive.
            ushort height = (fontBounds.GetTop() > 0) ? ((ushort)(fontBounds.GetTop() - 1)) : (ushort)format.GetDivisor();
            notDef = PageInfoFactory.CreateGlyphMetrics(width, height);
        }
        // The post table is cleared, and .notdef is added before any code-mapped glyph.
        font.GetTables().GetPostTable().Clear();
        font.AddGlyph(notDef);
        // Recording .notdef here makes the loop below skip any code-map entry that names it again.
        names.Add(GlyphName.NotDef().GetName(), GlyphName.NotDef().GetName());

        // Each glyph name is added once; the first code met in codes.Keys order gets the encoding
        // entry. When metrics can't be resolved, the name is not recorded, so a later code with
        // the same name is tried again.
        if ((codes != null))
        foreach (int code in codes.Keys)
        {
            var name = codes[code];
            if ((!names.ContainsKey(name)))
            {
                GlyphMetrics metrics = default(GlyphMetrics);
                metrics = ResolveGlyphMetrics(new GlyphName(name), source, font);
                if ((metrics != null))
                {
                    ushort glyphId = font.AddGlyph(metrics);
                    // Only the low 16 bits of the code survive, e.g. 65536 + 65 becomes 65.
                    uint value = (uint)code;
                    var charCode = (ushort)value;
                    font.GetEncoding().SetEntry(glyphId, charCode);
                    names.Add(name, name);
                }
            }
        }
        Stream output = new MemoryStream();
        font.Save(output);
        return output;
    }

    /// <summary>
    /// Ascent uses GetRate when it is positive, else GetRateView when that is positive, else 0.
    /// Descent uses GetRatio when it is non-zero, else GetRatioView when that is non-zero, else 0.
    /// The sign of the descent is kept, since Math.Abs is only used in the tests.
    /// </summary>
    private static void GetAscentDescent(IFontDescriptor descriptor, out double ascent, out double descent)
    {
        ascent = 0;
        descent = 0;
        if (descriptor.GetFormat().GetRate() > 0)
        {
            ascent = descriptor.GetFormat().GetRate();
        }
        else
        {
            if (descriptor.GetFormat().GetRateView() > 0)
            {
                ascent = descriptor.GetFormat().GetRateView();
            }
        }
        if (Math.Abs(descriptor.GetFormat().GetRatio()) > 0)
        {
            descent = descriptor.GetFormat().GetRatio();
        }
        else
        {
            if (Math.Abs(descriptor.GetFormat().GetRatioView()) > 0)
            {
                descent = descriptor.GetFormat().GetRatioView();
            }
        }
    }

    /// <summary>
    /// Returns the metrics of the first code-map entry whose name equals the .notdef glyph. Returns
    /// null when there is no map, no such entry, or its metrics cannot be resolved.
    /// </summary>
    private static GlyphMetrics FindNotDef(CodeMap codes, ElementBase5 source, FontFile2 font)
    {
        if ((codes == null))
        {
            return null;
        }
        foreach (int code in codes.Keys)
        {
            GlyphName name = default(GlyphName);
            Glyph glyph = default(Glyph);
            name = new GlyphName(codes[code]);
            glyph = name;
            if (glyph.Equals(GlyphName.NotDef()))
            {
                return ResolveGlyphMetrics(glyph, source, font);
            }
        }
        return null;
    }

    /// <summary>
    /// Looks the glyph up through AsHost. A bounding box whose four sides are all zero is replaced
    /// by the font-wide bounds taken from font.GetFormat().
    /// </summary>
    private static GlyphMetrics ResolveGlyphMetrics(Glyph glyph, ElementBase5 source, FontFile2 font)
    {
        GlyphMetrics metrics = source.AsHost().GetGlyphMetrics(glyph);
        if ((metrics == null))
        {
            return null;
        }
        if (((metrics.GetBounds().GetLeft() == 0) && ((metrics.GetBounds().GetRight() == 0) && ((metrics.GetBounds().GetBottom() == 0) && (metrics.GetBounds().GetTop() == 0)))))
        {
            metrics.SetBounds(font.GetFormat().GetQuantity());
        }
        return metrics;
    }
}

/// <summary>
/// The single instance is created when the type initializes, and GetInstance returns that same
/// object on every call.
/// </summary>
internal sealed class FontWriterSingleton : SingletonBase<FontWriter>
{
    private static readonly FontWriterSingleton instance = new FontWriterSingleton();
    internal static FontWriterSingleton GetInstance()
    {
        return instance;
    }
}

internal sealed class NullFontTableBuilder : GuardedOperation
{
    /// <summary>
    /// Does nothing, so running this operation has no effect.
    /// </summary>
    protected override void Execute()
    {
    }
}

/// <summary>
/// A buffer whose Size is the length given at construction and which always reports a fixed size.
/// </summary>
internal sealed class ByteBlock : BufferBase
{
    private readonly int size;
    internal ByteBlock(ExecutionContext context, uint? offset, uint length) : base(context, offset)
    {
        // Lengths above Int32.MaxValue (2147483647) are reported through Diagnostics2 before the
        // cast to int.
        if ((length > 2147483647))
        {
            Diagnostics2.ReportError(context.GetConverterContext(), StringTable5.Lookup(-843803406));
        }
        size = (int)length;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal override int Size()
    {
        return size;
    }

    /// <summary>
    /// Checks a 64-bit length against Int32.MaxValue the same way, then allocates a zero-filled
    /// array.
    /// </summary>
    internal static byte[] AllocateBytes(ConverterContext context, ulong length)
    {
        if ((length > 2147483647))
        {
            Diagnostics2.ReportError(context, StringTable5.Lookup(-843804857));
        }
        return new byte[length];
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override bool IsFixedSize()
    {
        return true;
    }
}

internal static class HuffmanEncoder
{
    /// <summary>
    /// Counts entries with a non-zero code length and returns as soon as a second one is found.
    /// With zero or one used symbol, every length and code is set to 0, so that table then costs no
    /// bits per symbol. For example, lengths {0,3,0} have one used symbol and are cleared.
    /// </summary>
    public static void ClearUnusedCodes(RunLengthEncoder3 table)
    {
        int used = 0;
        int index = 0;
        for (; index < table.GetCount(); index++)
        {
            if ((table.GetData()[index] != 0))
            {
                used++;
                if ((used > 1))
                {
                    return;
                }
            }
        }
        index = 0;
        for (; index < table.GetCount(); index++)
        {
            table.GetData()[index] = 0;
            table.GetShortValues()[index] = 0;
        }
    }

    /// <summary>
    /// Builds symbols from the pixels (cacheBits is set by reference) into a single histogram
    /// group, then computes its five tables. A shared token buffer is sized to the largest table.
    /// Each table's description is written before ClearUnusedCodes, so a single-symbol table is
    /// still described. histogramBits 0 makes every symbol use group 0.
    /// </summary>
    public static void EncodeBlock(int[] pixels, HashChainMatchFinder matchFinder, SymbolData[] buffers, int width, int height, int quality, BitWriter2 writer)
    {
        int index;
        RunLengthEncoder3[] tables = new RunLengthEncoder3[5];
        NumberUtils.Fill<RunLengthEncoder3>(tables, default(RunLengthEncoder3), true);
        int maxCount = 0;
        BytePair[] tokens = null;
        int cacheBits = 0;
        SymbolData symbols = TreeBuilder3.BuildSymbols(width, height, new FrequencyTable(pixels), quality, false, ref cacheBits, matchFinder, buffers);
        var treeSet = new HuffmanTreeSet(1, cacheBits);
        treeSet.GetTables()[0].AddSymbols(symbols);
        ComputeHuffmanTables(treeSet, tables);
        writer.WriteBits(0, 1);

        for (index = 0; index < 5; index++)
        {
            RunLengthEncoder3 table;
            table = tables[index];
            if (maxCount < table.GetCount())
            {
                maxCount = table.GetCount();
            }
        }
        tokens = new BytePair[maxCount];
        NumberUtils.Fill<BytePair>(tokens, default(BytePair));

        short[] histogramSymbols = new short[1];
        // 57 is 3 × 19, the same three-nodes-per-symbol ratio ComputeHuffmanTables uses, here for
        // WriteComplexCode's 19-symbol code-length alphabet.
        HuffmanNode[] nodes = new HuffmanNode[57];
        for (index = 0; index < 5; index++)
        {
            RunLengthEncoder3 table;
            table = tables[index];
            WriteDistanceCodes(nodes, tokens, table, writer);
            ClearUnusedCodes(table);
        }
        WriteCompressedData(width, 0, symbols, histogramSymbols, tables, writer);
    }

    /// <summary>
    /// Group g owns tables[5g] to tables[5g+4], so tables must hold 5 × groupCount entries; e.g.
    /// group 1 uses tables[5..9]. Slot 0 takes an alphabet size that depends on cacheBits, slots 1
    /// to 3 take 256, and slot 4 takes 40. One scratch buffer and 3 × maxCount nodes are shared by
    /// every BuildCodes call, with code lengths limited to 15. Always returns true.
    /// </summary>
    public static bool ComputeHuffmanTables(HuffmanTreeSet treeSet, RunLengthEncoder3[] tables)
    {
        int index;
        CodeLengthTable histogram = default(CodeLengthTable);
        int offset;
        byte[] buffer;
        HuffmanNode[] nodes;
        int slot, maxCount, count, groupCount;
        groupCount = treeSet.GetTableCount();
        maxCount = 0;
        buffer = null;
        nodes = null;
        for (index = 0; index < groupCount; index++)
        {
            histogram = treeSet.GetTables()[index];
            offset = 5 * index;
            for (slot = 0; slot < 5; slot++)
            {
                int size;
                switch (slot)
                {
                    case 4:
                        size = 40;
                        break;
                    case 0:
                        size = CodeLengthTable.GetAlphabetSize(histogram.GetCacheBits());
                        break;
                    default:
                        size = 256;
                        break;
                }
                int alphabetSize = size;
                tables[offset + slot].SetCount(alphabetSize);
            }
        }
        for (index = 0; index < (5 * groupCount); index++)
        {
            count = tables[index].GetCount();
            tables[index].SetShortValues(new short[count]);
            tables[index].SetData(new byte[count]);
            if ((maxCount < count))
            {
                maxCount = count;
            }
        }
        buffer = new byte[maxCount];
        nodes = new HuffmanNode[3 * maxCount];
        NumberUtils.Fill<HuffmanNode>(nodes, default(HuffmanNode), false);
        for (index = 0; index < groupCount; index++)
        {
            offset = 5 * index;
            histogram = treeSet.GetTables()[index];
            HuffmanNode.BuildCodes(histogram.GetLiteralCounts(), 15, buffer, nodes, tables[offset]);
            HuffmanNode.BuildCodes(histogram.GetRedCounts(), 15, buffer, nodes, tables[offset + 1]);
            HuffmanNode.BuildCodes(histogram.GetBlueCounts(), 15, buffer, nodes, tables[offset + 2]);
            HuffmanNode.BuildCodes(histogram.GetAlphaCounts(), 15, buffer, nodes, tables[offset + 3]);
            HuffmanNode.BuildCodes(histogram.GetDistanceCounts(), 15, buffer, nodes, tables[offset + 4]);
        }
        return true;
    }

    /// <summary>
    /// Counts used symbols, stopping after three, and keeps the first two indices. Zero used writes
    /// value 1 in a 4-bit field. One or two used symbols below 256 are written in short form: a 1
    /// flag, count − 1 in one bit, then the first symbol in 1 bit when it is at most 1 (else a flag
    /// and 8 bits), then any second symbol in 8 bits. For example, symbols {5} write 1, 0, 1 and
    /// then 5 in 8 bits. Anything else goes to WriteComplexCode.
    /// </summary>
    public static void WriteDistanceCodes(HuffmanNode[] nodes, BytePair[] tokens, RunLengthEncoder3 table, BitWriter2 writer)
    {
        int count = 0;
        int[] symbols = null;
        symbols = new int[2];
        for (int index = 0; ((index < table.GetCount()) && (count < 3)); index++)
        {
            if ((table.GetData()[index] != 0))
            {
                if ((count < 2))
                {
                    symbols[count] = index;
                }
                count++;
            }
        }
        if ((count == 0))
        {
            writer.WriteBits(1, 4);
            return;
        }
        if (((count <= 2) && ((symbols[0] < 256) && (symbols[1] < 256))))
        {
            writer.WriteBits(1, 1);
            writer.WriteBits((count - 1), 1);
            if ((symbols[0] <= 1))
            {
                writer.WriteBits(0, 1);
                writer.WriteBits(symbols[0], 1);
            }
            else
            {
                writer.WriteBits(1, 1);
                writer.WriteBits(symbols[0], 8);
            }
            if ((count == 2))
            {
                writer.WriteBits(symbols[1], 8);
            }
        }
        else
        {
            WriteComplexCode(nodes, tokens, table, writer);
        }
    }

    public static void WriteCompressedData(int width, int histogramBits, SymbolData symbols, short[] histogramSymbols, RunLengthEncoder3[] tables, BitWriter2 writer)
    {
        int x;
        SizedValue token;
        int mask, y, offset, index, group;
        SymbolReader reader;
        int tileX, tileY;
        // mask = −(1 << histogramBits) clears the low bits of a coordinate, e.g. with 2 bits, mask
        // −4 maps x = 7 to tile start 4. With histogramBits 0, the mask is 0 and the group never
        // changes.
        int tileCount = (histogramBits != 0) ? BitMath.DivideRoundUp(width, histogramBits) : 1;
        mask = (histogramBits == 0) ? 0 : -(1 << histogramBits);
        x = 0;
        y = 0;
        tileX = x & mask;
        tileY = y & mask;
        group = histogramSymbols[0];
        offset = 5 * group;
        reader = new SymbolReader(symbols);
        while (reader.HasNext())
        {
            token = reader.GetCurrent();
            if ((tileX != (x & mask)) || (tileY != (y & mask)))
            {
                tileX = (x & mask);
                tileY = (y & mask);
                group = histogramSymbols[((y >> histogramBits) * tileCount) + (x >> histogramBits)];
                offset = 5 * group;
            }
            // A literal sends its four bytes, in byte order 1, 2, 0, 3, through tables 0 to 3 of
            // the current group.
            if (token.IsKindZero())
            {
                int[] order;
                order = new int[] { 1, 2, 0, 3 };
                for (index = 0; (index < 4); index++)
                {
                    int symbol = token.GetByteAt(order[index]);
                    WriteSymbol(tables[offset + index], symbol, writer);
                }
            }
            else if (token.IsKindOne())
            {
                int cacheIndex = token.ReadValue();
                // Cache indices use symbols from 280 upward in table 0.
                int symbol = 280 + cacheIndex;
                WriteSymbol(tables[offset], symbol, writer);
            }
            else
            {
                // A copy sends its length prefix as symbol 256 + code in table 0, packed with its
                // extra bits. The distance prefix goes through table 4, followed by its extra bits
                // written separately.
                int distance = token.ReadCurrentValue();
                int code, bitCount;
                int extra;
                BitMath.SplitPrefix(token.GetExtra(), out code, out bitCount, out extra);
                WriteSymbolWithExtra(tables[offset], 256 + code, extra, bitCount, writer);
                BitMath.SplitPrefix(distance, out code, out bitCount, out extra);
                WriteSymbol(tables[offset + 4], code, writer);
                writer.WriteBits(extra, bitCount);
            }
            // The position advances by token.GetExtra() and wraps into later rows, which keeps
            // tile lookups in step.
            x += token.GetExtra();
            while (x >= width)
            {
                x -= width;
                y++;
            }
            reader.MoveNext();
        }
    }

    /// <summary>
    /// value &amp; ~(value − 1) isolates the lowest set bit, which equals value only for powers of
    /// two. So 8 gives 3, while 5 gives Log2 2 + 1 = 3.
    /// </summary>
    private static int CeilLog2(int value)
    {
        int log = NumberUtils.Log2(value);
        if ((value == (value & ~(value - 1))))
        {
            return log;
        }
        return (log + 1);
    }

    /// <summary>
    /// Run-length encodes the table's code lengths into tokens and builds a 19-symbol code for them
    /// with depth at most 7. lengths is codeTable's own data array, so after ClearUnusedCodes a
    /// single-symbol code counts 0 bits per token in the tally below. Trailing tokens 0, 17 and 18
    /// are tallied with their code bits plus 3 or 7 extra bits. Trimming is signalled only when
    /// more than 12 bits would be saved and more than one token remains.
    /// </summary>
    private static void WriteComplexCode(HuffmanNode[] nodes, BytePair[] tokens, RunLengthEncoder3 table, BitWriter2 writer)
    {
        byte[] lengths = new byte[19];
        short[] codes = new short[19];
        int trailingZeroBits, trimmedLength, code, tokenCount, index;
        int symbolCount = table.GetCount();
        RunLengthEncoder3 codeTable = new RunLengthEncoder3();
        codeTable.SetCount(19);
        codeTable.SetData(lengths);
        codeTable.SetShortValues(codes);
        writer.WriteBits(0, 1);
        tokenCount = table.Encode(tokens, symbolCount);
        long[] histogram = new long[19];
        byte[] buffer = new byte[19];
        for (index = 0; index < tokenCount; index++)
        {
            histogram[tokens[index].GetFirstByte()]++;
        }
        HuffmanNode.BuildCodes(histogram, 7, buffer, nodes, codeTable);
        WriteCodeLengthCodes(lengths, writer);
        ClearUnusedCodes(codeTable);
        trailingZeroBits = 0;
        trimmedLength = tokenCount;
        int position = tokenCount;
        while (position-- > 0)
        {
            code = tokens[position].GetFirstByte();
            if ((code != 0) && (code != 17) && (code != 18))
            {
                break;
            }
            trimmedLength--;
            trailingZeroBits += lengths[code];
            if ((code == 17))
            {
                trailingZeroBits += 3;
            }
            else if ((code == 18))
            {
                trailingZeroBits += 7;
            }
        }

        int writeTrimmedLength = Convert.ToInt32((trimmedLength > 1) && (trailingZeroBits > 12));
        int length = (writeTrimmedLength != 0) ? trimmedLength : tokenCount;
        writer.WriteBits(writeTrimmedLength, 1);
        if ((writeTrimmedLength != 0))
        {
            // For example, trimmedLength 20 gives CeilLog2(19) = 5, so bitPairs is 3: it writes 2
            // in 3 bits, then 18 in 6 bits. trimmedLength 2 gives bits 0 and bitPairs 1.
            int bits = CeilLog2(trimmedLength - 1);
            int bitPairs = (bits == 0) ? 1 : ((bits + 1) / 2);
            writer.WriteBits(bitPairs - 1, 3);
            writer.WriteBits(trimmedLength - 2, bitPairs * 2);
        }
        WriteTokens(tokens, length, codeTable, writer);
    }

    /// <summary>
    /// Lengths are written in the order given by CodeTables.Shorts. Trailing zeros in that order
    /// are dropped, but at least four lengths are always kept. For example, when the last non-zero
    /// length sits at position 9, it writes 5 and then nine 3-bit lengths; 3 bits suffice because
    /// depth is limited to 7.
    /// </summary>
    private static void WriteCodeLengthCodes(byte[] lengths, BitWriter2 writer)
    {
        int count = 19;
        for (; count > 4; count--)
        {
            if ((lengths[CodeTables.Shorts[count - 1]] != 0))
            {
                break;
            }
        }
        writer.WriteBits(count - 4, 4);
        for (int index = 0; (index < count); index++)
        {
            writer.WriteBits(lengths[CodeTables.Shorts[index]], 3);
        }
    }

    /// <summary>
    /// Each token writes its Huffman code. Codes 16, 17 and 18 add 2, 3 and 7 extra bits; other
    /// codes add none.
    /// </summary>
    private static void WriteTokens(BytePair[] tokens, int count, RunLengthEncoder3 table, BitWriter2 writer)
    {
        for (int index = 0; (index < count); index++)
        {
            int code = tokens[index].GetFirstByte();
            int extra = tokens[index].GetSecondByte();
            writer.WriteBits(table.GetShortValues()[code], table.GetData()[code]);
            switch (code)
            {
                case 16:
                    writer.WriteBits(extra, 2);
                    break;
                case 17:
                    writer.WriteBits(extra, 3);
                    break;
                case 18:
                    writer.WriteBits(extra, 7);
                    break;
            }
        }
    }

    /// <summary>
    /// A table emptied by ClearUnusedCodes gives depth 0 and code 0 here.
    /// </summary>
    private static void WriteSymbol(RunLengthEncoder3 table, int symbol, BitWriter2 writer)
    {
        int depth = table.GetData()[symbol];
        int code = table.GetShortValues()[symbol];
        writer.WriteBits(code, depth);
    }

    /// <summary>
    /// The extra bits sit above the code bits, so one call of depth + extraBits carries both. For
    /// example, depth 3, code 5 and extra value 2 in 1 bit give (2 &lt;&lt; 3) | 5 = 21 in 4 bits.
    /// </summary>
    private static void WriteSymbolWithExtra(RunLengthEncoder3 table, int symbol, int extraValue, int extraBits, BitWriter2 writer)
    {
        int depth = table.GetData()[symbol];
        int code = table.GetShortValues()[symbol];
        writer.WriteBits(((extraValue << depth) | code), (depth + extraBits));
    }
}
