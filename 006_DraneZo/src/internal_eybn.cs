/*
 * Groups several small internal helpers that share no state. ValueRun pairs a source node with an
 * integer array, caches the array's minimum and maximum, splits it into runs of equal values,
 * compares and hashes runs, and on Flush calls a ValueSink depending on a hit counter.
 * XmlFileChecker tries to load a document's base file as XML and reports a single EncodingSource
 * when loading throws. EntryTable10 reads a header and fixed-stride byte entries from a table, and
 * its Builder2 supplies the per-entry item count the table cannot read itself. The remaining types
 * are a path-segment dispatcher with overridable hooks, a numeric token reader, a two-reference
 * scope cleared on Dispose, a forwarding formatter, and a greedy word wrapper with space padding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.IO;
using System.Xml;

/// <summary>
/// Holds a values array for one source node. min and max are cached by ComputeRange and are not
/// refreshed on their own, and hits is read only for its parity in Flush.
/// </summary>
internal sealed class ValueRun
{
    private readonly CounterNode space;

    /// <summary>
    /// May be null. ComputeRange then sets both min and max to -1, and SplitByValue needs it
    /// non-null.
    /// </summary>
    private int[] values;

    private int min;

    private int max;

    private int hits;

    public ValueRun(CounterNode space, int[] values)
    {
        this.space = space;
        this.values = values;
        ComputeRange(values);
    }

    /// <summary>
    /// Builds numComponents copies of value. For example, (node, 3, 4) gives [3,3,3,3] with min =
    /// max = 3. A count of 0 gives an empty array, so min and max both become -1.
    /// </summary>
    public ValueRun(CounterNode space, int value, int numComponents)
    {
        this.space = space;
        values = CreateFilled(value, numComponents);
        ComputeRange(values);
    }

    public CounterNode GetSource()
    {
        return space;
    }

    public int GetMin()
    {
        return min;
    }

    public int GetMax()
    {
        return max;
    }

    public int[] GetValues()
    {
        return values;
    }

    /// <summary>
    /// Scans the given array once, not necessarily the values field, and stores its extremes. For
    /// example, [4,1,7] gives min 1 and max 7. A null or empty array sets both to -1 instead of
    /// leaving the int.MaxValue and int.MinValue seeds.
    /// </summary>
    public void ComputeRange(int[] array)
    {
        int lowest = int.MaxValue;
        int highest = int.MinValue;
        if (array != null && array.Length != 0)
        {
            int i = 0;
            for (int count = array.Length; i < count; i++)
            {
                int item = array[i];
                if (item < lowest)
                {
                    lowest = item;
                }

                if (item > highest)
                {
                    highest = item;
                }
            }
        }
        else
        {
            lowest = (highest = -1);
        }

        min = lowest;
        max = highest;
    }

    /// <summary>
    /// Also true for an empty or null array, because both bounds are then -1.
    /// </summary>
    public bool IsSingleValue()
    {
        return min == max;
    }

    /// <summary>
    /// Groups consecutive equal values into new runs on the same source. For example, [2,2,5,2]
    /// yields runs of 2×2, 5×1 and 2×1, so equal values that are not adjacent are not merged. An
    /// empty array yields an empty list.
    /// </summary>
    public List<ValueRun> SplitByValue()
    {
        List<ValueRun> list = new List<ValueRun>();
        int end;
        for (int start = 0; start < values.Length; start = end)
        {
            int value = values[start];
            int first = start;
            int current;
            // Stops at the first differing element, and the next outer pass starts from that
            // index, because the outer loop assigns start = end.
            for (end = start; end < values.Length; end++)
            {
                current = values[end];
                if (current != value)
                {
                    break;
                }
            }

            if (first < end)
            {
                list.Add(new ValueRun(space, value, end - first));
            }
        }

        return list;
    }

    /// <summary>
    /// Widens a caller-held pair where bounds[0] is a running minimum and bounds[1] a running
    /// maximum. For example, bounds {3,5} with min 1 and max 4 become {1,5}. An empty run has min =
    /// max = -1, which can pull bounds[0] down to -1.
    /// </summary>
    public void ExtendRange(int[] bounds)
    {
        if (min < bounds[0])
        {
            bounds[0] = min;
        }

        if (max > bounds[1])
        {
            bounds[1] = max;
        }
    }

    /// <summary>
    /// Requires a single repeated value with its low bit set, so [5,5] is true and [4,4] false. An
    /// empty run also returns true, since -1 &amp; 1 is 1.
    /// </summary>
    public bool IsOddSingleValue()
    {
        if (min == max && (min & 1) != 0)
        {
            return true;
        }

        return false;
    }

    public void IncrementHits()
    {
        hits++;
    }

    /// <summary>
    /// Acts only when the source is a ValueSink whose efeb() is false. An odd hit count calls
    /// efdz(async). An even count calls efea() only when async is true and the run is an odd single
    /// value. For example, hits 3 calls efdz, and hits 2 with async and values [1] calls efea.
    /// </summary>
    public void Flush(bool async)
    {
        if (!(space is ValueSink sink) || sink.efeb())
        {
            return;
        }

        if ((hits & 1) != 0)
        {
            sink.efdz(async);
        }
        else if (async && IsOddSingleValue())
        {
            sink.efea();
        }
    }

    /// <summary>
    /// Runs must share the same source reference and the same min and max, then match element by
    /// element. Two null arrays count as equal, but a null array never equals a non-null one.
    /// </summary>
    public bool IsSameAs(object obj)
    {
        if (!(obj is ValueRun))
        {
            return false;
        }

        ValueRun other = (ValueRun)obj;
        if (other.space != space)
        {
            return false;
        }

        if (other.min != min)
        {
            return false;
        }

        if (other.max != max)
        {
            return false;
        }

        if (other.values != null && values != null)
        {
            if (other.values.Length != values.Length)
            {
                return false;
            }

            int i = 0;
            for (int count = values.Length; i < count; i++)
            {
                if (other.values[i] != values[i])
                {
                    return false;
                }
            }

            return true;
        }

        if (other.values == null && values == null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Mixes the source hash with min and max through shifts and XORs. Array elements are left out,
    /// so runs that IsSameAs reports equal always get the same hash.
    /// </summary>
    public override int GetHashCode()
    {
        int hash = ((space != null) ? space.GetHashCode() : 0);
        hash = (hash ^ min) + (hash << 19);
        return (hash ^ max) + (hash << 11);
    }

    /// <summary>
    /// Picks a one-letter kind from the source's runtime type, tested in the order written. A
    /// display name is read only for ValueSink, Glyph and NamedNode4 sources. For every other
    /// source the name stays null before it is escaped.
    /// </summary>
    public override string ToString()
    {
        string value = null;
        char kind;
        if (space is ValueSink)
        {
            kind = 'W';
            value = ((ValueSink)space).efdt();
        }
        else if (space is Glyph)
        {
            kind = 'S';
            value = ((Glyph)space).GetSymbol();
        }
        else if (space is ArrayNode3)
        {
            kind = 'A';
        }
        else if (space is PrintSettings)
        {
            kind = 'L';
        }
        else if (space is StructNode)
        {
            kind = 'S';
        }
        else if (space is NamedNode4 namedNode)
        {
            kind = '#';
            value = namedNode.__nc2b9c0025bcb80822d588d08();
        }
        else if (space is ElementWrapper3)
        {
            kind = 'B';
        }
        else if (space is LayoutBlock3)
        {
            kind = 'V';
        }
        else if (space is ChildGroup)
        {
            kind = 'I';
        }
        else
        {
            kind = '?';
        }

        StringBuilder stringBuilder = new StringBuilder("ColorSpace: ");
        stringBuilder.Append(kind);
        stringBuilder.Append(" Values: ");
        stringBuilder.Append(FormatValues(values));
        stringBuilder.Append(" min: ");
        stringBuilder.Append(min);
        stringBuilder.Append(" max: ");
        stringBuilder.Append(max);
        stringBuilder.Append(" priority: ");
        stringBuilder.Append(hits);
        stringBuilder.Append(" Name: ");
        stringBuilder.Append(CharacterClassifier3.EscapeXml(value));
        stringBuilder.Append(")");
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Uses two formats. When the largest value is below 10, values print as adjacent digits, so
    /// [1,0,3] gives "103". Otherwise they print comma-separated, so [12,3] gives "12,3". A null or
    /// empty array, or one with only negative values, gives an empty string.
    /// </summary>
    private string FormatValues(int[] value)
    {
        StringBuilder stringBuilder = new StringBuilder();
        int highest = -1;
        int i;
        int count = (value != null) ? value.Length : 0;
        for (i = 0; i < count; i++)
        {
            int item = value[i];
            if (item > highest)
            {
                highest = item;
            }
        }

        int j;
        if (highest >= 0)
        {
            if (highest < 10)
            {
                for (j = 0; j < count; j++)
                {
                    // 48 is the code of '0', so value 7 appends '7'.
                    stringBuilder.Append((char)(48 + value[j]));
                }
            }
            else
            {
                bool first = true;
                for (int k = 0; k < count; k++)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        stringBuilder.Append(',');
                    }

                    stringBuilder.Append(value[k]);
                }
            }
        }

        return stringBuilder.ToString();
    }

    private static int[] CreateFilled(int value, int count)
    {
        int[] array = new int[count];
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = value;
        }

        return array;
    }
}
/// <summary>
/// Passes "include" and the XInclude namespace to the base class, and sets the title from a
/// separate URI string.
/// </summary>
internal sealed class XmlFileChecker : ProviderBase3, IRule
{
    public XmlFileChecker()
    : base("include", "http://www.w3.org/2001/XInclude")
{
        SetTitle("http://www.w3.org/2001/part11");
    }

    /// <summary>
    /// Runs only when the base URI ends in a file name. Loading succeeds silently and returns an
    /// empty list. Any exception thrown by Load adds exactly one EncodingSource that wraps the
    /// document body.
    /// </summary>
    internal override IList<EncodingSource> GetChildren(Document8 document)
    {
        List<EncodingSource> list = new List<EncodingSource>();
        if (Path.GetFileName(document.BaseURI).Length > 0)
        {
            Uri uri = new Uri(document.BaseURI);
            XmlDocument xmlDocument = new XmlDocument();
            // XmlResolver decides how external references met during Load are fetched, here
            // through the document context's network setting.
            xmlDocument.XmlResolver = new ResourceUrlResolver(document.Context.Network);

            try
            {
                xmlDocument.Load(uri.LocalPath);
            }
            catch (Exception)
            {
                list.Add(new EncodingSource(this, GetDescription(), new ContentWrapper2(document.Body)));
            }
        }

        return list;
    }
}
/// <summary>
/// Format writes "x" followed by the inner label's position. When inner is null it writes nothing
/// at all. ApplyState does nothing here and exists to be overridden.
/// </summary>
internal class ForwardingWriter2 : IFormatter3
{
    protected PointLabel inner;

    internal ForwardingWriter2(PointLabel traceOwner)
    {
        inner = traceOwner;
    }

    internal virtual void ApplyState(IDictionary attr)
    {
    }

    public override void Format(ContentWriter8 writer)
    {
        if (inner != null)
        {
            writer.WriteRaw("x");
            inner.EmitPosition(writer);
        }
    }
}
/// <summary>
/// Reads a table whose header holds a uint16 at 0, an int16 entry count at 2 and an int32 stride at
/// 4. Entries start at byte 8, and each is stride bytes long. For example, with stride 5, item 1 of
/// entry 2 is read at 8 + 2*5 + 2 + 1 = 21.
/// </summary>
internal sealed class EntryTable10 : TypedElement
{
    /// <summary>
    /// Not read from the table data. It comes from Builder2 and is -1 until SetItemCount is called.
    /// </summary>
    private int itemCount;

    private EntryTable10(SortableKey key, BigEndianTable table, int itemCount)
    : base(key, table)
{
        this.itemCount = itemCount;
    }

    public int ReadFlags()
    {
        return IntReader.ReadUInt16(0);
    }

    public int ReadCount()
    {
        return IntReader.ReadInt16(2);
    }

    public int ReadStride()
    {
        return IntReader.ReadInt32(4);
    }

    /// <summary>
    /// Checks the index against the entry count, which is re-read from the table on each call.
    /// Returns the first byte of the entry.
    /// </summary>
    public int ReadEntryOffset(int index)
    {
        if (index < 0 || index >= ReadCount())
        {
            throw new IndexOutOfRangeException();
        }

        return IntReader.ReadUnsignedByte(8 + index * ReadStride());
    }

    /// <summary>
    /// Returns the second byte of the entry.
    /// </summary>
    public int ReadSecondaryOffset(int index)
    {
        if (index < 0 || index >= ReadCount())
        {
            throw new IndexOutOfRangeException();
        }

        return IntReader.ReadUnsignedByte(8 + index * ReadStride() + 1);
    }

    /// <summary>
    /// Items begin after the two leading bytes of each entry. While itemCount is still -1, every
    /// non-negative item index fails the check and throws.
    /// </summary>
    public int ReadItemOffset(int index, int item)
    {
        if (index < 0 || index >= ReadCount() || item < 0 || item >= itemCount)
        {
            throw new IndexOutOfRangeException();
        }

        return IntReader.ReadUnsignedByte(8 + index * ReadStride() + 2 + item);
    }

    internal sealed class Builder2 : LazyWtaBase
    {
        /// <summary>
        /// -1 marks the count as not yet set. Any table created while it is -1 rejects every item
        /// lookup.
        /// </summary>
        private int itemCount = -1;

        protected Builder2(SortableKey key, ByteStreamWriter2 writer)
        : base(key, writer)
{
        }

        protected Builder2(SortableKey key, BigEndianTable table)
        : base(key, table)
{
        }

        public static EntryTable10.Builder2 Create10(SortableKey key, ByteStreamWriter2 writer)
        {
            return new EntryTable10.Builder2(key, writer);
        }

        /// <summary>
        /// Passes the builder's current itemCount into the new table.
        /// </summary>
        protected override CachedValue __n658b16fafea0e8158428062b(BigEndianTable table)
        {
            return new EntryTable10(GetSource(), table, itemCount);
        }

        /// <summary>
        /// Rejects negative counts. Stores the value both on the builder and on the table returned
        /// by GetOrCreateWta, so an existing table and any table built later see the same count.
        /// </summary>
        public void SetItemCount(int count)
        {
            if (count < 0)
            {
                throw new InvalidOperationException("stored values count < 0! Use 'storedValuesPerVertex' attribute of fontwriter class.");
            }

            itemCount = count;
            ((EntryTable10)GetOrCreateWta()).itemCount = count;
        }
    }
}
/// <summary>
/// Resolve walks nodes starting from the parser's audit record, and each node's ChildCount selects
/// an action. Code 15 parses the text after its first character as a long and passes it to
/// ScaleLastByPowerOfTen. Code 17 adds a float and code 24 adds a long. Any other code, a missing
/// record or a wrong end position raises an error.
/// </summary>
internal sealed class NumericValueReader : SourceResolver<SvgRectangle>
{
    public override ValueHolder25<SvgRectangle> CreateBuilder(DocumentSession2 session)
    {
        return new ColorBuilder(session);
    }

    public override SvgRectangle Resolve(DocumentSession2 session, GrammarParser2 parser)
    {
        WrapperNode2 node = parser.GetAuditRecord();
        if (node == null)
        {
            ThrowHelper.ThrowError12();
        }

        ColorBuilder builder = (ColorBuilder)CreateBuilder(session);
        NodeResolver resolver = NodeResolver.Create(node);
        // The body always runs at least once, then repeats while the resolver's step method
        // returns true.
        do
        {
            switch (resolver.__n53a3df958be80e7decce572c().ChildCount())
            {
                case 15:
                    // Numbers are parsed with Resources2.Culture, not the thread culture, so the
                    // same text parses the same way on every machine.
                    builder.ScaleLastByPowerOfTen(long.Parse(resolver.__n53a3df958be80e7decce572c().TextValue().Substring(1), Resources2.Culture));
                    break;
                case 17:
                    builder.AddValue(float.Parse(resolver.__n53a3df958be80e7decce572c().TextValue(), Resources2.Culture));
                    break;
                case 24:
                    builder.AddValue(long.Parse(resolver.__n53a3df958be80e7decce572c().TextValue(), Resources2.Culture));
                    break;
                default:
                    ThrowHelper.ThrowError12();
                    break;
            }
        }
        while (resolver.__n9a7ea0a680829a5faff69b27());

        // The last node's resolved end must sit exactly one before the parser's reported position.
        // This rejects input where the numeric tokens stop short of or run past that point.
        if (resolver.__n53a3df958be80e7decce572c().ResolvedEnd() != parser.__n12f4596d88eabd044fc68750().__naeccd41de2c455a41ee2d52d() - 1)
        {
            ThrowHelper.ThrowError12();
        }

        return builder.GetValue();
    }
}
/// <summary>
/// Dispatches path segments to typed callbacks. VisitPath calls OnPathStart, then VisitSegment for
/// each item in list order, then OnPathEnd. Every hook defaults to doing nothing, so subclasses
/// override only the callbacks they need.
/// </summary>
internal abstract class PathSegmentVisitor
{
    protected void VisitPath(List<PathSeg> list)
    {
        PathSeg current = default(PathSeg);
        OnPathStart(list);
        foreach (PathSeg item in list)
        {
            current = item;
            VisitSegment(current);
        }

        OnPathEnd(list);
    }

    /// <summary>
    /// Wraps each dispatch in OnSegmentStart and OnSegmentEnd. A PathSegType code not listed in the
    /// switch, such as 0, reaches only those two hooks.
    /// </summary>
    protected void VisitSegment(PathSeg seg)
    {
        OnSegmentStart(seg);
        switch (seg.PathSegType)
        {
            case 2:
                VisitMoveToAbs(seg.__n15a37fecdfa80109aeed48f7());
                break;
            case 3:
                VisitMoveToRel(seg.AsMoveToAbs());
                break;
            case 14:
                VisitVerticalLineToAbs(seg.AsMoveToRel());
                break;
            case 15:
                VisitVerticalLineToRel(seg.AsLineToAbs());
                break;
            case 4:
                VisitLineToAbs(seg.AsLineToRel());
                break;
            case 5:
                VisitLineToRel(seg.AsCurveToCubicAbs());
                break;
            case 12:
                VisitHorizontalLineToAbs(seg.AsCurveToCubicRel());
                break;
            case 13:
                VisitHorizontalLineToRel(seg.AsCurveToQuadraticAbs());
                break;
            case 18:
                VisitSmoothQuadToAbs(seg.AsArcAbs());
                break;
            case 19:
                VisitSmoothQuadToRel(seg.AsCurveToQuadraticRel());
                break;
            case 8:
                VisitQuadToAbs(seg.AsLineToHorizontalAbs());
                break;
            case 9:
                VisitQuadToRel(seg.AsArcRel());
                break;
            case 16:
                VisitSmoothCubicToAbs(seg.AsLineToVerticalAbs());
                break;
            case 17:
                VisitSmoothCubicToRel(seg.AsLineToHorizontalRel());
                break;
            case 6:
                VisitCubicToAbs(seg.AsCurveToCubicSmoothAbs());
                break;
            case 7:
                VisitCubicToRel(seg.AsLineToVerticalRel());
                break;
            case 10:
                VisitArcToAbs(seg.AsCurveToQuadraticSmoothRel());
                break;
            case 11:
                VisitArcToRel(seg.AsCurveToQuadraticSmoothAbs());
                break;
            case 1:
                VisitClosePath(seg.AsCurveToCubicSmoothRel());
                break;
        }

        OnSegmentEnd(seg);
    }

    protected virtual void OnPathStart(List<PathSeg> segmentList)
    {
    }

    protected virtual void OnPathEnd(List<PathSeg> segmentList)
    {
    }

    protected virtual void OnSegmentStart(PathSeg segment)
    {
    }

    protected virtual void OnSegmentEnd(PathSeg segment)
    {
    }

    protected virtual void VisitMoveToAbs(MoveToAbsSegment segment)
    {
    }

    protected virtual void VisitMoveToRel(RelativeMoveToSegment segment)
    {
    }

    protected virtual void VisitVerticalLineToAbs(VerticalLinetoSegment segment)
    {
    }

    protected virtual void VisitVerticalLineToRel(VerticalLineToRel segment)
    {
    }

    protected virtual void VisitLineToAbs(FloatPoint3 segment)
    {
    }

    protected virtual void VisitLineToRel(Angle segment)
    {
    }

    protected virtual void VisitHorizontalLineToAbs(SVGPathSegLinetoHorizontalAbs segment)
    {
    }

    protected virtual void VisitHorizontalLineToRel(SvgPathSegLinetoHorizontalRel segment)
    {
    }

    protected virtual void VisitSmoothQuadToRel(CurvetoQuadraticSmoothRelSegment segment)
    {
    }

    protected virtual void VisitSmoothQuadToAbs(PathSegCurvetoQuadraticSmoothAbs segment)
    {
    }

    protected virtual void VisitSmoothCubicToRel(CubicSmoothRelSegment segment)
    {
    }

    protected virtual void VisitQuadToRel(QuadraticRelSegment segment)
    {
    }

    protected virtual void VisitSmoothCubicToAbs(PathSegCubicSmoothAbs segment)
    {
    }

    protected virtual void VisitCubicToRel(CurvetoCubicRelSegment segment)
    {
    }

    protected virtual void VisitQuadToAbs(CurvetoQuadraticAbsSegment segment)
    {
    }

    protected virtual void VisitClosePath(ClosePathSegment segment)
    {
    }

    protected virtual void VisitCubicToAbs(PathSegCurvetoCubicAbs segment)
    {
    }

    protected virtual void VisitArcToRel(SvgPathSegArcRel segment)
    {
    }

    protected virtual void VisitArcToAbs(ArcAbsPathSegment segment)
    {
    }
}
/// <summary>
/// Holds a surface and a document for writers created by CreateWriter, each of which is given this
/// scope. Dispose only sets both references to null and does not dispose them, so the getters
/// return null afterwards.
/// </summary>
internal sealed class ResourceScope3 : IDisposable
{
    private PlotSurface context;

    private DomDocument options;

    private ResourceScope3(PlotSurface writable, DomDocument result)
    {
        SetContext(writable);
        SetOptions(result);
    }

    public static ResourceScope3 Create(PlotSurface writable, DomDocument result)
    {
        return new ResourceScope3(writable, result);
    }

    internal PlotSurface GetContext()
    {
        return context;
    }

    private void SetContext(PlotSurface value)
    {
        context = value;
    }

    internal DomDocument GetOptions()
    {
        return options;
    }

    private void SetOptions(DomDocument value)
    {
        options = value;
    }

    public QueryExecutor CreateWriter()
    {
        return new QueryExecutor(this);
    }

    public void Dispose()
    {
        ReleaseResources(disposing: true);
        GC.SuppressFinalize(this);
    }

    protected void ReleaseResources(bool disposing)
    {
        if (GetContext() != null)
        {
            SetContext(null);
        }

        if (GetOptions() != null)
        {
            SetOptions(null);
        }
    }
}
/// <summary>
/// Wrap splits on single spaces, so repeated spaces produce empty words. It greedily adds words
/// while the line so far plus the next word measures narrower than width. For example, if "aa bb"
/// fits but "aa bb cc" does not, the lines are "aa bb" and "cc".
/// </summary>
internal sealed class TextLayout5 : TextLayoutBase3
{
    public override TextLine4[] Wrap(string s, float width, ColorValue9 device, TextFont font)
    {
        List<TextLine4> list = new List<TextLine4>();
        int i = 0;
        string[] array = s.Split(' ');
        while (i < array.Length)
        {
            string text = string.Empty;
            int count;
            for (count = 0; i + count < array.Length && MeasureText(text + array[i + count], font).Width < width; count++)
            {
                text = text + array[i + count] + " ";
            }

            // A word wider than width on its own still gets its own line. This guarantees i
            // advances on every pass and the loop ends.
            if (count == 0)
            {
                text = array[i];
                count = 1;
            }

            list.Add(new TextLine4(device, font, text.Trim(), this));
            i += count;
        }

        return list.ToArray();
    }

    /// <summary>
    /// Pads a line toward width by doubling spaces. The limit is width minus half the line's
    /// average character width. While the measured text is narrower than that limit, it widens the
    /// next gap after start, then moves start past both spaces. So each gap widens at most once: "a
    /// b c" becomes "a  b c", then "a  b  c".
    /// </summary>
    public override string __n97d8531e75fcea8bbf9c5859(TextLine4 line, float width)
    {
        SizeF sizeF = line.GetSize();
        float charWidth = sizeF.Width / line.GetText().Length;
        float limit = width - charWidth / 2f;
        string text = line.GetText();
        int start = 0;
        while (true)
        {
            sizeF = MeasureText(text, line.GetStyle());
            if (!(sizeF.Width < limit))
            {
                break;
            }

            int space = text.IndexOf(' ', start);
            if (space == -1 || space >= text.Length)
            {
                break;
            }

            text = text.Insert(space, " ");
            start = space + 2;
            if (start >= text.Length)
            {
                break;
            }
        }

        return text;
    }
}
