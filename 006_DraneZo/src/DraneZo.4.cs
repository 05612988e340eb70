/*
 * Holds several separate pieces. A record reader parses a header of counts, index values and an
 * offset, and looks up the indexed records on demand, keeping those that carry code tables. A
 * ticket counter lets callers wait their turn, and it also exposes its fields and its two
 * operations through numeric member ids. A width map answers per-code queries from an ordered list
 * of ranges. The rest are a registry that merges a fixed set of rule handlers, a holder that
 * parses its text on first use, and a rule that pushes a block scope on entry and pops it on
 * restore.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

internal partial class RecordReaderBase {
    protected RecordReaderBase.HeaderParser Header;
    protected RecordReader3 Reader;
    /// <summary>
    /// Null until the first GetChildValue call. Only records that are CodeTableReader are kept, so
    /// a position here can differ from the same position in GetIndices when other record types are
    /// skipped.
    /// </summary>
    private List<RecordReaderBase> children;
    protected short Flags;
    /// <summary>
    /// The HeaderParser constructor has already run ParseHeader, so the header is fully read here.
    /// A negative root length is rejected before Initialize, so OnInitialized overrides only run
    /// for a non-negative length.
    /// </summary>
    public RecordReaderBase (RecordReaderBase.HeaderParser a) {
        Reader = a.GetReader();
        Header = a;
        if (Header.GetRootLength() < 0) 
        {
            throw new CorruptDataException(StringDecoder2.GetString(1581141537));
        }
        Initialize();
    }
    protected virtual void OnInitialized () {
    }
    protected virtual void Initialize () {
        OnInitialized();
    }
    private void LoadChildren () {
        if (children == null) {
            children = new List<RecordReaderBase>();
        }
        for (int a = 0; a < GetIndices().Length; a++) {
            RecordReaderBase b = Reader.FindRecord(GetIndices()[a]);
            // Records of any other type are dropped without an error.
            if (b is CodeTableReader) {
                children.Add(b);
            }
        }
    }
    protected HuffmanCodeTable GetChildValue (int a) {
        if (children == null) {
            LoadChildren();
        }
        // The index counts into the filtered list, not into GetIndices.
        if (a < 0 || a >= children.Count) {
            throw new CorruptDataException(StringDecoder2.GetString(1581141537));
        }
        return (children[a] as CodeTableReader).GetTable();
    }
    protected RecordReaderBase.ReadKind GetKind () {
        // Only bit 1 of Flags is tested; other bits do not affect the kind.
        if ((Flags & 1) != 0) {
            return RecordReaderBase.ReadKind.Flagged;
        }
        return RecordReaderBase.ReadKind.Plain;
    }
    internal int GetLength () {
        return Header.GetRootLength();
    }
    internal int GetStride () {
        return Header.GetStrideValue();
    }
    internal int GetOffset () {
        return Header.GetOffsetValue();
    }
    internal int[] GetIndices () {
        return Header.GetIndexValues();
    }
    internal bool HasFlagBit () {
        // Tests bit 2 of the header's stride value, which is a different source from the Flags
        // field that GetKind reads.
        return (Header.GetStrideValue() & 2) != 0;
    }
    internal sealed class HeaderParser {
        private int rootLength;
        private int format;
        private int strideValue;
        private int offsetValue;
        private int[] indexValues;
        private RecordReader3 reader;
        internal HeaderParser (RecordReader3 a) {
            reader = a;
            ParseHeader();
        }
        internal int GetRootLength () {
            return rootLength;
        }
        internal int GetFormat () {
            return format;
        }
        internal int GetStrideValue () {
            return strideValue;
        }
        internal int GetOffsetValue () {
            return offsetValue;
        }
        internal int[] GetIndexValues () {
            return indexValues;
        }
        internal RecordReader3 GetReader () {
            return reader;
        }
        /// <summary>
        /// Fields are read in a fixed order: root length, format, an index-count value, the index
        /// values, one discarded read and the offset. Each read after the first is preceded by an
        /// end check that throws EndOfDataException.
        /// </summary>
        internal void ParseHeader () {
            rootLength = GetReader().ReadBits(4);
            if (GetReader().IsAtEnd()) 
            {
                throw new EndOfDataException();
            }
            format = GetReader().ReadBits(1);
            // Only the low six bits of format become the stride; bit 64 is checked again further
            // down to choose the width of the discarded read.
            strideValue = format & 63;
            if (GetReader().IsAtEnd()) 
            {
                throw new EndOfDataException();
            }
            int a = GetReader().ReadBits(1);
            // The shifted value picks the case. 5 and 6 are rejected and 7 means an extended
            // count; any other value is used directly as the number of index values, so 96 gives
            // 96 >> 5 = 3.
            int b = a >> 5;
            if (b == 5 || b == 6) 
            {
                throw new CorruptDataException(StringDecoder2.GetString(1581141515));
            }
            if (b == 7) 
            {
                // The first value moves up 24 bits and three more are joined below it. The mask on
                // the next line keeps the low 29 bits, which clears the top three bits that
                // encoded 7.
                a = a << 24 | GetReader().ReadBits(3);
                b = a & 536870911;
                // Skips (b + 1) >> 3 reads without keeping them, so an extended count of 16 skips
                // 2.
                for (int d = b + 1 >> 3, c = 0; c < d; c++) 
                {
                    if (GetReader().IsAtEnd()) 
                    {
                        throw new EndOfDataException();
                    }
                    GetReader().ReadBits(1);
                }
            }
            if (GetReader().IsAtEnd()) 
            {
                throw new EndOfDataException();
            }
            // The width of each index read depends on the root length: 200 gives 1, 300 gives 2
            // and 70000 gives 4.
            int e = 4;
            if (rootLength <= 256) 
            {
                e = 1;
            } else if (rootLength <= 65536) 
            {
                e = 2;
            }
            List<int> g = new List<int>();
            for (int c = 0; c < b; c++) 
            {
                if (GetReader().IsAtEnd()) 
                {
                    throw new EndOfDataException();
                }
                g.Add(GetReader().ReadBits(e));
            }
            indexValues = g.ToArray();
            // When format bit 64 is set, the read passes 4 instead of 1. Its result is discarded;
            // it only moves the reader forward before the offset.
            int f = (format & 64) == 0 ? 1 : 4;
            GetReader().ReadBits(f);
            if (GetReader().IsAtEnd()) 
            {
                throw new EndOfDataException();
            }
            offsetValue = GetReader().ReadBits(4);
        }
    }
}
/// <summary>
/// Callers take increasing tickets and proceed once ServedTicket reaches theirs. Each Release lets
/// one more ticket through. Gate is used only as the monitor object for these steps.
/// </summary>
internal sealed class TimedSignal: DynamicMemberBase {
public Object Gate;
public System.Threading.ManualResetEvent Signal;
public Int32 NextTicket;
public Int32 ServedTicket;
public TimedSignal () {
    InitializeState(this);
}
    /// <summary>
    /// Served 0 and next 1 mean the first WaitTurn gets ticket 1 and blocks until one Release
    /// raises ServedTicket to 1.
    /// </summary>
    protected static void InitializeState (TimedSignal a) {
        a.ServedTicket = 0;
        a.NextTicket = 1;
        a.Signal = new System.Threading.ManualResetEvent(false);
        a.Gate = new DynamicObjectMap(new Int32[0], new Object[0], new Int32[0], new Double[0]);
    }
public Boolean WaitTurn (OptionalValue<Double> a) {
    Int32 ticket;
    lock (Gate) {
        ticket = NextTicket;
        NextTicket = NextTicket + 1;
        // A ticket that is already covered returns at once. For example, after two Releases with
        // no waiters, ServedTicket is 2, so tickets 1 and 2 pass without waiting.
        if (ticket <= ServedTicket) {
            return true;
        }
        // The event is reset under the same lock that hands out the ticket. Waiters re-check their
        // ticket and wait on that lock's monitor, which every Release pulses, so none can miss it.
        Signal.Reset();
    }
    if (!a.HasValue) {
        // Waiters wait on the lock that each Release pulses, waking them all. The loop re-checks
        // the ticket under the lock so that only the caller whose turn has come leaves.
        lock (Gate) {
            while (ticket > ServedTicket) {
                System.Threading.Monitor.Wait(Gate);
            }
        }
        return true;
    }
    // The deadline is absolute, in seconds, so each pass of the loop waits only for what is left
    // after earlier wake-ups.
    Double deadline = PlatformHelper.GetUnixTimeSeconds() + a.Value;
    lock (Gate) {
        while (ticket > ServedTicket) {
            Double remaining = deadline - PlatformHelper.GetUnixTimeSeconds();
            // The remaining seconds become milliseconds for Wait, so 1.5 s left waits 1500 ms. A
            // deadline that has passed or a wait that times out both count as failure.
            if (remaining <= 0d || !System.Threading.Monitor.Wait(Gate, (Int32)(remaining * 1000d))) {
                // Giving up still calls Release, so ServedTicket moves on by one just as it would
                // after a completed turn.
                Release();
                return false;
            }
        }
    }
    return true;
}
public void Release () {
    lock (Gate) {
        ServedTicket++;
        // The event is set for anything observing Signal; WaitTurn itself waits on Gate's monitor,
        // which PulseAll wakes.
        Signal.Set();
        System.Threading.Monitor.PulseAll(Gate);
    }
}
    /// <summary>
    /// Writes by member id go to the matching field and hand the value back. Unknown ids fall
    /// through to the base class.
    /// </summary>
    public override double GetDoubleWithFlag (String a, Int32 b, Double c, Boolean d) {
        switch (b) {
            case 293985672:
                ServedTicket = (Int32) c;
                return c;
            case 127488538:
                NextTicket = (Int32) c;
                return c;
            case 877441228:
                Gate = c;
                return c;
            default:
                return base.GetDoubleWithFlag(a, b, c, d);
        }
    }
    public override Object GetObjectWithFlag (String a, Int32 b, Object c, Boolean d) {
        // The same ids as the numeric setter, plus one for Signal. Values are converted with
        // StringOps.ToInt32 rather than a cast.
        switch (b) {
            case 293985672:
                ServedTicket = StringOps.ToInt32(c);
                return c;
            case 127488538:
                NextTicket = StringOps.ToInt32(c);
                return c;
            case 1021796563:
                Signal = (System.Threading.ManualResetEvent) c;
                return c;
            case 877441228:
                Gate = c;
                return c;
            default:
                return base.GetObjectWithFlag(a, b, c, d);
        }
    }
    public override Object GetFlags (String a, Int32 b, Boolean c, Boolean d, Boolean e) {
        switch (b) {
            case 127488538:
                return NextTicket;
            case 293985672:
                return ServedTicket;
            case 877441228:
                return Gate;
            case 1324505717:
                // The two method ids return a binding, not a value, so the member can be called
                // later through Invoke with the same id.
                return new TargetMethodBinding(this, StringDecoder2.GetString(1580456949), 1324505717);
            case 1021796563:
                return Signal;
            case 1491961287:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579328385), 1491961287);
            default:
                return base.GetFlags(a, b, c, d, e);
        }
    }
    public override double GetNumberWithFlags (String a, Int32 b, Boolean c, Boolean d) {
        switch (b) {
            case 127488538:
                return NextTicket;
            case 293985672:
                return ServedTicket;
            case 877441228:
                return (double)StringOps.ToNumber(Gate);
            default:
                return base.GetNumberWithFlags(a, b, c, d);
        }
    }
    public override Object Invoke (String a, Int32 b, Object[] c) {
        if (b == 1324505717) {
            // The optional first argument is converted to a Double timeout; an empty argument
            // array passes null to the conversion. The bool result goes back boxed as an object.
            return WaitTurn(OptionalValue<Object>.FromObjectAs<Double>(c.Length != 0 ? c[0] : null));
        }
        if (b != 1491961287) {
            return base.Invoke(a, b, c);
        }
        // Release has no result, so the caller receives null.
        Release();
        return null;
    }
    public override void SetHandler (DynamicArray<String> a) {
        // Four decoded names are added before the base class adds its own.
        a.Add(StringDecoder2.GetString(1579369531));
        a.Add(StringDecoder2.GetString(1579382883));
        a.Add(StringDecoder2.GetString(1579375647));
        a.Add(StringDecoder2.GetString(1579372609));
        base.SetHandler(a);
    }
}
/// <summary>
/// Widths per code come from an ordered list of ranges. Lookups stop at the first range that claims
/// a code, so earlier ranges take precedence over later ones.
/// </summary>
internal sealed class OverrideMap {

    private readonly DocumentContext context;

    private readonly List<RangeSeries> ranges = new List<RangeSeries>();
    public OverrideMap(DocumentContext a) {
        context = a;
    }
    /// <summary>
    /// The list itself is cast to DocumentContext for the shared constructor, then its entries are
    /// read.
    /// </summary>
    public OverrideMap(IMutableNodeList a): this ((DocumentContext)a) {
        ReadEntries(a);
    }
    /// <summary>
    /// Returned by GetValue for any code that no range covers.
    /// </summary>
    private static Int32 defaultWidth = 1000;
    /// <summary>
    /// Entries are a flat list. A start code followed by an array forms one entry of two items. A
    /// start code, an end code and a width form one entry of three items; for example, 10 20 250
    /// becomes ConstantRange(10, 20, 250).
    /// </summary>
    private void ReadEntries(IMutableNodeList a) {
        Int32 v0 = 0;
        while (v0 < a.GetCount()) {
            INumericValue first = a[v0++].GetSm();
            IStreamObject item = a[v0++];
            IMutableNodeList widths = item.GetSdl();
            if (widths != null) {
                this .ranges.Add(new ExtendableRange(first.IntValue(), widths));
            } else if (item.HasSm()) {
                INumericValue last = item.GetSm();
                INumericValue width = a[v0++].GetSm();
                this .ranges.Add(new ConstantRange(first.IntValue(), last.IntValue(), width.DoubleValue()));
            } else if (item.HasWav()) {
                // A lazy reference is resolved first so that its number can serve as the end code.
                INumericValue last = ((LazyPdfObject)(object)item).Resolve().GetSm();
                INumericValue width = a[v0++].GetSm();
                this .ranges.Add(new ConstantRange(first.IntValue(), last.IntValue(), width.DoubleValue()));
            }
        }
    }
    public Double GetValue (Int32 a) {
        for (Int32 b = 0; b < ranges.Count; b++) 
        {
            ITableMetrics c = ranges[b];
            if (c.IsHeaderRow(a)) 
            {
                return c.GetCellWidth(a);
            }
        }
        return defaultWidth;
    }
    public Boolean HasValue (Int32 a) {
        for (Int32 b = 0; b < ranges.Count; b++) 
        {
            ITableMetrics c = ranges[b];
            if (c.IsHeaderRow(a)) 
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// The first range that accepts the width through SetCellWidth also receives SetCellHeight with
    /// the same value. When no range accepts it, the code becomes a new one-width range at the end
    /// of the list.
    /// </summary>
    public void SetValue (Int32 a, Double b) {
        for (Int32 c = 0; c < ranges.Count; c++) 
        {
            ITableMetrics d = ranges[c];
            if (d.SetCellWidth(a, b)) 
            {
                d.SetCellHeight(a, b);
                return;
            }
        }
        ranges.Add(new ExtendableRange(a, PdfObjectFactory.CreateNumberArray(context, new Double[]{b})));
    }
    /// <summary>
    /// Collects each range's cells in list order into one new array.
    /// </summary>
    public IMutableNodeList ToPairs () {
        IMutableNodeList a = PdfObjectFactory.CreateArray(context);
        for (Int32 b = 0; b < ranges.Count; b++) 
        {
            ITableMetrics c = ranges[b];
            a.AddRange(c.GetCells());
        }
        return a;
    }
}
internal sealed class RuleRegistry: CallNodeBase {
    /// <summary>
    /// Merges a fixed sequence of handlers into this node, all built with the same Owner and
    /// Context, and returns this node itself.
    /// </summary>
    internal override CallNodeBase CreateChild (List<String> a = null) {
        MergeInto(new NullTransform(Owner, Context, null, null));
        MergeInto(new TextRenderer3(Owner, Context, null, null));
        MergeInto(new SectionWriter4(Owner, Context, null, null));
        MergeInto(new AlignmentTagProcessor(Owner, Context, null, null));
        MergeInto(new ExpressionResolver(Owner, Context, null, null));
        MergeInto(new CommandBase3(Owner, Context, null, null));
        MergeInto(new PrefixResolver2(Owner, Context));
        MergeInto(new PrefixHandler12(Owner, Context));
        MergeInto(new PrefixHandler13(Owner, Context));
        MergeInto(new PrefixHandler14(Owner, Context));
        MergeInto(new PrefixHandler10(Owner, Context));
        MergeInto(new AtRuleHandler(Owner, Context));
        MergeInto(new PrefixTagParser(Owner, Context));
        MergeInto(new PrefixMatchSetting(Owner, Context));
        MergeInto(new PrefixHandler5(Owner, Context));
        MergeInto(new FontStyleHandler(Owner, Context));
        MergeInto(new PrefixHandler15(Owner, Context));
        MergeInto(new PrefixHandler3(Owner, Context));
        MergeInto(new PropertyParser3(Owner, Context));
        MergeInto(new PrefixHandler16(Owner, Context));
        MergeInto(new ResourceLoader(Owner, Context));
        MergeInto(new ImageTagHandler(Owner, Context));
        MergeInto(new PrefixedCommandHandler2(Owner, Context));
        MergeInto(new PrefixHandler17(Owner, Context));
        MergeInto(new PrefixHandler9(Owner, Context));
        MergeInto(new KeywordRule(Owner, Context));
        MergeInto(new PrefixCommandHandler(Owner, Context));
        MergeInto(new EmphasisTagHandler(Owner, Context));
        MergeInto(new PrefixedHandler(Owner, Context));
        MergeInto(new PrefixHandler11(Owner, Context));
        MergeInto(new PrefixHandler7(Owner, Context));
        MergeInto(new PrefixCommandHandler2(Owner, Context));
        MergeInto(new HatchPatternFactory(Owner, Context));
        MergeInto(new PrefixedResourceHandler(Owner, Context));
        MergeInto(new PrefixHandler6(Owner, Context));
        MergeInto(new PrefixedCommandHandler(Owner, Context));
        MergeInto(new PrefixHandler18(Owner, Context));
        MergeInto(new CommandHandler(Owner, Context));
        MergeInto(new PropertyParser(Owner, Context));
        MergeInto(new AlignmentHandler(Owner, Context));
        MergeInto(new LinearGradientFactory(Owner, Context));
        MergeInto(new PrefixedEntry(Owner, Context));
        MergeInto(new PointValueParser(Owner, Context));
        MergeInto(new PrefixHandler8(Owner, Context));
        MergeInto(new SetDirectiveHandler(Owner, Context));
        MergeInto(new PrefixedSettingHandler(Owner, Context));
        MergeInto(new InlineResourceHandler(Owner, Context));
        MergeInto(new FontStyleHandler2(Owner, Context));
        MergeInto(new PrefixHandler(Owner, Context));
        MergeInto(new PrefixedResolver(Owner, Context));
        MergeInto(new NameResolver4(Owner, Context));
        MergeInto(new PrefixedCommand(Owner, Context));
        MergeInto(new ElementPrefixHandler(Owner, Context));
        MergeInto(new FontTagParser(Owner, Context));
        MergeInto(new PrefixResolver(Owner, Context));
        MergeInto(new PrefixHandler2(Owner, Context));
        return this;
    }
}
/// <summary>
/// Holds source text and its parse result, and parses the source on first demand.
/// </summary>
internal sealed class LazyParsedText {
    private string source;
    private ItemLists2 parsed;
    public string GetSource () {
        return source;
    }
    public void SetSource (string a) {
        source = a;
    }
    public static ItemLists2 ParseText (string a) {
        // ASCII encoding turns any non-ASCII character into '?' before parsing.
        byte[] v0 = Encoding.ASCII.GetBytes(a);
        System.IO.MemoryStream v1 = new System.IO.MemoryStream();
        v1.Write(v0, 0, v0.Length);
        return ParseStream(v1);
    }
    public static ItemLists2 ParseStream (Stream a) {
        System.IO.TextWriter v0 = new StringWriter(new StringBuilder());
        SourceParser v1 = new SourceParser(new StreamSource4(a));
        ConsoleLogger v2 = v1.Errors;
        // Parser errors go to an in-memory StringWriter that nothing here reads back.
        v2.output = v0;
        v1.Parse();
        return v1.Result;
    }
    public ItemLists2 GetParsed () {
        // Parses only when no result is cached and source is set, so a null source returns
        // whatever SetParsed last stored. Once a result is cached, later SetSource calls do not
        // change it until SetParsed replaces it.
        if (parsed == null && source != null) {
            parsed = ParseText(source);
        }
        return parsed;
    }
    public void SetParsed (ItemLists2 a) {
        parsed = a;
    }
}
internal sealed class ScopeHandler: RuleBase2 {
    /// <summary>
    /// Entering pushes a block scope and starts a new empty row in the buffer. It returns false
    /// both here and in CanRestore, and each push here is matched by the pop in CanRestore.
    /// </summary>
    public override bool CanEnter (Element6 a, ScopeContext2 b) {
        b.PushScope(AccessLevel.Block);
        b.GetBuffer().Rows.Add(new List<StringBuilder>());
        return false;
    }
    public override bool CanRestore (Element6 a, ScopeContext2 b) {
        b.PopScope();
        return false;
    }
}
