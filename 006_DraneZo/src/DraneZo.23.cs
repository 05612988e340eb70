/*
 * Holds several unrelated internal types. RangeSequence is an abstract base that pairs a position
 * code with a ProtocolVersion and compares by version alone. Its nested ProviderFactoryBase reads
 * a 16-bit format code at an offset and hands back the matching factory. Its nested RangeCursor
 * yields a run of consecutive ints. The rest are an immutable syntax node with a Merge that reuses
 * itself when nothing changed, plain data holders, an XML resolver that tries embedded resources
 * first, a lazy per-instance value cache and a percentage-based length converter.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;

/// <summary>
/// Subclasses supply enumeration, count and per-index offsets; this base only keeps the position
/// code and target version and defines identity on the version.
/// </summary>
internal abstract class RangeSequence : BaseBlock, IRecordSource2<int>
{
    protected int Position;
    protected ProtocolVersion Target;

    public abstract ICursor<int> CreateEnumerator();

    public abstract int GetCount();

    public abstract int GetOffsetAt(int index);

    /// <summary>
    /// Both values are stored as given with no checks, so a null target is possible and is handled
    /// by GetHashCode and IsSameRecord.
    /// </summary>
    protected RangeSequence(BigEndianTable table, int position, ProtocolVersion target) : base(table)
    {
        Position = position;
        Target = target;
    }

    public int GetPosition()
    {
        return Position;
    }

    public ProtocolVersion GetTarget()
    {
        return Target;
    }

    public int GetFirstValue()
    {
        return GetTarget().Major();
    }

    public int GetSecondValue()
    {
        return GetTarget().Minor();
    }

    /// <summary>
    /// Concatenates the target, the position cast to CmapFormat, and a formatted count from
    /// IntReader.Remaining(), separated by decoded literal pieces.
    /// </summary>
    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(StringDecoder2.GetString(1580483453));
        builder.Append(GetTarget());
        builder.Append(StringDecoder2.GetString(1580704150));
        builder.Append((CmapFormat)GetPosition());
        builder.Append(StringDecoder2.GetString(1580483440));
        builder.Append(string.Format(StringDecoder2.GetString(1580473118), IntReader.Remaining()));
        return builder.ToString();
    }

    /// <summary>
    /// Only Target is compared, so two sequences with different Position values but equal versions
    /// count as the same record.
    /// </summary>
    public bool IsSameRecord(RangeSequence other)
    {
        if (ReferenceEquals(other, null))
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return object.Equals(other.Target, Target);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Any subtable is accepted here, so equality is decided by IsSameRecord alone.
        if (!(obj is RangeSequence))
        {
            return false;
        }

        return IsSameRecord((RangeSequence)obj);
    }

    /// <summary>
    /// Hashes the same field that IsSameRecord compares, which keeps Equals and GetHashCode
    /// consistent; a null Target hashes to 0.
    /// </summary>
    public override int GetHashCode()
    {
        if (Target != null)
        {
            return Target.GetHashCode();
        }

        return 0;
    }

    /// <summary>
    /// object.Equals handles the null cases before calling the override, so comparing two null
    /// references gives true and null against an instance gives false.
    /// </summary>
    public static bool operator ==(RangeSequence left, RangeSequence right)
    {
        return object.Equals(left, right);
    }

    public static bool operator !=(RangeSequence left, RangeSequence right)
    {
        return !object.Equals(left, right);
    }

    /// <summary>
    /// Base for format-specific builders that either wrap an existing table or start from a writer,
    /// carrying the format code and target version alongside.
    /// </summary>
    internal abstract class ProviderFactoryBase : BaseBlock.LayoutBase
    {
        private CmapFormat format;
        private ProtocolVersion version;
        /// <summary>
        /// Not set by either constructor, so it stays 0 until SetPadding is called; nothing else in
        /// this class reads it.
        /// </summary>
        private int padding;

        protected ProviderFactoryBase(BigEndianTable table, CmapFormat format, ProtocolVersion version) : base(table)
        {
            this.format = format;
            this.version = version;
        }

        protected ProviderFactoryBase(ByteStreamWriter2 writer, CmapFormat format, ProtocolVersion version) : base(writer)
        {
            this.format = format;
            this.version = version;
        }

        public ProtocolVersion GetTargetObject()
        {
            return version;
        }

        public int GetSecondValue()
        {
            return GetTargetObject().Minor();
        }

        public int GetFirstValue()
        {
            return GetTargetObject().Major();
        }

        public CmapFormat GetFormat()
        {
            return format;
        }

        public int GetPadding()
        {
            return padding;
        }

        public void SetPadding(int value)
        {
            padding = value;
        }

        protected override void ResetData()
        {
        }

        /// <summary>
        /// The size reported is whatever remains in the wrapped table, so a builder created from a
        /// writer depends on GetTable() having a table to measure.
        /// </summary>
        internal override int GetSize()
        {
            return GetTable().Remaining();
        }

        internal override bool HasSegments()
        {
            return true;
        }

        /// <summary>
        /// Serialization copies the wrapped table's bytes through its own Write and returns that
        /// call's result.
        /// </summary>
        internal override int Write(ByteStreamWriter2 writer)
        {
            BigEndianTable table = GetTable();
            return table.Write(writer);
        }

        /// <summary>
        /// Dispatches on the unsigned 16-bit code stored at offset, and each factory receives the
        /// same table, offset and version.
        /// </summary>
        internal static RangeSequence.ProviderFactoryBase Create(BigEndianTable table, int offset, ProtocolVersion version)
        {
            switch ((CmapFormat)table.ReadUInt16(offset))
            {
                case CmapFormat.Format0:
                    return new ByteReaderElement.ElementFactory(table, offset, version);
                case CmapFormat.Format2:
                    return new CmapFormat4.CmapFormat4Factory(table, offset, version);
                case CmapFormat.Format4:
                    return new GlyphIndexTable.SegmentTable(table, offset, version);
                case CmapFormat.Format6:
                    return new SliceRange.Factory2(table, offset, version);
                case CmapFormat.Format8:
                    return new RecordTable6.RecordTableFactory(table, offset, version);
                case CmapFormat.Format10:
                    return new RangeSequence2.RangeSequenceFactory(table, offset, version);
                case CmapFormat.Format12:
                    return new CmapFormat12Table.GroupFactory(table, offset, version);
                case CmapFormat.Format13:
                    return new RecordTable2.RecordTableFactory(table, offset, version);
                case CmapFormat.Format14:
                    return new ZeroValueProvider.ProviderFactory(table, offset, version);
                // Any code not listed, including an unreadable or unknown format, gives null
                // rather than an exception, so callers must check the result.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Only Format0 and Format4 can be created from scratch; each gets a null writer and offset
        /// 0, and every other format returns null.
        /// </summary>
        internal static RangeSequence.ProviderFactoryBase Create(CmapFormat format, ProtocolVersion version)
        {
            switch (format)
            {
                case CmapFormat.Format0:
                    return new ByteReaderElement.ElementFactory((ByteStreamWriter2)null, 0, version);
                case CmapFormat.Format4:
                    return new GlyphIndexTable.SegmentTable((ByteStreamWriter2)null, 0, version);
            }

            return null;
        }

        public string Describe()
        {
            string template = StringDecoder2.GetString(1580482696);
            return string.Format(template, GetTargetObject(), GetFormat());
        }
    }

    /// <summary>
    /// A forward-only cursor over the half-open range [start, end).
    /// </summary>
    protected sealed class RangeCursor : ICursor<int>
    {
        private int current;
        private int end;

        public RangeCursor(int start, int end)
        {
            current = start;
            this.end = end;
        }

        /// <summary>
        /// Despite the name this only tests whether values remain and never advances; calling it
        /// repeatedly is side-effect free.
        /// </summary>
        public bool MoveNext()
        {
            return current < end;
        }

        /// <summary>
        /// Returns the current value and then increments it. With start 3 and end 5, calls give 3,
        /// then 4, then throw because 5 is not below end.
        /// </summary>
        public int GetCurrent()
        {
            if (!MoveNext())
            {
                throw new System.InvalidOperationException(StringDecoder2.GetString(1580482704));
            }

            return current++;
        }

        /// <summary>
        /// Rewinding is not possible because the start value is not kept after construction.
        /// </summary>
        public void Reset()
        {
            throw new System.NotSupportedException(StringDecoder2.GetString(1580483407));
        }
    }
}

/// <summary>
/// Immutable node of kind ImportDeclaration holding a list of sources, one alignment directive and
/// a list of targets.
/// </summary>
internal sealed class Initializer : Declaration
{
    private readonly ReadOnlyArray<ContextHolderBase2> sources;
    private readonly ReadOnlyArray<MergeableImport> targets;
    private Directive alignment;

    public Initializer(ReadOnlyArray<ContextHolderBase2> sources, Directive alignment, ReadOnlyArray<MergeableImport> targets) : base(NodeKind5.ImportDeclaration)
    {
        this.sources = sources;
        SetAlignment(alignment);
        this.targets = targets;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ReadOnlyArray<ContextHolderBase2> GetSources()
    {
        return sources;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal Directive GetAlignment()
    {
        return alignment;
    }

    private void SetAlignment(Directive value)
    {
        alignment = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ReadOnlyArray<MergeableImport> GetTargets()
    {
        return targets;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static Initializer Create(ReadOnlyArray<ContextHolderBase2> sources, Directive alignment, ReadOnlyArray<MergeableImport> targets)
    {
        return new Initializer(sources, alignment, targets);
    }

    /// <summary>
    /// Children are handed to the enumerator in a fixed order: sources, then alignment, then
    /// targets.
    /// </summary>
    internal override ElementBase Evaluate(ref ExpressionContext.NodeEnumerator enumerator)
    {
        return enumerator.NextListPairList<ContextHolderBase2, MergeableImport>(GetSources(), (ElementBase)GetAlignment(), GetTargets());
    }

    protected internal override object Accept(NodeVisitor visitor)
    {
        return visitor.VisitInitializer(this);
    }

    /// <summary>
    /// Returns this instance when both lists have the same items and the alignment is the same
    /// reference, so unchanged rewrites keep node identity. Any difference builds a new node.
    /// </summary>
    public Initializer Merge(ReadOnlyArray<ContextHolderBase2> sources, Directive alignment, ReadOnlyArray<MergeableImport> targets)
    {
        if (sources.SameItems(GetSources())
            && ReferenceEquals(alignment, GetAlignment())
            && targets.SameItems(GetTargets()))
        {
            return this;
        }

        return Create(sources, alignment, targets);
    }
}

/// <summary>
/// Mutable holder with no validation; any field may be null or default.
/// </summary>
internal sealed class ColorProfileEntry
{
    private ColorLayout code;
    private string name;
    private string path;
    private ColorProfileMode mode;

    /// <summary>
    /// The two-argument-free constructor is also chained by the three-argument one, so the mode
    /// always starts at its default value.
    /// </summary>
    public ColorProfileEntry()
    {
        SetMode(default(ColorProfileMode));
    }

    public ColorProfileEntry(ColorLayout code, string name, string path) : this()
    {
        SetCode(code);
        SetName(name);
        SetPath(path);
    }

    public ColorLayout GetCode()
    {
        ColorLayout value = code;
        return value;
    }

    public void SetCode(ColorLayout value)
    {
        code = value;
    }

    public string GetName()
    {
        string value = name;
        return value;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public string GetPath()
    {
        string value = path;
        return value;
    }

    public void SetPath(string value)
    {
        path = value;
    }

    public ColorProfileMode GetMode()
    {
        ColorProfileMode value = mode;
        return value;
    }

    public void SetMode(ColorProfileMode value)
    {
        mode = value;
    }
}

/// <summary>
/// The embedded lookup is consulted first and the standard XmlUrlResolver behaviour is only a
/// fallback.
/// </summary>
internal sealed class EmbeddedResourceResolver : System.Xml.XmlUrlResolver
{
    /// <summary>
    /// A non-null lookup result must be an absolute URI string, because it is passed straight to
    /// the Uri constructor.
    /// </summary>
    public override System.Uri ResolveUri(System.Uri baseUri, string relativeUri)
    {
        string resolved = ResourceCatalog2.EmbeddedResourceLookup.GetValue(relativeUri);
        if (resolved != null) return new System.Uri(resolved);
        return base.ResolveUri(baseUri, relativeUri);
    }

    /// <summary>
    /// The full absolute URI text is the resource key; a null stream means no embedded match and
    /// defers to the base resolver.
    /// </summary>
    public override object GetEntity(System.Uri absoluteUri, string role, System.Type ofObjectToReturn)
    {
        System.IO.Stream stream = ResourceCatalog2.EmbeddedResourceLookup.OpenResource(absoluteUri.ToString());
        if (stream != null) return stream;
        return base.GetEntity(absoluteUri, role, ofObjectToReturn);
    }
}

/// <summary>
/// Immutable name and flag pair set once in the constructor.
/// </summary>
internal sealed class NamedOption
{
    internal readonly bool Enabled;
    internal readonly string Name;

    internal NamedOption(string name, bool enabled)
    {
        Name = name;
        Enabled = enabled;
    }
}

/// <summary>
/// Caches one looked-up value per instance, not per target or context.
/// </summary>
internal sealed class LazyNodeValue
{
    private readonly NodeDefinition source;
    private object cachedValue;

    public LazyNodeValue(NodeDefinition source)
    {
        this.source = source;
    }

    internal NodeDefinition GetSource()
    {
        return source;
    }

    /// <summary>
    /// The first successful lookup is returned for every later call, whatever target or context is
    /// passed.
    /// </summary>
    public object Resolve(ScriptContext3 context, object target)
    {
        object value = cachedValue;
        // A null result is never cached, so a lookup that yields null is repeated on each call.
        if (value == null)
        {
            value = context.GetContext().GetValue(target, source.Name());
            cachedValue = value;
        }

        return value;
    }

    /// <summary>
    /// Overrides or seeds the cache; passing null forces the next Resolve to look the value up
    /// again.
    /// </summary>
    public void SetCachedValue(object value)
    {
        cachedValue = value;
    }
}

/// <summary>
/// Scales lengths by a base size taken as a percentage.
/// </summary>
internal sealed class RelativeFontSizeConverter : EvaluationOptions, IUnitConverter
{
    private LengthValue3 baseSize;
    /// <summary>
    /// Field initializers run before the constructor body, so baseSize is built with code 9.
    /// </summary>
    private ushort code = 9;

    public RelativeFontSizeConverter(float size)
    {
        // The base length is fixed at construction and never replaced.
        baseSize = new LengthValue3(size, code);
    }

    public ushort GetCode()
    {
        return code;
    }

    public bool IsFloatType(CssValue2 value)
    {
        return value.PrimitiveType == 2;
    }

    /// <summary>
    /// Anything that is not a LengthValue3 passes through unchanged.
    /// </summary>
    public CssValue2 Convert(CssValue2 value)
    {
        if (!(value is LengthValue3))
        {
            return value;
        }

        float size = ((LengthValue3)value).ComputeFontSize();
        // The result keeps the base's primitive type, not the input's. With base 16 and input 150
        // the result is 150 * 16 / 100 = 24.
        return new LengthValue3(size * baseSize.ComputeFontSize() / 100f, baseSize.GetPrimitiveType());
    }
}
