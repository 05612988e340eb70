/// <summary>
/// A recursive byte scanner, plus the small value and helper types used around it. Each SearchNode
/// reads the shared Input array. A node can start at a position when one of its Suffixes matches
/// there, and its scan stops when one of its Prefixes matches. Search steps forward and offers each
/// position to the enabled children in order. The first child that matches scans recursively, and
/// the parent then resumes at the position the child reports. When a node finishes, it calls
/// OnAttach on its host, which SetChildren sets to the parent, so results flow upward, as LexerRoot
/// shows by turning finished children into FontCommand entries. Nodes that are ScanContext also
/// count steps and check that count before a prefix counts as a match.
/// </summary>
abstract class SearchNode : IFontVisitor
{
    private SearchNode[] children;
    /// <summary>
    /// Patterns FindMatch checks to end this node's scan; subclasses assign them, as LexerRoot
    /// does.
    /// </summary>
    protected byte[][] Prefixes;
    /// <summary>
    /// Patterns TryMatchAt checks to decide whether this node can begin at a position; array order
    /// is priority order.
    /// </summary>
    protected byte[][] Suffixes;
    /// <summary>
    /// Start offset of the latest Search; it is not read anywhere in this class.
    /// </summary>
    protected int Position;
    protected byte[] Input;
    private bool enabled;
    private bool terminal;
    private SearchNode parent;
    private bool root;
    /// <summary>
    /// When set, FindMatch ends the scan at once with an empty match, but only if Prefixes has at
    /// least one entry, because the check sits inside the loop.
    /// </summary>
    private bool skipped;
    /// <summary>
    /// Assigned by the parent's SetChildren; it receives OnAttach(this) when this node's Search
    /// finishes.
    /// </summary>
    private IFontVisitor host;
    private NodeOwner owner;
    public SearchNode(SearchNode a, byte[] b)
    {
        Input = b;
        children = new SearchNode[0];
        enabled = true;
        skipped = false;
        terminal = false;
        root = false;
        parent = a;
    }
    public SearchNode GetParent()
    {
        var x = this.parent;
        return x;
    }
    public byte[][] GetSuffixes()
    {
        var x = Suffixes;
        return x;
    }
    public byte[][] GetPrefixes()
    {
        var x = Prefixes;
        return x;
    }
    public SearchNode[] GetChildren()
    {
        var x = children;
        return x;
    }
    /// <summary>
    /// Clears the host of the outgoing children before swapping in the new ones, so only current
    /// children report to this node.
    /// </summary>
    public void SetChildren(SearchNode[] a)
    {
        DetachChildren();
        children = a;
        AttachChildren();
    }
    public bool IsEnabled()
    {
        var x = enabled;
        return x;
    }
    public void SetEnabled(bool a)
    {
        enabled = a;
    }
    protected bool IsSkipped()
    {
        var x = skipped;
        return x;
    }
    protected void SetSkipped(bool a)
    {
        skipped = a;
    }
    public bool IsRoot()
    {
        var x = root;
        return x;
    }
    public void SetRoot(bool a)
    {
        root = a;
    }
    protected bool IsTerminal()
    {
        var x = terminal;
        return x;
    }
    protected void SetTerminal(bool a)
    {
        terminal = a;
    }
    public IFontVisitor GetHost()
    {
        var x = host;
        return x;
    }
    public void SetHost(IFontVisitor a)
    {
        host = a;
    }
    public NodeOwner GetOwner()
    {
        var x = owner;
        return x;
    }
    public void SetOwner(NodeOwner a)
    {
        owner = a;
    }
    /// <summary>
    /// Root nodes first test for an ending prefix at a and skip the loop if one is found; non-root
    /// nodes always run at least one step. Each step advances the counter, lets the first matching
    /// child consume input, and moves on. The loop ends when a prefix matches at i or i reaches the
    /// last index. For example, with an Input of 10 bytes and no prefix found, i stops at 9 and b
    /// becomes 9.
    /// </summary>
    public virtual void Search(int a, out int b)
    {
        Reset();
        NotifyOwner();
        Position = a;
        int i = a;
        // For non-root nodes, short-circuiting skips FindMatch here, so b is assigned by the loop
        // condition instead.
        if (!IsRoot() || FindMatch(a, out b) == null)
        {
            do
            {
                Advance(i);
                SearchNode l = null;
                foreach (SearchNode x in GetChildren())
                {
                    // A child only takes over if its start pattern ends before the last byte; it
                    // then scans from just past that pattern.
                    if (x.IsEnabled() && x.TryMatchAt(i, out byte[] bytes, out int y) && y < Input.Length - 1)
                    {
                        l = x;
                        l.Search(y, out int z);
                        i = z;
                        break;
                    }
                }
                // A terminal child's reported end is used as is; otherwise the parent steps one
                // byte past it, or one byte past i if no child matched.
                if (l == null || !l.IsTerminal())
                    ++i;
            }
            while (FindMatch(i, out b) == null && i < Input.Length - 1);
        }
        // No prefix matched (b is -1) and the input is used up, so the end of input becomes the
        // result.
        if (b == -1 && i >= Input.Length - 1)
            b = i;
        NotifyHost();
        // Clears the skipped flag and ScanContext state again, so nothing carries over into the
        // next Search.
        Reset();
    }
    /// <summary>
    /// Subclasses that override this call base.Reset so the skipped flag and ScanContext state are
    /// still reinitialised.
    /// </summary>
    public virtual void Reset()
    {
        SetSkipped(false);
        ScanContext ctxInfo = this as ScanContext;
        if (ctxInfo != null)
        {
            ctxInfo.fpc(0);
            ctxInfo.fpe(int.MinValue);
        }
    }
    /// <summary>
    /// The first suffix that matches wins, and c is the index just past it; for example, a 2-byte
    /// suffix at a=5 gives c=7. With no match, c stays -1.
    /// </summary>
    protected virtual bool TryMatchAt(int a, out byte[] b, out int c)
    {
        b = null;
        c = -1;
        foreach (byte[] name in GetSuffixes())
        {
            if (ByteMatcher.ekt(Input, a, name))
            {
                c = a + name.Length;
                b = name;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// For a non-terminal node, b is the index of the match's last byte; for a terminal node, b is
    /// the match start. For example, a 3-byte prefix at a=4 gives 6 or 4. A ScanContext also needs
    /// fpb() to be at least fpd(). With no match, b is -1 and null is returned.
    /// </summary>
    protected virtual byte[] FindMatch(int a, out int b)
    {
        foreach (byte[] name in GetPrefixes())
        {
            if (IsSkipped())
            {
                b = a;
                return new byte[0];
            }
            if (ByteMatcher.ekt(Input, a, name) && ((!(this is ScanContext context) || context.fpb() >= context.fpd())))
            {
                if (!IsTerminal())
                    b = a + name.Length - 1;
                else
                    b = a;
                return name;
            }
        }
        b = -1;
        return null;
    }
    /// <summary>
    /// If this is a ScanContext whose parent is an ase with a non-empty drp stack, one value is
    /// popped. It is passed to fpe, truncated to int, only if it is a double; any other value is
    /// dropped. After that, the owner is told through ipg.
    /// </summary>
    protected virtual void NotifyOwner()
    {
        ScanContext ctxInfo = this as ScanContext;
        if (ctxInfo != null)
        {
            ase e = GetParent() as ase;
            if (e != null && e.drp().Count > 0)
            {
                object offset = e.drp().Pop();
                if (offset is double d)
                    ctxInfo.fpe((int)d);
            }
        }
        if (GetOwner() != null)
            GetOwner().ipg(this);
    }
    protected virtual void NotifyHost()
    {
        if (GetHost() != null)
            GetHost().OnAttach(this);
    }
    /// <summary>
    /// Runs once per loop step in Search; for a ScanContext, it adds one to the value read through
    /// fpb and passes the result to fpc.
    /// </summary>
    protected virtual void Advance(int a)
    {
        ScanContext ctxInfo = this as ScanContext;
        if (ctxInfo != null)
        {
            int counter = ctxInfo.fpb();
            ctxInfo.fpc(counter + 1);
        }
    }
    private void AttachChildren()
    {
        foreach (var x in children)
        {
            x.SetHost(this);
        }
    }
    private void DetachChildren()
    {
        if (children != null && children.Length != 0)
        {
            foreach (var c in children)
            {
                c.SetHost(null);
            }
        }
    }
    /// <summary>
    /// Does nothing by default; hosts override it to collect each child that has finished
    /// searching.
    /// </summary>
    public virtual void OnAttach(object a)
    {
    }
}

sealed class IndexedPair
{
    public int Index;
    public System.Collections.Generic.KeyValuePair<byte, byte> Pair;
    public IndexedPair(int a, System.Collections.Generic.KeyValuePair<byte, byte> b)
    {
        Index = a;
        Pair = b;
    }
}

/// <summary>
/// Appends bytes into a fixed array that never grows; writing past the capacity given to the
/// constructor throws IndexOutOfRangeException.
/// </summary>
sealed class ByteWriter
{
    private byte[] buffer;
    private int length = 0;
    public ByteWriter(int a)
    {
        buffer = new byte[a];
    }
    public void Write(byte a)
    {
        int index = 0;
        var data = buffer;
        index = length;
        length = index + 1;
        data[index] = a;
    }
    /// <summary>
    /// Returns the whole backing array, unused tail included; GetLength tells how many bytes are
    /// valid.
    /// </summary>
    public byte[] GetBuffer()
    {
        var x = buffer;
        return x;
    }
    public int GetLength()
    {
        var x = length;
        return x;
    }
}

sealed class PiecewiseFunction : FunctionBase, FontTableEntry
{
    private CapabilityList[] zoneSegments;
    private CapabilityList[] snapSegments;
    /// <summary>
    /// Each inner array is read as consecutive (start, end) pairs, and an odd trailing value is
    /// ignored; for example, {1, 2, 3} yields one StemRange(1, 2).
    /// </summary>
    public PiecewiseFunction(double[][] a, double[][] b)
    {
        zoneSegments = new CapabilityList[a.Length];
        snapSegments = new CapabilityList[b.Length];
        for (int i = 0; i < a.Length; i++)
        {
            zoneSegments[i] = new CapabilityList();
            for (int j = 0; j < a[i].Length - 1; j += 2)
            {
                zoneSegments[i].Add(new StemRange(a[i][j], a[i][j + 1]));
            }
        }
        for (int k = 0; k < b.Length; k++)
        {
            snapSegments[k] = new CapabilityList();
            for (int l = 0; l < b[k].Length - 1; l += 2)
                snapSegments[k].Add(new SnapSlider(b[k][l], b[k][l + 1]));
        }
    }
    public CapabilityList[] GetAokSegments()
    {
        var x = zoneSegments;
        return x;
    }
    public CapabilityList[] GetHoSegments()
    {
        var x = snapSegments;
        return x;
    }
    /// <summary>
    /// Uses the same search order as Evaluate: zone ranges first, then snap sliders.
    /// </summary>
    public bool Covers(double a)
    {
        foreach (CapabilityList segments in zoneSegments)
            foreach (FontTableEntry x in segments)
                if (((StemRange)x).IsInsideZone(a))
                    return true;
        foreach (CapabilityList segments in snapSegments)
            foreach (FontTableEntry y in segments)
                if (((SnapSlider)y).IsWithinSnap(a))
                    return true;
        return false;
    }
    /// <summary>
    /// The first zone range containing a clamps it, and only if no zone range does are the snap
    /// sliders tried. A value outside every segment is returned unchanged.
    /// </summary>
    public double Evaluate(double a)
    {
        foreach (CapabilityList segments in zoneSegments)
            foreach (StemRange range in segments)
                if (range.IsInsideZone(a))
                    return range.ClampToZone(a);
        foreach (CapabilityList segments in snapSegments)
            foreach (SnapSlider slider in segments)
                if (slider.IsWithinSnap(a))
                    return slider.ClampToSnap(a);
        return a;
    }
}

/// <summary>
/// Each field pairs a numeric code with message text fetched through StringDecoder when the type is
/// initialised.
/// </summary>
sealed class ErrorCodes2
{
    // FIELDS
    public static MessageFormatter ErrorCode2501 = new MessageFormatter(2501, StringDecoder.GetString(1905217294));
    public static MessageFormatter ErrorCode2502 = new MessageFormatter(2502, StringDecoder.GetString(1905217409));
    public static MessageFormatter ErrorCode2503 = new MessageFormatter(2503, StringDecoder.GetString(1905217449));
    public static MessageFormatter ErrorCode2504 = new MessageFormatter(2504, StringDecoder.GetString(1905217482));
    public static MessageFormatter ErrorCode2505 = new MessageFormatter(2505, StringDecoder.GetString(1905217515));
    public static MessageFormatter ErrorCode2506 = new MessageFormatter(2506, StringDecoder.GetString(1905217542));
    public static MessageFormatter ErrorCode2507 = new MessageFormatter(2507, StringDecoder.GetString(1905217636));
    public static MessageFormatter ErrorCode2508 = new MessageFormatter(2508, StringDecoder.GetString(1905217692));
    public static MessageFormatter ErrorCode2509 = new MessageFormatter(2509, StringDecoder.GetString(1905217771));
}

sealed class Interval
{
    private double low;
    private double high;
    public Interval(double a, double b)
    {
        SetLow(a);
        SetHigh(b);
    }
    /// <summary>
    /// Both bounds are double.MinValue; Equals matches it only with another interval holding
    /// exactly those bounds.
    /// </summary>
    public static Interval Empty = new Interval(double.MinValue, double.MinValue);
    public double GetLow()
    {
        var x = low;
        return x;
    }
    public void SetLow(double a)
    {
        low = a;
    }
    public double GetHigh()
    {
        var x = high;
        return x;
    }
    public void SetHigh(double a)
    {
        high = a;
    }
    public override bool Equals(object a)
    {
        Interval b = a as Interval;
        if (b == null)
            return false;
        else if (ReferenceEquals(this, b))
            return true;
        return b.low == low && b.high == high;
    }
    /// <summary>
    /// Formats both bounds into text with a decoded format string and hashes that text.
    /// </summary>
    public override int GetHashCode()
    {
        var x = StringDecoder.GetString(1905191975);
        var low = this.low;
        var high = this.high;
        int hash = string.Format(x, low, high).GetHashCode();
        return hash;
    }
}

sealed class CmapGlyphResolver : SubstitutionBase
{
    private readonly CmapTable cmapTable;
    private readonly TableBase table;
    internal CmapGlyphResolver(CmapTable a, TableBase b)
    {
        cmapTable = a;
        table = b;
    }
    /// <summary>
    /// A lookup result of -1 means no mapping: the method returns false and leaves b unchanged.
    /// </summary>
    public bool TryMapCodePoint(FontContext2 a, ref int b)
    {
        int index = cmapTable.dqy().hip(a.GetCurrentItem().dlx(b).GlyphId());
        if (index == -1)
            return false;
        else
            return ApplyMapping(a, ref b, index);
    }
    /// <summary>
    /// An index above dqz()-1 throws FontException2, and an empty coverage returns false. Otherwise
    /// one GlyphInfo is built per coverage index and handed to dmr at b, and b moves past them; for
    /// example, 3 glyphs at b=4 leave b at 7.
    /// </summary>
    private bool ApplyMapping(FontContext2 a, ref int b, int c)
    {
        if (c > cmapTable.dqz() - 1)
            throw new FontException2(string.Format(StringDecoder.GetString(1905189778), cmapTable.dog()));
        GlyphArrayCoverage coverage = cmapTable.dra()[c];
        if (coverage.GetCount() == 0)
            return false;
        else
        {
            GlyphInfo[] s = new GlyphInfo[coverage.GetCount()];
            for (int i = 0; i < coverage.GetCount(); i++)
            {
                s[i] = new GlyphInfo(new Aspose.Font.Glyphs.GlyphUInt32Id(coverage.GetIndices()[i]));
            }
            a.GetCurrentItem().dmr(b, s);
            a.GetCurrentItem().dms(b + s.Length);
            b = b + s.Length;
            return true;
        }
    }
}

sealed class NumericText
{
    /// <summary>
    /// Byte 45 is ASCII '-'. When another byte follows it, that byte is tested; a '-' in the last
    /// position is tested itself.
    /// </summary>
    public static bool StartsWithDigit(byte[] a, int b)
    {
        byte[] bytes = a;
        int index = b;
        if (bytes[index] == 45 && index + 1 <= bytes.Length - 1)
            return IsDigit(bytes[index + 1]);
        else
            return IsDigit(bytes[index]);
    }
    /// <summary>
    /// Replaces two decoded separator strings with the invariant decimal separator, "." , so
    /// ParseDouble can use the invariant culture.
    /// </summary>
    public static string NormalizeDecimal(string a)
    {
        return a.Replace(StringDecoder.GetString(1905222541), System.Globalization.CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator).Replace(StringDecoder.GetString(1905218009), System.Globalization.CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator);
    }
    public static double ParseDouble(string a)
    {
        double b = double.MinValue;
        double.TryParse(NormalizeDecimal(a.ToString()), System.Globalization.NumberStyles.Float, (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture, out b);
        return b;
    }
    /// <summary>
    /// Decodes one byte as ASCII text and checks whether it parses as a double under the current
    /// culture; each of '0' to '9' returns true.
    /// </summary>
    private static bool IsDigit(byte a)
    {
        double value;
        var bytes = new byte[1];
        bytes[0] = a;
        bool result = double.TryParse(System.Text.Encoding.ASCII.GetString(bytes), out value);
        return result;
    }
}

sealed class ByteSlice
{
    // FIELDS
    private byte[] data;
    private int offset = 0;
    private int end;
    public ByteSlice(byte[] a)
    {
        data = a;
        offset = 0;
        end = a.Length - 1;
    }
    public ByteSlice(byte[] a, int b, int c)
    {
        data = a;
        offset = b;
        end = c;
    }

    // INDEXERS
    [System.Runtime.CompilerServices.IndexerName("ByteAt")]
    public byte this[int a]
    {
        get
        {
            var x = data[a];
            return x;
        }
    }

    public byte[] GetData()
    {
        var x = data;
        return x;
    }
    public int GetOffset()
    {
        var x = offset;
        return x;
    }
    public int GetEnd()
    {
        var x = end;
        return x;
    }
}

sealed class LexerRoot : GuardedDecoder
{
    // FIELDS
    private byte[] data;
    private ContextHolder output;
    public LexerRoot(ParseOptions a) : base(a, null)
    {
        // The order sets priority, because Search gives a position to the first enabled child
        // whose start pattern matches.
        var arr = new SearchNode[]
        {
            new IdentifierNode(a, this),
            new NumberNode(a, this),
            new DictionaryEntryCollector(a, this),
            new OperatorNode(a, this),
        };
        Suffixes = new byte[][]
        {
            System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182161)),
        };
        Prefixes = new byte[][]
        {
            System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182184)),
        };
        SetChildren(arr);
    }
    public byte[] GetData()
    {
        var x = data;
        return x;
    }
    public void SetData(byte[] a)
    {
        data = a;
    }
    public ContextHolder GetOutput()
    {
        var x = output;
        return x;
    }
    public void SetOutput(ContextHolder a)
    {
        output = a;
    }
    /// <summary>
    /// Nothing is scanned unless the start pattern matches at index 0; scanning then begins just
    /// past it.
    /// </summary>
    public void Scan()
    {
        if (TryMatchAt(0, out byte[] b, out int c))
            base.Search(c, out int d);
    }
    /// <summary>
    /// Each Reset installs a fresh ContextHolder and clears data before the base reset.
    /// </summary>
    public override void Reset()
    {
        SetOutput(new ContextHolder());
        SetData(null);
        base.Reset();
    }
    protected override void Advance(int a)
    {
        base.Advance(a);
    }
    /// <summary>
    /// Turns a finished child into output entries. An operator adds its gmj result directly. An
    /// identifier or a dictionary collector adds one attribute command. A number adds two attribute
    /// commands, from ihm and iho.
    /// </summary>
    public override void OnAttach(object a)
    {
        if (a is OperatorNode b)
            GetOutput().Context().Add(b.gmj());
        else if (a is IdentifierNode c)
        {
            FontCommand d = new FontCommand();
            d.gbr(StringDecoder.GetString(1905182205));
            d.gbt(c.fcm());
            d.gbv(EntryKind.Attribute);
            GetOutput().Context().Add(d);
        }
        else if (a is DictionaryEntryCollector e)
        {
            FontCommand d = new FontCommand();
            d.gbr(StringDecoder.GetString(1905182228));
            d.gbt(e.GetSettings());
            d.gbv(EntryKind.Attribute);
            GetOutput().Context().Add(d);
        }
        else if (a is NumberNode f)
        {
            FontCommand d = new FontCommand();
            d.gbr(StringDecoder.GetString(1905182254));
            d.gbt(f.ihm());
            d.gbv(EntryKind.Attribute);
            GetOutput().Context().Add(d);
            d = new FontCommand();
            d.gbr(StringDecoder.GetString(1905182275));
            d.gbt(f.iho());
            d.gbv(EntryKind.Attribute);
            GetOutput().Context().Add(d);
        }
        base.OnAttach(a);
    }
}

abstract class NamedElement : GlyphTableBase
{
    // FIELDS
    protected readonly string Name;
    internal NamedElement(long a, string b) : base(a)
    {
        Name = b;
    }
    public string GetName()
    {
        var x = Name;
        return x;
    }
}
