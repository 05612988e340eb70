/*
 * Registers service factories, resolves glyph names through a byte-keyed table, forwards
 * attributes, registers value converters, and reads and writes fixed-size binary records. It also
 * copies a TrueType font, whole or as a glyph subset, and runs a byte stream cipher. Most types
 * stand alone. GlyphCopier.CreateGlyph drives a fixed sequence: remap glyph ids, copy the glyph
 * index and glyphs, copy tables, then set the count and subset flag. StreamCipher2 holds three
 * running keys that every encrypted or decrypted byte advances, so bytes must be processed in
 * stream order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;

internal partial struct ServiceRegistrar4 : IServiceModule
{
    public void ConfigureServices(ServiceCollection services)
    {
        // Each factory delegate is built once and cached in a static field of FactoryHolder, so
        // later calls register the same delegate instance instead of allocating a new one.
        Func<IServiceProvider, IFilterTransform> transformFactory = FactoryHolder.AccessorFactory;
        if (transformFactory == null)
        {
            // Bound to the shared FactoryHolder.Instance, so every call of the cached delegate
            // runs on that one object.
            transformFactory = FactoryHolder.Instance.CreateFilterTransform;
            FactoryHolder.AccessorFactory = transformFactory;
        }
        // Transient: the provider calls the factory on every resolve, so each consumer gets a new
        // transform.
        ServiceCollectionExtensions.AddTransient<IFilterTransform>(services, transformFactory);

        Func<IServiceProvider, IGlyphMeasurer> measurerFactory = FactoryHolder.ValueFactory;
        if (measurerFactory == null)
        {
            measurerFactory = FactoryHolder.Instance.CreateGlyphMeasurer;
            FactoryHolder.ValueFactory = measurerFactory;
        }
        ServiceCollectionExtensions.AddTransient<IGlyphMeasurer>(services, measurerFactory);

        Func<IServiceProvider, ILookupProvider> lookupFactory = FactoryHolder.LookupFactory;
        if (lookupFactory == null)
        {
            // The lambda ignores the provider and always builds a new ResourceResolver.
            lookupFactory = provider => new ResourceResolver();
            FactoryHolder.LookupFactory = lookupFactory;
        }
        // Scoped, unlike the two transient registrations: one ResourceResolver per scope.
        ServiceCollectionExtensions.AddScoped<ILookupProvider>(services, lookupFactory);
    }

    /// <summary>
    /// Intentionally empty: this module only registers services and applies no options to the
    /// container.
    /// </summary>
    public void ApplyOptions(ServiceContainer3 container)
    {
    }

    [Serializable]
    private sealed partial class FactoryHolder
    {
        public static Func<IServiceProvider, IFilterTransform> AccessorFactory;
        public static Func<IServiceProvider, IGlyphMeasurer> ValueFactory;
        public static Func<IServiceProvider, ILookupProvider> LookupFactory;
        public static readonly FactoryHolder Instance = new FactoryHolder();
    }
}

/// <summary>
/// Maps integer codes to glyph names through an OctalKeyTable, plus a lazily built reverse index
/// from name to code.
/// </summary>
internal sealed class CharacterMap : IObjectTable, IResourceProvider2
{
    private IntRegistry nameIndex;
    private MetadataProvider3 metadata;
    private OctalKeyTable mappings;
    private INumberCodec defaultOptions;
    private object optionsLock = new object();
    private object nameIndexLock = new object();

    internal CharacterMap(MetadataProvider3 metadata)
    {
        this.mappings = new OctalKeyTable();
        this.metadata = metadata;
    }

    /// <summary>
    /// Returns the live table, not a copy, so callers' changes are visible to Lookup and to a name
    /// index built later.
    /// </summary>
    internal OctalKeyTable GetMappings()
    {
        return this.mappings;
    }

    /// <summary>
    /// Double-checked lazy creation: the lock is taken only while defaultOptions is still null, and
    /// the second null check stops two threads from both creating a codec.
    /// </summary>
    internal INumberCodec GetDefaultOptions()
    {
        if (this.defaultOptions == null)
        {
            object locker = this.optionsLock;
            bool locked = false;
            try
            {
                Monitor.Enter(locker, ref locked);
                if (this.defaultOptions == null)
                    this.defaultOptions = CharacterClassifier2.dhuk();
            }
            finally
            {
                if (locked)
                    Monitor.Exit(locker);
            }
        }
        return this.defaultOptions;
    }

    /// <summary>
    /// Sets the field without taking optionsLock and replaces any lazily created codec.
    /// </summary>
    internal void SetDefaultOptions(INumberCodec options)
    {
        this.defaultOptions = options;
    }

    /// <summary>
    /// A code with no mapping yields a LabelValue2 wrapping null rather than throwing; the uint
    /// code is cast to int for the key.
    /// </summary>
    public GlyphInfo Lookup(uint code)
    {
        string name = this.GetMappings().ContainsKey((int)code) ? this.GetMappings()[(int)code] : null;
        return new LabelValue2(name);
    }

    /// <summary>
    /// Registration and remapping are not supported; this map only answers lookups.
    /// </summary>
    public GlyphInfo Register(TableSpec spec, uint code)
    {
        throw new NotSupportedException();
    }

    public void Remap(uint code, uint newCode)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Only LabelValue2 glyphs are parsed; any other glyph, or null, gives 0. The parsed code is
    /// truncated to 16 bits, so a result of 65541 becomes 5.
    /// </summary>
    public uint FindId(GlyphInfo glyph)
    {
        LabelValue2 label = glyph as LabelValue2;
        if (label != null)
            return (ushort)this.GetDefaultOptions().ParseCode(label.GetText());
        return 0;
    }

    /// <summary>
    /// Tries each candidate name the codec formats for the code, from index 0 up to
    /// CountDigits(code), and returns the first that appears in the name index with a nonzero code.
    /// A name mapped to code 0 is never returned, and an empty label comes back when nothing
    /// matches.
    /// </summary>
    public GlyphInfo FindGlyph(uint code)
    {
        int count = this.GetDefaultOptions().CountDigits(code);
        for (int i = 0; i < count; i++)
        {
            string name = this.GetDefaultOptions().FormatCode(code, i);
            if (this.GetNameIndex().ContainsKey(name))
            {
                if (this.GetNameIndex()[name] != 0)
                    return new LabelValue2(name);
            }
        }
        return LabelValue2.GetEmptyInstance();
    }

    /// <summary>
    /// Builds the reverse index once, under the same double-checked locking as GetDefaultOptions.
    /// </summary>
    public IntRegistry GetNameIndex()
    {
        if (this.nameIndex == null)
        {
            object locker = this.nameIndexLock;
            bool locked = false;
            try
            {
                Monitor.Enter(locker, ref locked);
                if (this.nameIndex == null)
                {
                    this.nameIndex = new IntRegistry();
                    // Only codes 0 to 255 are scanned; mappings outside that range never reach the
                    // name index.
                    for (int i = 0; i < 256; i++)
                    {
                        // Null names are skipped, and when a name repeats, the lowest code wins
                        // because later duplicates are not added.
                        if (this.GetMappings().ContainsKey(i) && this.GetMappings()[i] != null && !this.nameIndex.ContainsKey(this.GetMappings()[i]))
                            this.nameIndex.Add(this.GetMappings()[i], i);
                    }
                }
            }
            finally
            {
                if (locked)
                    Monitor.Exit(locker);
            }
        }
        return this.nameIndex;
    }
}

/// <summary>
/// Writes name/value pairs as attributes in one fixed namespace through the given writer.
/// </summary>
internal sealed class PropertyForwarder
{
    private readonly IAttributeWriter writer;
    private readonly AttributeNamespace attributeNamespace;

    public PropertyForwarder(ITextProcessor processor, AttributeNamespace attributeNamespace, IAttributeWriter writer)
    {
        // The processor is only null-checked; it is not stored.
        ValidationHelpers.ThrowIfNull(processor, StringDecoder2.GetString(1580716535));
        ValidationHelpers.ThrowIfNull(attributeNamespace, StringDecoder2.GetString(1580720089));
        ValidationHelpers.ThrowIfNull(writer, StringDecoder2.GetString(1580435735));
        this.attributeNamespace = attributeNamespace;
        this.writer = writer;
    }

    public void AddEntry(string name, string value)
    {
        ValidationHelpers.ThrowIfNull(name, StringDecoder2.GetString(1580437557));
        ValidationHelpers.ThrowIfNull(value, StringDecoder2.GetString(1580704460));
        // AddEntry and RemoveEntry differ only in the writer call: RemoveEntry uses
        // SetAttributeWithFlag.
        this.writer.SetAttribute(name, value, this.attributeNamespace);
    }

    public void RemoveEntry(string name, string value)
    {
        ValidationHelpers.ThrowIfNull(name, StringDecoder2.GetString(1580437557));
        ValidationHelpers.ThrowIfNull(value, StringDecoder2.GetString(1580704460));
        this.writer.SetAttributeWithFlag(name, value, this.attributeNamespace);
    }
}

/// <summary>
/// The static constructor fills a per-type converter registry once, before the class is first used.
/// </summary>
internal sealed class ConverterRegistry : BuilderBase, IGenericFormatter2
{
    static ConverterRegistry()
    {
        RegisterConverter<LengthValue>(new ViewFactory());
        RegisterConverter<long>(new Int64Codec());
        RegisterConverter<float>(new FloatValueConverter());
        RegisterConverter<SvgAngle>(new NumberTokenParser());
        RegisterConverter<bool>(new ngl());
        RegisterConverter<IEnumerable<long>>(new LongSequenceReader());
        RegisterConverter<IEnumerable<float>>(new FloatSequenceReader());
        RegisterConverter<List<LengthValue>>(new wfi());
        RegisterConverter<List<SvgNumber>>(new NumberListParser());
        RegisterConverter<SvgNumber>(new EmptyResultFactory());
        RegisterConverter<List<PathSeg>>(new ListDecoder());
        RegisterConverter<List<SvgPoint>>(new NumericListParser());
        RegisterConverter<SvgRectangle>(new NumericValueReader());
        RegisterConverter<List<SvgTransform>>(new ClauseListParser());
    }

    private static void RegisterConverter<T>(IResolver4<T> converter)
    {
        // Converters are keyed by T inside TypeRegistry7<phh>, so a second registration for the
        // same T goes to the same slot.
        TypeRegistry7<phh>.Register<T>(converter);
    }

    public IResolver4<T> GetConverter<T>()
    {
        // The result is cast back to IResolver4<T>, matching the type used at registration.
        return (IResolver4<T>)TypeRegistry7<phh>.Get<T>();
    }

    /// <summary>
    /// Formatting goes through SerializerRegistry, not the converters registered above.
    /// </summary>
    public string FormatValue<T>(T value, TextState2 format)
    {
        string retval = SerializerRegistry.Serialize<T>(value, format);
        return retval;
    }

    public string FormatValue<T>(T value)
    {
        // The overload without a format passes default(TextState2).
        string retval = this.FormatValue<T>(value, default(TextState2));
        return retval;
    }
}

/// <summary>
/// Binary record holding one packed header and four sprite headers, guarded by a fixed signature
/// header.
/// </summary>
internal sealed class SerializedTable : BinaryRecord10
{
    private PackedHeader3 header = new PackedHeader3();
    private List<SpriteHeader> records = new List<SpriteHeader>();

    public SerializedTable()
    {
    }

    public PackedHeader3 GetHeader()
    {
        return this.header;
    }

    public void SetHeader(PackedHeader3 header)
    {
        this.header = header;
    }

    public List<SpriteHeader> GetRecords()
    {
        return this.records;
    }

    public void SetRecords(List<SpriteHeader> records)
    {
        this.records = records;
    }

    /// <summary>
    /// Builds the expected signature header; ReadContent checks it and WriteContent writes it.
    /// </summary>
    public static RecordFilter CreateDefaultHeader()
    {
        RecordFilter filter = new RecordFilter();
        filter.SetSecondShort(0);
        filter.SetFirstShort(4);
        filter.SetInt(61726);
        filter.SetLong(16L);
        return filter;
    }

    protected override void ReadContent(BinaryReader br)
    {
        // A stream whose header differs from the default signature is rejected with
        // FormatException before any field is read.
        if (!RecordFilter.Matches(CreateDefaultHeader(), br))
            throw new FormatException(StringDecoder2.GetString(1579471189));
        this.GetHeader().ReadFrom(br);
        // Exactly four entries are read and appended to the existing list, which is not cleared
        // first, so reading twice leaves eight.
        for (int i = 0; i < 4; i++)
        {
            SpriteHeader entry = new SpriteHeader();
            entry.ReadFrom(br);
            this.GetRecords().Add(entry);
        }
    }

    protected override void WriteContent(BinaryWriter bw)
    {
        // Any header set earlier is replaced by the default one before writing.
        this.SetHeader(CreateDefaultHeader().Build());
        this.GetHeader().WriteTo(bw);
        // Writes only the first four records; with fewer than four, the list indexer throws
        // ArgumentOutOfRangeException, and extra records are ignored.
        for (int i = 0; i < 4; i++)
            this.GetRecords()[i].WriteTo(bw);
    }
}

internal class LayoutRuleBase
{
    /// <summary>
    /// Default rule that never applies and has no state to reset; subclasses override both.
    /// </summary>
    protected virtual bool TryApply(List<ResourceBase2> resources, int index, bool readOnly)
    {
        return false;
    }

    protected virtual void Reset()
    {
    }
}

internal sealed class ContentBinding : StyledNodeBase
{
    private RecordList<OffsetSegment> items;

    /// <summary>
    /// Static, so the name can be read without an instance.
    /// </summary>
    public static string GetName()
    {
        return StringDecoder2.GetString(1580594318);
    }

    public RecordList<OffsetSegment> GetItems()
    {
        return this.items;
    }
}

/// <summary>
/// Width setting made of a numeric width and a width type, exposed as descriptor entries.
/// </summary>
internal sealed class TableWidthProperty : IResources
{
    private CounterValue2 width;
    /// <summary>
    /// A new instance has no width object and the type NullValue, which is separate from Nil.
    /// </summary>
    private TableWidthProperty.WtableWidthPropertyType widthType = TableWidthProperty.WtableWidthPropertyType.NullValue;

    internal TableWidthProperty()
    {
    }

    internal TableWidthProperty(TableWidthProperty.WtableWidthPropertyType type, short value)
    {
        // The short is widened to int for CounterValue2, so negative values keep their sign.
        this.width = new CounterValue2((int)value);
        this.widthType = type;
    }

    public CounterValue2 GetWidth()
    {
        return this.width;
    }

    public void SetWidth(CounterValue2 width)
    {
        this.width = width;
    }

    public TableWidthProperty.WtableWidthPropertyType GetWidthType()
    {
        return this.widthType;
    }

    public void SetWidthType(TableWidthProperty.WtableWidthPropertyType widthType)
    {
        this.widthType = widthType;
    }

    /// <summary>
    /// Always returns two entries, in this order: the width, then the type as a described enum
    /// value.
    /// </summary>
    public ItemDescriptor2[] BuildEntries()
    {
        List<ItemDescriptor2> retval = new List<ItemDescriptor2>();
        retval.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719115), (IIdentified2)this.width));
        retval.Add(ItemDescriptor2.CreateDescribed<WtableWidthPropertyType>(StringDecoder2.GetString(1580698809), this.widthType));
        return retval.ToArray();
    }

    /// <summary>
    /// This property has no linked entries, so an empty array is returned.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }

    /// <summary>
    /// The Description attributes hold each member's text form.
    /// </summary>
    internal enum WtableWidthPropertyType
    {
        [Description("nil")]
        Nil = 0,
        [Description("auto")]
        Auto = 1,
        [Description("pct")]
        Pct = 2,
        [Description("dxa")]
        Dxa = 3,
        [Description("null value")]
        NullValue = 4
    }
}

/// <summary>
/// Static per-stage tables, each indexed by the integer value of Stage.
/// </summary>
internal sealed class LookupTables2
{
    private static int[] baseValues;
    private static short[][] primaryRows;
    private static short[][] secondaryRows;
    private static short[][] tertiaryRows;

    /// <summary>
    /// A stage value outside a table's length throws IndexOutOfRangeException.
    /// </summary>
    public static int GetBaseValue(Stage stage)
    {
        var retval = LookupTables2.baseValues[(int)stage];
        return retval;
    }

    /// <summary>
    /// Returns the shared row array itself, so a caller that writes into it changes the row for
    /// every later caller.
    /// </summary>
    public static short[] GetPrimaryRow(Stage stage)
    {
        var retval = LookupTables2.primaryRows[(int)stage];
        return retval;
    }

    public static short[] GetSecondaryRow(Stage stage)
    {
        var retval = LookupTables2.secondaryRows[(int)stage];
        return retval;
    }

    public static short[] GetTertiaryRow(Stage stage)
    {
        var retval = LookupTables2.tertiaryRows[(int)stage];
        return retval;
    }
}

internal class PairedByteElement : ContextHolder4
{
    private byte first;
    private byte second;

    /// <summary>
    /// The optional flag chooses the base layout kind: FirstSegment when true, Default otherwise.
    /// </summary>
    internal PairedByteElement(byte first, byte ch, bool useFirstSegmentLayout = false) : base(useFirstSegmentLayout ? Kind2.FirstSegment : Kind2.Default)
    {
        this.first = first;
        this.second = ch;
    }

    internal byte GetFirst()
    {
        return this.first;
    }

    internal byte GetSecond()
    {
        return this.second;
    }

    internal void SetSecond(byte value)
    {
        this.second = value;
    }

    /// <summary>
    /// Output order is the decoded prefix, then the first byte through cgwf, a space, and the
    /// second byte as a char. The byte-to-char cast maps 0 to 255 onto U+0000 to U+00FF.
    /// </summary>
    internal void AppendTo(OutputWriter writer)
    {
        OutputWriter prefixed = writer.cgwc(StringDecoder2.GetString(1579581529));
        OutputWriter withFirst = prefixed.cgwf(this.first).cgvy(' ');
        withFirst.cgvy((char)this.second);
    }
}

/// <summary>
/// Four 32-bit fields stored in longs and kept on disk in the order fourth, second, third, first.
/// </summary>
internal sealed class FourLongRecord : BinaryRecord10
{
    private long firstValue;
    private long secondValue;
    private long thirdValue;
    private long fourthValue;

    internal long GetFirstValue()
    {
        return this.firstValue;
    }

    internal void SetFirstValue(long value)
    {
        this.firstValue = value;
    }

    internal long GetSecondValue()
    {
        return this.secondValue;
    }

    internal void SetSecondValue(long value)
    {
        this.secondValue = value;
    }

    internal long GetThirdValue()
    {
        return this.thirdValue;
    }

    internal void SetThirdValue(long value)
    {
        this.thirdValue = value;
    }

    internal long GetFourthValue()
    {
        return this.fourthValue;
    }

    internal void SetFourthValue(long value)
    {
        this.fourthValue = value;
    }

    protected override void ReadContent(BinaryReader br)
    {
        // The read order must match WriteContent exactly; swapping either side would put the
        // values in the wrong fields when a record is read back.
        this.SetFourthValue(BinaryHelper.ReadUInt32(br));
        this.SetSecondValue(BinaryHelper.ReadUInt32(br));
        this.SetThirdValue(BinaryHelper.ReadUInt32(br));
        this.SetFirstValue(BinaryHelper.ReadUInt32(br));
    }

    protected override void WriteContent(BinaryWriter bw)
    {
        BinaryHelper.WriteInt32(bw, this.GetFourthValue());
        BinaryHelper.WriteInt32(bw, this.GetSecondValue());
        BinaryHelper.WriteInt32(bw, this.GetThirdValue());
        BinaryHelper.WriteInt32(bw, this.GetFirstValue());
    }
}

internal partial class GlyphCopier : TtfFontBuilder
{
    /// <summary>
    /// Set when the remapper has no glyphs and a default chart is put in instead.
    /// </summary>
    protected bool hasNoGlyphs;
    protected IdRemapper remapper;

    /// <summary>
    /// Passing no subset makes the remapper cover the whole font.
    /// </summary>
    public override OpenTypeFont CreateFont()
    {
        var rval = this.CreateGlyph(null);
        return rval;
    }

    /// <summary>
    /// The order matters. The remapper must exist before CopyGlyphIndex and CopyGlyphs use it.
    /// CopyGlyphIndex resets the tables, so it runs before anything else is copied into them.
    /// SetAdvance runs after the edcx and eddf copies so the glyph count is written last.
    /// </summary>
    public OpenTypeFont CreateGlyph(ICollection<uint> subset)
    {
        OpenTypeFont original = this.source as OpenTypeFont;
        OpenTypeFont font = (OpenTypeFont)PdfElement.Wrap(FontFormat.TrueType, this.source, new ToggleState4(true));
        // Raises the red value of edcx to at least 255; higher values are kept.
        if (font.GetTables().edcx().GetRed() < 255)
            font.GetTables().edcx().SetRed(255);
        this.ApplyMetrics(font);
        if (subset != null)
            this.remapper = this.CreateRemapper(original, subset);
        else
            this.remapper = this.CreateRemapper(original);
        ushort glyphCount = this.CopyGlyphIndex(font);
        this.CopyGlyphs(font);
        font.GetTables().edct().SetStride(original.GetTables().edct().GetStride());
        this.CopyHeaderTable(original.GetTables().edcx(), font);
        this.CopyTable(original.GetTables().eddf(), font.GetTables().eddf());
        this.CopyTable(original.GetTables().edcv(), font.GetTables().edcv());
        this.CopyTable(original.GetTables().eddj(), font.GetTables().eddj());
        this.CopyTable(original.GetTables().eddv(), font.GetTables().eddv());
        this.CopyExtraTables(original, font);
        this.SetAdvance(font, glyphCount);
        this.SetSubsetFlag(font);
        return font;
    }

    private IdRemapper CreateRemapper(OpenTypeFont font)
    {
        var remapper = this.CreateRemapper(font, null);
        return remapper;
    }

    private IdRemapper CreateRemapper(OpenTypeFont font, ICollection<uint> subsetGlyphIndices)
    {
        IdRemapper r = new IdRemapper(font, subsetGlyphIndices);
        return r;
    }

    /// <summary>
    /// With a valid layout, each original id is paired with its new id directly. Otherwise all
    /// existing entries are removed and one new entry is added for the remapper's version pair, and
    /// the mapping is written into its first range.
    /// </summary>
    protected void CopyGlyphs(OpenTypeFont font)
    {
        LookupTable4 table = font.GetTables().eddd();
        if (this.remapper.GetLayoutValid())
        {
            foreach (uint glyphIndex in this.remapper.GetKeys())
            {
                uint mappedIndex = this.remapper.MapId(glyphIndex);
                table.VisitPair(glyphIndex, mappedIndex);
            }
        }
        else
        {
            LookupTable4.EntryKey[] entries = table.GetAllEntries();
            foreach (LookupTable4.EntryKey entry in entries)
            {
                table.RemoveEntry(entry.GetPlatformId(), entry.GetEncodingId());
            }

            table.AddEntry(this.remapper.GetMajorVersion(), this.remapper.GetMinorVersion(), 4);
            ComponentRecord2[] ranges = table.GetEntries(this.remapper.GetMajorVersion(), this.remapper.GetMinorVersion());
            ComponentRecord2 firstRange = ranges[0];
            foreach (uint glyphIndex in this.remapper.GetKeys())
            {
                uint mappedIndex = this.remapper.MapId(glyphIndex);
                firstRange.OnRange(glyphIndex, mappedIndex);
            }
        }
    }

    /// <summary>
    /// An empty remapper still yields a usable font: a default chart is added and a count of 1 is
    /// returned instead of copying glyphs.
    /// </summary>
    protected virtual ushort CopyGlyphIndex(OpenTypeFont font)
    {
        TtfFontBuilder.ResetTables(font);
        if (this.remapper.GetCount() == 0)
        {
            CellHelper.AddDefaultChart(font);
            this.hasNoGlyphs = true;
            return 1;
        }

        ushort retval = font.CopyGlyphRange(this.remapper);
        return retval;
    }

    /// <summary>
    /// Bounds are computed only when the source has tables but no eddv table. The values are
    /// truncated to ushort, and yMin's absolute value is used, so xMin 12.7 and yMin -200 become 12
    /// and 200.
    /// </summary>
    protected override void ApplyMetrics(OpenTypeFont font)
    {
        OpenTypeFont original = this.source as OpenTypeFont;
        if (original.GetTables() != null)
        {
            if (original.GetTables().eddv() == null)
            {
                this.ComputeBounds(this.source, out double xMin, out double yMin);
                font.GetTables().eddv().fjmy((ushort)xMin);
                font.GetTables().eddv().fjna((ushort)Math.Abs(yMin));
            }
        }
    }

    protected override void ComputeBounds(IDocumentNode3 origin, out double xMin, out double yMin)
    {
        OpenTypeFont font = origin as OpenTypeFont;
        CellHelper.GetAxisBounds(font, out xMin, out yMin);
    }

    /// <summary>
    /// A null source or target makes the copy a no-op rather than an error.
    /// </summary>
    protected void CopyTable(DataBlock7 from, DataBlock7 to)
    {
        if (from == null || to == null)
            return;
        to.CopyFrom(from);
    }

    /// <summary>
    /// The header is copied only when eqjx is nonzero or eqjz differs from 20480; otherwise the
    /// target keeps its own edcx.
    /// </summary>
    protected virtual void CopyHeaderTable(LayoutRecord header, OpenTypeFont font)
    {
        if (header.GetHeader().eqjx() != 0 ||
            header.GetHeader().eqjz() != 20480)
            this.CopyTable(header, font.GetTables().edcx());
    }

    /// <summary>
    /// Unlike CopyTable, there is no null check, and the target is returned so calls can be
    /// chained.
    /// </summary>
    protected T LinkTable<T>(T from, T to)
        where T : DataBlock7
    {
        to.CopyFrom(from);
        return to;
    }

    /// <summary>
    /// The same count goes into both edcx flags and eddf.
    /// </summary>
    protected void SetAdvance(OpenTypeFont font, ushort value)
    {
        font.GetTables().edcx().SetFlags(value);
        font.GetTables().eddf().bhtp(value);
    }

    /// <summary>
    /// ORs in bit 4096 and keeps the other bits, so 3 becomes 4099 and a second call changes
    /// nothing.
    /// </summary>
    protected virtual void SetSubsetFlag(OpenTypeFont font)
    {
        CheckpointRecord record = font.GetTables().edct();
        record.SetLevel((ushort)(record.GetLevel() | 4096));
    }
}

internal sealed partial class StreamCipher2
{
    /// <summary>
    /// Three running keys that each processed byte advances; encryption and decryption stay in step
    /// only if both sides handle the same bytes in the same order.
    /// </summary>
    private uint[] keys;
    private Crc32Calculator2 checksum;

    public static StreamCipher2 FromPassword(string password)
    {
        StreamCipher2 cipher = new StreamCipher2();
        if (password == null)
            throw new blf(StringDecoder2.GetString(1580256822));
        cipher.Initialize(password);
        return cipher;
    }

    /// <summary>
    /// Reads a 12-byte header from the stream into origin.flwy and decrypts it, which also advances
    /// the keys for the data that follows. The last decrypted byte is checked against the top byte
    /// of flwd. If that fails and bit 8 of flvt is set, it is checked against the second byte of
    /// flwb. Any other mismatch throws.
    /// </summary>
    public static StreamCipher2 FromStream(string password, StyleOrigin origin)
    {
        Stream stream = origin.flwz;
        origin.flwy = new byte[12];
        byte[] header = origin.flwy;
        var encryptor = new StreamCipher2();
        if (password == null)
            throw new blf(StringDecoder2.GetString(1580256822));
        encryptor.Initialize(password);
        StyleOrigin.fmbf(stream, header);
        byte[] rval = encryptor.Decrypt(header, header.Length);
        if (rval[11] != (byte)(origin.flwd >> 24))
        {
            if ((origin.flvt & 8) != 8)
                throw new blf(StringDecoder2.GetString(1580257004));
            if (rval[11] != (byte)(origin.flwb >> 8))
                throw new blf(StringDecoder2.GetString(1580257004));
        }
        return encryptor;
    }

    /// <summary>
    /// Derives a keystream byte from the low 16 bits of keys[2] with bit 1 forced on. If keys[2] is
    /// 16, temp is 18 and 18 times 19 is 342, which shifted right by 8 gives 1.
    /// </summary>
    private byte NextKeyByte()
    {
        var temp = (ushort)((ushort)this.keys[2] | 2);
        return (byte)(temp * (temp ^ 1) >> 8);
    }

    /// <summary>
    /// Count may be smaller than the array, and only the first count bytes are processed; a count
    /// larger than the array is rejected.
    /// </summary>
    public byte[] Decrypt(byte[] data, int count)
    {
        if (data == null)
            throw new DateRangeException(StringDecoder2.GetString(1580256910),
                new ArgumentException(StringDecoder2.GetString(1580256916), StringDecoder2.GetString(1580255575)));
        if (count > data.Length)
            throw new DateRangeException(StringDecoder2.GetString(1580256910),
                new ArgumentException(StringDecoder2.GetString(1580255590), StringDecoder2.GetString(1580726757)));

        byte[] rval = new byte[count];
        for (int i = 0; i < count; i++)
        {
            byte c = (byte)(data[i] ^ this.NextKeyByte());
            // Keys are advanced with the decrypted byte, which is the original plaintext, matching
            // Encrypt.
            this.UpdateKeys(c);

            rval[i] = c;
        }
        return rval;
    }

    public byte[] Encrypt(byte[] data, int count)
    {
        if (data == null)
            throw new DateRangeException(StringDecoder2.GetString(1580255717),
                new ArgumentException(StringDecoder2.GetString(1580255731), StringDecoder2.GetString(1580375716)));
        if (count > data.Length)
            throw new DateRangeException(StringDecoder2.GetString(1580255717),
                new ArgumentException(StringDecoder2.GetString(1580255311), StringDecoder2.GetString(1580726757)));

        byte[] rval = new byte[count];
        for (int i = 0; i < count; i++)
        {
            byte t = data[i];
            // Keys are advanced with the plaintext byte t read before XOR, not the cipher byte, so
            // Decrypt can rebuild the same key sequence.
            rval[i] = (byte)(data[i] ^ this.NextKeyByte());
            this.UpdateKeys(t);
        }

        return rval;
    }

    /// <summary>
    /// Seeds the keys by feeding the encoded password through UpdateKeys, one byte for each
    /// character of the password.
    /// </summary>
    public void Initialize(string password)
    {
        byte[] passwordBytes = ZipHelper.EncodeString(password);
        for (int i = 0; i < password.Length; i++)
            this.UpdateKeys(passwordBytes[i]);
    }

    /// <summary>
    /// keys[0] takes the checksum update with the byte, keys[1] adds the low byte of keys[0] and
    /// then steps a 32-bit linear congruential update that wraps on overflow, and keys[2] takes the
    /// checksum update with the top byte of keys[1].
    /// </summary>
    private void UpdateKeys(byte value)
    {
        this.keys[0] = (uint)this.checksum.UpdateChecksum((int)this.keys[0], value);
        this.keys[1] += (byte)this.keys[0];
        this.keys[1] = this.keys[1] * 134775813u + 1u;
        this.keys[2] = (uint)this.checksum.UpdateChecksum((int)this.keys[2], (byte)(this.keys[1] >> 24));
    }
}
