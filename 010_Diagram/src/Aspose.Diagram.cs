/*
 * Maps diagram model objects to and from a cell-oriented sheet source and an output list, and adds
 * record types, converters and helpers used alongside them. Each ElementBase subclass registers
 * every cell name with a pair of invokers. In OnFinish it walks tokens from GetSheet() and sends
 * each known name to a parameterless Write, which fills that model value's formula and value from
 * the sheet. WriteHeader and WriteFooter emit the same names through GetList() and skip default
 * values. Other classes build a UTF-16 header/footer buffer, pull a payload out of one metafile
 * record type, decode geometry flag bits, move tree nodes between parents, match file names with a
 * regex and convert between measurement units.
 */
using System;
using System.Text;
using Aspose.Diagram;

/// <summary>
/// Binds one Tab's Position, Alignment and Leader cells to the generic ElementBase routines. The
/// same three name strings drive registration, the token loop and the footer output, so they must
/// stay identical in all three places.
/// </summary>
internal sealed class TabMapper : ElementBase
{
    /// <summary>
    /// The model object whose cells are filled from the sheet and later emitted; the constructor's
    /// tab.afxg() result also goes to the base class.
    /// </summary>
    private Tab tab;

    public TabMapper(Tab tab, DisposableBase2 owner) : base(tab.afxg(), owner)
    {
        this.tab = tab;
    }

    protected override void OnInitialize()
    {
        HandlerRegistry registry = GetProperties();

        // Each cell name is paired with two invokers built from this instance and method-name
        // strings. A name registered here but missing from OnFinish's comparisons is never
        // dispatched by that loop.
        registry.Register(StringTable.GetString2(-231412278), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281008)), new MethodInvoker(this, StringTable.GetString2(-231281309)) });
        registry.Register(StringTable.GetString2(-231412263), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281330)), new MethodInvoker(this, StringTable.GetString2(-231281318)) });
        registry.Register(StringTable.GetString2(-231412311), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281370)), new MethodInvoker(this, StringTable.GetString2(-231281353)) });
    }

    protected override void OnFinish()
    {
        TokenReader reader = new TokenReader();

        // Loops while GetSheet().eyo returns true for the reader. A null name from reader.ooh() is
        // skipped, and a name matching none of the three cells is silently ignored.
        while (GetSheet().eyo(reader, StringTable.GetString2(-231277564)))
        {
            string name;
            if ((name = reader.ooh()) != null)
            {
                if (name == StringTable.GetString2(-231412278))
                {
                    WritePosition();
                }
                else if (name == StringTable.GetString2(-231412263))
                {
                    WriteAlignment();
                }
                else if (name == StringTable.GetString2(-231412311))
                {
                    WriteLeader();
                }
            }
        }
    }

    protected override void WriteFooter()
    {
        // Footer order is position, alignment, leader; each call returns without output when its
        // value is default.
        WritePosition(StringTable.GetString2(-231412278));
        WriteAlignment(StringTable.GetString2(-231412263));
        WriteLeader(StringTable.GetString2(-231412311));
    }

    protected override void OnLoad()
    {
        // The current IX and Del values are passed to eyo along with the attribute names, and the
        // results replace them.
        tab.IX = GetSheet().eyo(StringTable.GetString2(-231419198), tab.IX);
        tab.Del = GetSheet().eyo(StringTable.GetString2(-231419205), tab.Del);
    }

    protected override void WriteHeader()
    {
        // Emits the same two attribute names that OnLoad reads, so these two fields round trip
        // through header and load.
        GetList().snw(StringTable.GetString2(-231419198), tab.IX);
        GetList().snw(StringTable.GetString2(-231419205), tab.Del);
    }

    public void WritePosition()
    {
        this.Write(tab.Position);
    }

    public void WriteAlignment()
    {
        this.Write(tab.Alignment.Ufe);
        // Alignment has no typed Write overload here: its formula is filled first, then the value
        // comes from the integer reader eyv() and is cast to the enum.
        tab.Alignment.Value = (AlignmentValue)GetSheet().eyv();
    }

    public void WriteLeader()
    {
        this.Write(tab.Leader);
    }

    public void WritePosition(string name)
    {
        this.Write(name, tab.Position);
    }

    public void WriteAlignment(string name)
    {
        // The enum is written through the int overload, so a value cast to int.MinValue would be
        // skipped like a missing integer.
        this.Write(name, tab.Alignment.Ufe, (int)tab.Alignment.Value);
    }

    public void WriteLeader(string name)
    {
        this.Write(name, tab.Leader);
    }
}

/// <summary>
/// Inspects metafile records one at a time and keeps the payload of the record type 3907 as a
/// standalone byte array.
/// </summary>
internal sealed class BinaryPayloadReader : MetafileRecordReader
{
    private byte[] data;

    public BinaryPayloadReader()
    {
    }

    /// <summary>
    /// Returns true only for record types 523 and 524. Type 3907 is consumed here but still returns
    /// false, and every other type returns false without touching the stream.
    /// </summary>
    protected override bool __n930aada41f5efff5789c4202(cte record, int size)
    {
        cte type = record;

        switch (type)
        {
        case (cte)523:
        case (cte)524:

            return true;
        case (cte)3907:

            // The first 22 bytes of the record body are skipped, so the payload length is the
            // record size minus 22; for example, size 122 leaves 100 bytes for the wrapper.
            GetReader().BaseStream.Position += 22;

            int length = size - 22;

            // A later 3907 record overwrites data, so only the last one seen is kept.
            data = ImageFormatDetector.WrapWithPlaceableHeader(GetReader(), length);

            return false;
        default:

            return false;
        }
    }

    /// <summary>
    /// Returns null when no 3907 record has been processed.
    /// </summary>
    internal byte[] GetData()
    {
        return data;
    }
}

/// <summary>
/// Serialises the six header and footer strings into a single buffer of UTF-16 text separated by
/// two-byte zero units.
/// </summary>
internal sealed class HeaderFooterWriter5
{
    private HeaderFooter headerFooter;
    private RecordWriter2 writer;

    public HeaderFooterWriter5(HeaderFooter headerFooter, RecordWriter2 writer)
    {
        this.headerFooter = headerFooter;
        this.writer = writer;
    }

    internal void WriteStrings()
    {
        // Each of the six strings takes (Length + 1) * 2 bytes, plus 2 more for the leading unit,
        // which gives 14 separator bytes in total. With every string "ab", the buffer is 6 * 6 + 2
        // = 38 bytes. None of the six strings may be null, since Length is read on each.
        int size = (headerFooter.HeaderLeft.Length + 1) * 2 + (headerFooter.HeaderCenter.Length + 1) * 2 + (headerFooter.HeaderRight.Length + 1) * 2 + (headerFooter.FooterLeft.Length + 1) * 2 + (headerFooter.FooterCenter.Length + 1) * 2 + (headerFooter.FooterRight.Length + 1) * 2 + 2;

        byte[] buffer = new byte[size];

        int offset = 0;

        // The buffer starts zeroed, so skipping offsets leaves zero bytes. The layout is a zero
        // unit, then each string followed by a zero unit.
        offset += 2;

        // Encoding.Unicode gives two bytes per char, so Length * 2 is the exact byte count copied.
        Array.Copy(Encoding.Unicode.GetBytes(headerFooter.HeaderLeft), 0, buffer, offset, headerFooter.HeaderLeft.Length * 2);

        offset += headerFooter.HeaderLeft.Length * 2;

        offset += 2;

        Array.Copy(Encoding.Unicode.GetBytes(headerFooter.HeaderCenter), 0, buffer, offset, headerFooter.HeaderCenter.Length * 2);

        offset += headerFooter.HeaderCenter.Length * 2;

        offset += 2;

        Array.Copy(Encoding.Unicode.GetBytes(headerFooter.HeaderRight), 0, buffer, offset, headerFooter.HeaderRight.Length * 2);

        offset += headerFooter.HeaderRight.Length * 2;

        offset += 2;

        Array.Copy(Encoding.Unicode.GetBytes(headerFooter.FooterLeft), 0, buffer, offset, headerFooter.FooterLeft.Length * 2);

        offset += headerFooter.FooterLeft.Length * 2;

        offset += 2;

        Array.Copy(Encoding.Unicode.GetBytes(headerFooter.FooterCenter), 0, buffer, offset, headerFooter.FooterCenter.Length * 2);

        offset += headerFooter.FooterCenter.Length * 2;

        offset += 2;

        Array.Copy(Encoding.Unicode.GetBytes(headerFooter.FooterRight), 0, buffer, offset, headerFooter.FooterRight.Length * 2);

        offset += headerFooter.FooterRight.Length * 2;

        // After this step offset equals buffer.Length, which confirms the size formula matches the
        // layout.
        offset += 2;

        // The whole buffer is handed over in one call, and Reset is then called on the writer.
        writer.Write(buffer, 0, buffer.Length);

        writer.Reset();
    }
}

/// <summary>
/// Fixed token definition; all of its behaviour comes from the base class and the three constructor
/// arguments.
/// </summary>
internal sealed class TabRecord : LabeledIntToken
{
    public TabRecord() : base(2, StringTable.GetString2(-231421018), 1073741858)
    {
    }
}

internal sealed class ActiveStateConverter : IConverter
{
    /// <summary>
    /// A single context is created once and returned by every call, so a result held from an
    /// earlier call changes on the next conversion.
    /// </summary>
    private NodeContext context;

    public ActiveStateConverter()
    {
        context = new NodeContext();
    }

    public NodeContext ConvertValue(TreeNode2 node)
    {
        string name = node.LocalName;

        // mxc is true only when the node's local name equals this one string exactly, using
        // case-sensitive ordinal comparison; any other name, including a case variant, sets it
        // false.
        if (name == StringTable.GetString2(-231303842))
        {
            context.mxc = true;
        }
        else
        {
            context.mxc = false;
        }

        return context;
    }
}

internal sealed class ShapeSectionRecord : TextNodeBase
{
    public ShapeSectionRecord() : base(2, StringTable.GetString2(-231448010), 16482)
    {
    }
}

internal sealed class TextSectionRecord : TextNodeBase
{
    public TextSectionRecord() : base(0, StringTable.GetString2(-231434096), 16552)
    {
    }

    /// <summary>
    /// Replaces the base value with the fixed byte 122 for this section type only.
    /// </summary>
    protected override byte GetOpacity()
    {
        return 122;
    }
}

/// <summary>
/// Pairs a formula record with the exception that caused a load failure.
/// </summary>
internal sealed class LoadFailure : FormulaBase
{
    private System.Exception exception;

    /// <summary>
    /// The private constructor means instances come only from Create, which sets the kind,
    /// description, reference and exception together.
    /// </summary>
    private LoadFailure()
    {
    }

    internal static LoadFailure Create(string description, Reference reference, System.Exception exception)
    {
        LoadFailure failure = new LoadFailure();

        // The three mmr overloads are applied in order: the kind 23, then the description, then
        // the reference.
        failure.mmr((FormulaKind)23);

        failure.mmr(description);

        failure.mmr(reference);

        failure.exception = exception;

        return failure;
    }

    public System.Exception GetException()
    {
        return exception;
    }

    public string GetDescription()
    {
        // Returns the text obtained through mms().aako(); the description passed to Create is not
        // stored in a field of this class.
        return mms().aako();
    }
}

internal sealed class MoveToWriter : ProcessingHandler
{
    private MoveTo moveTo;

    /// <summary>
    /// The base receives moveTo.__nb8570371d9e171c0af5c0cd1() and the owner; X and Y are the only
    /// cells this handler dispatches.
    /// </summary>
    public MoveToWriter(MoveTo moveTo, DisposableBase owner) : base(moveTo.__nb8570371d9e171c0af5c0cd1(), owner)
    {
        this.moveTo = moveTo;
    }

    protected override void OnEnd()
    {
        TokenReader reader = new TokenReader();

        // The reader is primed with an empty string before the loop starts pulling tokens.
        reader.ooh(string.Empty);

        while (source.dst(reader, StringTable.GetString2(-231419251)))
        {
            // reader.ooh() is called separately for each comparison, so both branches test the
            // token current at the time of the call.
            if (reader.ooh() == StringTable.GetString2(-231420291))
            {
                WriteX();
            }
            else if (reader.ooh() == StringTable.GetString2(-231420323))
            {
                WriteY();
            }
        }
    }

    protected void DeclareCoordinates()
    {
        // Unlike the ElementBase subclasses, each coordinate name is registered with a single
        // invoker.
        GetOptions().Register(StringTable.GetString2(-231420291), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420299)) });
        GetOptions().Register(StringTable.GetString2(-231420323), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420331)) });
    }

    protected override void OnProcess()
    {
        // IX and Del are read with their current values passed along, mirroring the OnLoad pattern
        // used by the element mappers.
        moveTo.IX = GetSource().dsr(StringTable.GetString2(-231419198), moveTo.IX);
        moveTo.Del = GetSource().dsr(StringTable.GetString2(-231419205), moveTo.Del);
    }

    public void WriteX()
    {
        ApplyValue(moveTo.X);
    }

    public void WriteY()
    {
        ApplyValue(moveTo.Y);
    }
}

/// <summary>
/// Holds a start and end pair with no validation; start may exceed end, and both default to zero.
/// </summary>
internal sealed class RangeRecord2 : FileHeader3
{
    private int start;
    private int end;

    public RangeRecord2()
    {
    }

    public int Start()
    {
        return start;
    }

    public void Start(int value)
    {
        start = value;
    }

    public int End()
    {
        return end;
    }

    public void End(int value)
    {
        end = value;
    }

    public override byte __n73ecadbeecc9f8d092c2ae6f()
    {
        // Returns the fixed byte 3 for this record type.
        return 3;
    }
}

/// <summary>
/// Moves nodes within a NodeTree and, when automatic cleanup is enabled, moves their links to
/// follow. Only nodes in the supplied list are eligible to be repositioned.
/// </summary>
internal sealed class LayoutBatch
{
    private readonly NodeTree tree;

    private readonly System.Collections.Generic.List<TreeNode3> nodes;

    public LayoutBatch(NodeTree tree, System.Collections.Generic.List<TreeNode3> nodes)
    {
        this.tree = tree;
        this.nodes = nodes;
    }

    public TreeNode3 Reparent(TreeNode3 newParent, TreeNode3 node, double position)
    {
        // Does nothing and returns the node unchanged when either argument is null or when a node
        // would become its own parent.
        if (!ReferenceEquals(node, newParent) && newParent != null && node != null)
        {
            if (position < 0)
            {
                // A negative position means append: with four existing children, position -1
                // becomes 4.
                position = tree.GetChildCount(newParent);
            }

            // Taken before LinkNode so that it compares against the parent the node had before
            // this call.
            bool parentChanged = !ReferenceEquals(newParent, tree.GetParent(node));

            tree.LinkNode(node, newParent, position);

            // DetachSubtree runs after LinkNode, so the order of these two calls is part of the
            // move.
            tree.DetachSubtree(node);

            if (tree.GetAutoCleanup())
            {
                if (parentChanged)
                {
                    // Child links are moved only when automatic cleanup is on and the parent
                    // actually changed; reordering under the same parent skips this.
                    ReparentChildren(node, null);
                }
            }
        }

        return node;
    }

    public void ReparentChildren(TreeNode3 node, TreeNode3 target)
    {
        if (target == null)
        {
            // The target is found once at the top level and passed down, so the whole subtree
            // shares the same target.
            target = tree.FindLastNode(node);
        }

        int count = tree.GetChildCount(node);

        for (int i = 0; i < count; i++)
        {
            TreeNode3 child = tree.GetChildAt(node, i);

            // Children are handled first, so links of deeper nodes move before those of the node
            // itself.
            ReparentChildren(child, target);
        }

        int linkCount = tree.GetLinkCount(node);

        // Links are copied into a list before any RepositionNode call, so the loop works over the
        // links as they were when collected.
        System.Collections.Generic.List<TreeNode3> links = new System.Collections.Generic.List<TreeNode3>();

        for (int i = 0; i < linkCount; i++)
        {
            links.Add(tree.GetLinkAt(node, i));
        }

        foreach (TreeNode3 link in links)
        {
            // A link moves only when target is its ancestor per IsAncestor and it is in this
            // batch's node list. Contains is a linear scan over that list.
            if (tree.IsAncestor(target, link) && nodes.Contains(link))
            {
                tree.RepositionNode(link, target);
            }
        }
    }
}

internal sealed class TextFormatWriter
{
    private ShapeFormat2 format;
    private XmlStreamWriter writer;

    internal TextFormatWriter(ShapeFormat2 format, XmlStreamWriter writer)
    {
        this.format = format;
        this.writer = writer;
    }

    /// <summary>
    /// Emits the glow color first, then the two double values, in that fixed order.
    /// </summary>
    internal void WriteAll()
    {
        WriteFirstValue();

        WriteSecondValue();

        WriteThirdValue();
    }

    internal void WriteFirstValue()
    {
        // EnsureGlow is called by each writer method rather than once, so each of the three can
        // also be called on its own.
        writer.WriteColorValueElement(StringTable.GetString2(-231450649), format.EnsureGlow().adwv());
    }

    internal void WriteSecondValue()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231450633), format.EnsureGlow().adww());
    }

    internal void WriteThirdValue()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231450660), format.EnsureGlow().adwx());
    }
}

internal sealed class ConnectImporter : ProcessorBase
{
    private Connect connect;

    public ConnectImporter(Connect connect, DisposableBase owner) : base(connect.adac(), owner)
    {
        this.connect = connect;
    }

    protected override void OnProcess()
    {
        // Each of the six connection fields is replaced by dsr's result for its attribute, with
        // the current value passed along.
        connect.FromSheet = GetSource().dsr(StringTable.GetString2(-231413279), connect.FromSheet);
        connect.FromCell = GetSource().dsr(StringTable.GetString2(-231413263), connect.FromCell);
        // The part enums pass through dsr as integers and are cast back, so any integer the source
        // yields becomes an enum value, even one with no named member.
        connect.FromPart = (FromPartValue)GetSource().dsr(StringTable.GetString2(-231413312), (int)connect.FromPart);
        connect.ToSheet = GetSource().dsr(StringTable.GetString2(-231413289), connect.ToSheet);
        connect.ToCell = GetSource().dsr(StringTable.GetString2(-231413339), connect.ToCell);
        connect.ToPart = (ToPartValue)GetSource().dsr(StringTable.GetString2(-231413318), (int)connect.ToPart);
    }

    /// <summary>
    /// No work happens at the end of processing; all values are taken in OnProcess.
    /// </summary>
    protected override void OnEnd()
    {
    }
}

internal sealed class DictionaryFactory
{
    private DictionaryFactory()
    {
    }

    /// <summary>
    /// The returned Hashtable compares keys case-insensitively, so two keys differing only in case
    /// refer to the same entry.
    /// </summary>
    public static System.Collections.IDictionary CreateMap()
    {
        return System.Collections.Specialized.CollectionsUtil.CreateCaseInsensitiveHashtable();
    }
}

internal sealed class GeomRecord : FormulaRecordReader
{
    private Geom geom;

    private byte[] data;

    /// <summary>
    /// data must hold at least three bytes, since byte 0 supplies the values and byte 2 the flags
    /// used in OnEndRead.
    /// </summary>
    public GeomRecord(DocumentContext2 context, Geom geom, byte[] data) : base(context, data, geom.adwc(), 3)
    {
        this.geom = geom;
        this.data = data;
    }

    protected override void OnEndRead()
    {
        int flags = data[2];

        // master is null when there is no master shape, when it has no Geoms, or when adwn finds
        // nothing for this geom's IX.
        Geom master = GetMasterShape() == null || GetMasterShape().Geoms == null ? null : GetMasterShape().Geoms.adwn(geom.IX);

        // Each call passes a position and the matching bit mask: 0/1, 1/2, 2/4, 3/8, and 5/32.
        // Position 4 and mask 16 are not used.
        ResolveUnitFormula(geom.NoFill.Ufe, master == null ? null : master.NoFill.Ufe, 0, flags, 1);

        ResolveUnitFormula(geom.NoLine.Ufe, master == null ? null : master.NoLine.Ufe, 1, flags, 2);

        ResolveUnitFormula(geom.NoShow.Ufe, master == null ? null : master.NoShow.Ufe, 2, flags, 4);

        ResolveUnitFormula(geom.NoSnap.Ufe, master == null ? null : master.NoSnap.Ufe, 3, flags, 8);

        ResolveUnitFormula(geom.NoQuickDrag.Ufe, master == null ? null : master.NoQuickDrag.Ufe, 5, flags, 32);
    }

    protected override void __n7fb7938691605ba2e77dbec2()
    {
        ReadNoFill();

        ReadNoLine();

        ReadNoShow();

        ReadNoSnap();

        ReadNoQuickDrag();
    }

    private void ReadNoFill()
    {
        int flags = data[0];

        // A clear bit gives True and a set bit gives False. For data[0] = 5 (bits 1 and 4 set),
        // NoFill and NoShow become False, while NoLine, NoSnap and NoQuickDrag become True.
        geom.NoFill.Value = (flags & 1) == 0 ? BOOL.True : BOOL.False;
    }

    private void ReadNoLine()
    {
        int flags = data[0];

        geom.NoLine.Value = (flags & 2) == 0 ? BOOL.True : BOOL.False;
    }

    private void ReadNoShow()
    {
        int flags = data[0];

        geom.NoShow.Value = (flags & 4) == 0 ? BOOL.True : BOOL.False;
    }

    private void ReadNoSnap()
    {
        int flags = data[0];

        geom.NoSnap.Value = (flags & 8) == 0 ? BOOL.True : BOOL.False;
    }

    private void ReadNoQuickDrag()
    {
        int flags = data[0];

        geom.NoQuickDrag.Value = (flags & 32) == 0 ? BOOL.True : BOOL.False;
    }
}

/// <summary>
/// Plain index and label holder; the constructor's label replaces the empty-string default, so a
/// null argument leaves it null.
/// </summary>
internal sealed class Row2
{
    private int index;
    private string label = string.Empty;

    public Row2(int index, string label)
    {
        this.index = index;
        this.label = label;
    }

    public int Index()
    {
        return index;
    }

    public void Index(int value)
    {
        index = value;
    }

    public string Label()
    {
        return label;
    }

    public void Label(string value)
    {
        label = value;
    }
}

internal sealed class FlagRecord : LabeledIntToken
{
    public FlagRecord() : base(1, StringTable.GetString2(-231454323), 1073742018)
    {
    }
}

/// <summary>
/// Matches file names, or content source names, against a path pattern compiled to a
/// case-insensitive regex. The mode can invert the result.
/// </summary>
internal sealed class FileNameMatcher : SelectorBase
{
    private System.Text.RegularExpressions.Regex regex;
    private string pattern;
    internal ComparisonOperator mode;
    private string path;

    public FileNameMatcher()
    {
    }

    internal void SetPath(string value)
    {
        // Whether the value is wrapped depends on the file system at the moment SetPath runs, so
        // the same string can yield different patterns on different machines.
        if (System.IO.Directory.Exists(value))
        {
            path = StringTable.GetString2(-231377558) + value + StringTable.GetString2(-231377565);
        }
        else
        {
            path = value;
        }

        // The path is regex-escaped first, then four replacements rewrite parts of the escaped
        // text, and the result is wrapped in a fixed prefix and suffix.
        pattern = StringTable.GetString2(-231454252) + System.Text.RegularExpressions.Regex.Escape(path).Replace(StringTable.GetString2(-231377546), StringTable.GetString2(-231377595)).Replace(StringTable.GetString2(-231377621), StringTable.GetString2(-231377602)).Replace(StringTable.GetString2(-231377649), StringTable.GetString2(-231377664)).Replace(StringTable.GetString2(-231377639), StringTable.GetString2(-231377646)) + StringTable.GetString2(-231363703);

        // SetPath must be called before any match, since Matches reads path and uses regex
        // directly.
        regex = new System.Text.RegularExpressions.Regex(pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
    }

    public override string ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(StringTable.GetString2(-231377440));

        // Combines the formatted mode and the path, and ends with a single quote after the path.
        builder.Append(EnumFormatter.ymv(mode)).Append(StringTable.GetString2(-231377420)).Append(path).Append('\'');

        return builder.ToString();
    }

    internal override bool __n712786caee8c7f2fa8c7c5fe(string fileName)
    {
        return Matches(fileName);
    }

    private bool Matches(string fileName)
    {
        // When the stored path has no backslash, only the file-name part of the candidate is
        // matched; otherwise the full name is used.
        string candidate = path.IndexOf('\\') == -1 ? System.IO.Path.GetFileName(fileName) : fileName;

        bool matched = regex.IsMatch(candidate);

        // Every mode other than EqualTo negates the regex result.
        if (mode != ComparisonOperator.EqualTo)
        {
            matched = !matched;
        }

        return matched;
    }

    internal override bool __n712786caee8c7f2fa8c7c5fe(ContentSource source)
    {
        // Forward slashes become backslashes so that the backslash test in Matches treats content
        // names like file paths.
        string fileName = source.qlh().Replace('/', '\\');

        return Matches(fileName);
    }
}

internal sealed class IndexedItem2 : ElementNode
{
    /// <summary>
    /// The -1 default is always overwritten by the constructor.
    /// </summary>
    private int index = -1;

    public IndexedItem2(BlockContext context, string name, int index) : base(context, name)
    {
        this.index = index;
    }

    public int GetIndex()
    {
        return index;
    }
}

internal sealed class StringFormatter3 : MarkerRecord5
{
    public StringFormatter3()
    {
    }

    public override string FormatText(params string[] values)
    {
        // The string array binds as the object array argument, so each element fills its own
        // placeholder.
        return string.Format(StringTable.GetString2(-231280597), values);
    }

    public override byte[] SerializeBytes()
    {
        // The array length comes from wuu(), which must be at least 1 for the first byte to be
        // set; the remaining bytes stay zero.
        byte[] bytes = new byte[wuu()];

        bytes[0] = 4;

        return bytes;
    }
}

internal sealed class TextLabel : PositionedNode2
{
    private readonly bool isMultiline;
    private int rotation;

    private string text = string.Empty;
    private string displayText = string.Empty;
    private System.Drawing.SizeF size = System.Drawing.SizeF.Empty;
    private ArgbColor alignment = ArgbColor.Black;
    /// <summary>
    /// Set in the static constructor, which runs before the first instance is created, so the field
    /// initializer of font copies an already assigned value.
    /// </summary>
    private static readonly TextMeasurer DefaultFont;
    private TextMeasurer font = DefaultFont;

    /// <summary>
    /// The label is padded by 1.75 on each side: X moves left by 1.75 and the width grows by 3.5.
    /// Location (10, 5) with size (20, 8) becomes (8.25, 5) with size (23.5, 8).
    /// </summary>
    public TextLabel(System.Drawing.PointF location, string name, System.Drawing.SizeF size, bool isMultiline) : base(new System.Drawing.PointF(location.X - 1.75f, location.Y), name)
    {
        this.size = new System.Drawing.SizeF(size.Width + 3.5f, size.Height);

        this.isMultiline = isMultiline;
    }

    static TextLabel()
    {
        DefaultFont = FontCatalog.GetInstance().mst(StringTable.GetString2(-231458126), 12, System.Drawing.FontStyle.Regular);
    }

    public override void Apply(NodeVisitor visitor)
    {
        visitor.Visit(this);
    }

    public bool IsMultiline()
    {
        return isMultiline;
    }

    public int Rotation()
    {
        return rotation;
    }

    public void Rotation(int value)
    {
        rotation = value;
    }

    public string Text()
    {
        return text;
    }

    public void Text(string value)
    {
        text = value;
    }

    /// <summary>
    /// Single-line labels have no separate display text, so this returns text itself.
    /// </summary>
    public string DisplayText()
    {
        return isMultiline ? displayText : text;
    }

    public void DisplayText(string value)
    {
        // For a single-line label, setting the display text overwrites Text; only multiline labels
        // keep the two apart.
        if (isMultiline)
        {
            displayText = value;
        }
        else
        {
            text = value;
        }
    }

    public TextMeasurer Font()
    {
        return font;
    }

    public void Font(TextMeasurer value)
    {
        font = value;
    }

    public System.Drawing.SizeF Size()
    {
        return size;
    }

    public void Size(System.Drawing.SizeF value)
    {
        size = value;
    }

    public ArgbColor Alignment()
    {
        return alignment;
    }

    public void Alignment(ArgbColor value)
    {
        alignment = value;
    }

    public override System.Drawing.RectangleF __nb454e912312bcefe8bb74fe5()
    {
        // Uses the padded location and size from the constructor, unless Size has since been
        // replaced.
        return new System.Drawing.RectangleF(Location(), Size());
    }
}

/// <summary>
/// Binds one Reviewer's five cells to the ElementBase routines. The name strings used in
/// registration, the token loop and the footer must stay in step.
/// </summary>
internal sealed class ReviewerWriter3 : ElementBase
{
    private Reviewer reviewer;

    public ReviewerWriter3(Reviewer reviewer, DisposableBase2 owner) : base(reviewer.afbw(), owner)
    {
        this.reviewer = reviewer;
    }

    protected override void OnInitialize()
    {
        HandlerRegistry registry = GetProperties();

        registry.Register(StringTable.GetString2(-231419173), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231373284)), new MethodInvoker(this, StringTable.GetString2(-231373293)) });
        registry.Register(StringTable.GetString2(-231407676), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231289250)), new MethodInvoker(this, StringTable.GetString2(-231289303)) });
        registry.Register(StringTable.GetString2(-231422051), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231422063)), new MethodInvoker(this, StringTable.GetString2(-231422367)) });
        registry.Register(StringTable.GetString2(-231420355), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420402)), new MethodInvoker(this, StringTable.GetString2(-231420389)) });
        registry.Register(StringTable.GetString2(-231412750), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231289292)), new MethodInvoker(this, StringTable.GetString2(-231289341)) });
    }

    protected override void OnFinish()
    {
        TokenReader reader = new TokenReader();

        // Unknown and null token names are ignored; each known name fills the matching reviewer
        // value from the sheet.
        while (GetSheet().eyo(reader, StringTable.GetString2(-231413224)))
        {
            string name;
            if ((name = reader.ooh()) != null)
            {
                if (name == StringTable.GetString2(-231419173))
                {
                    WriteName();
                }
                else if (name == StringTable.GetString2(-231407676))
                {
                    WriteInitials();
                }
                else if (name == StringTable.GetString2(-231422051))
                {
                    WriteColor();
                }
                else if (name == StringTable.GetString2(-231420355))
                {
                    WriteReviewerId();
                }
                else if (name == StringTable.GetString2(-231412750))
                {
                    WriteCurrentIndex();
                }
            }
        }
    }

    protected override void WriteFooter()
    {
        // The five cells are emitted in fixed order, and each one is skipped when its value is
        // default.
        WriteName(StringTable.GetString2(-231419173));
        WriteInitials(StringTable.GetString2(-231407676));
        WriteColor(StringTable.GetString2(-231422051));
        WriteReviewerId(StringTable.GetString2(-231420355));
        WriteCurrentIndex(StringTable.GetString2(-231412750));
    }

    protected override void OnLoad()
    {
        reviewer.IX = GetSheet().eyo(StringTable.GetString2(-231419198), reviewer.IX);
        reviewer.Del = GetSheet().eyo(StringTable.GetString2(-231419205), reviewer.Del);
    }

    protected override void WriteHeader()
    {
        GetList().snw(StringTable.GetString2(-231419198), reviewer.IX);
        GetList().snw(StringTable.GetString2(-231419205), reviewer.Del);
    }

    public void WriteName()
    {
        this.Write(reviewer.Name);
    }

    public void WriteInitials()
    {
        this.Write(reviewer.Initials);
    }

    public void WriteColor()
    {
        this.Write(reviewer.Color);
    }

    public void WriteReviewerId()
    {
        this.Write(reviewer.ReviewerID);
    }

    public void WriteCurrentIndex()
    {
        this.Write(reviewer.CurrentIndex);
    }

    public void WriteName(string name)
    {
        this.Write(name, reviewer.Name);
    }

    public void WriteInitials(string name)
    {
        this.Write(name, reviewer.Initials);
    }

    public void WriteColor(string name)
    {
        this.Write(name, reviewer.Color);
    }

    public void WriteReviewerId(string name)
    {
        this.Write(name, reviewer.ReviewerID);
    }

    public void WriteCurrentIndex(string name)
    {
        this.Write(name, reviewer.CurrentIndex);
    }
}

/// <summary>
/// Shared machinery for element mappers. Single-argument Write overloads fill a value's formula and
/// value from GetSheet(), and name-taking overloads emit a cell to GetList() unless the value is
/// default.
/// </summary>
internal abstract class ElementBase : DocumentProcessorBase
{
    public ElementBase(ParentContext context, DisposableBase2 owner) : base(context, owner)
    {
    }

    protected void Write(DoubleValue value)
    {
        // The formula is filled before the value because Write(UnitFormulaErr) may attach a
        // formula built from the F text.
        this.Write(value.UnitFormula);

        value.Value = GetSheet().eyx();
    }

    protected void Write(BoolValue value)
    {
        this.Write(value.Ufe);

        value.Value = GetSheet().eyw();
    }

    protected void Write(ColorValue value)
    {
        this.Write(value.UnitFormula);

        value.Value = GetSheet().eys();
    }

    protected void Write(IntValue value)
    {
        this.Write(value.Ufe);

        value.Value = GetSheet().eyv();
    }

    protected void Write(StrValue value)
    {
        this.Write(value.Ufe);

        value.Value = GetSheet().eys();
    }

    protected void Write(Str2Value value)
    {
        this.Write(value.Ufev);

        value.Value = GetSheet().eys();
    }

    protected void Write(DateValue value)
    {
        this.Write(value.Ufe);

        // Unlike the other types, the date read passes the current value to eyo.
        value.Value = GetSheet().eyo(value.Value);
    }

    protected void Write(UnitFormulaErr formula)
    {
        // Nothing is read, and the formula is left untouched, when GetSheet().eyo() returns false.
        if (GetSheet().eyo())
        {
            string unit = GetSheet().eyo(StringTable.GetString2(-231456875), string.Empty);

            // An empty unit attribute leaves formula.Unit unchanged rather than parsing it.
            if (unit != string.Empty)
            {
                formula.Unit = DiagramValueConverter.ParseMeasureConst(unit);
            }

            formula.F = GetSheet().eyo(StringTable.GetString2(-231342403), formula.F);

            // F must be assigned before this call, because AttachFormula builds its formula text
            // from formula.F.
            AttachFormula(formula);

            formula.Err = GetSheet().eyo(StringTable.GetString2(-231303830), formula.Err);
        }
    }

    protected void Write(UnitFormulaErrV formula)
    {
        this.Write((UnitFormulaErr)formula);

        // The detail attribute is read only after the base fields, and it is replaced even when
        // eyo() returned false and the base fields were not touched.
        formula.Detail = GetSheet().eyo(StringTable.GetString2(-231423295), formula.Detail);
    }

    protected void Write(string name, DoubleValue value)
    {
        // Double cells are skipped when default or when their formula text equals this one string;
        // the three-argument overload repeats the test for direct callers.
        if (value.IsDefault || value.UnitFormula.F.Equals(StringTable.GetString2(-231421085)))
        {
            return;
        }

        this.Write(name, value, default(WriteMode));
    }

    protected void Write(string name, DoubleValue value, WriteMode mode)
    {
        if (value.IsDefault || value.UnitFormula.F.Equals(StringTable.GetString2(-231421085)))
        {
            return;
        }

        // Every emitted cell follows the same sequence: open with name and mode, write unit,
        // formula and error, write the value, then close with snw().
        GetList().snv(name, mode);

        WriteUnitFormula(value.UnitFormula);

        GetList().snv(value.Value);

        GetList().snw();
    }

    protected void WriteUnitFormula(UnitFormulaErr formula)
    {
        // The unit is formatted back with the converter that parses it on read, so unit values
        // round trip.
        GetList().snw(StringTable.GetString2(-231456875), DiagramValueConverter.FormatMeasureConst(formula.Unit));

        GetList().snw(StringTable.GetString2(-231342403), formula.F);

        GetList().snw(StringTable.GetString2(-231303830), formula.Err);
    }

    protected void Write(string name, BoolValue value)
    {
        if (value.IsDefault)
        {
            return;
        }

        this.Write(name, value, default(WriteMode));
    }

    protected void Write(string name, BoolValue value, WriteMode mode)
    {
        if (value.IsDefault)
        {
            return;
        }

        GetList().snv(name, mode);

        WriteUnitFormula(value.Ufe);

        GetList().snv(value.Value);

        GetList().snw();
    }

    protected void Write(string name, ColorValue value)
    {
        if (value.IsDefault)
        {
            return;
        }

        this.Write(name, value, default(WriteMode));
    }

    protected void Write(string name, ColorValue value, WriteMode mode)
    {
        if (value.IsDefault)
        {
            return;
        }

        GetList().snv(name, mode);

        WriteUnitFormula(value.UnitFormula);

        // Color and string values go through snw, while numeric, boolean and date values go
        // through snv.
        GetList().snw(value.Value);

        GetList().snw();
    }

    protected void Write(string name, IntValue value)
    {
        if (value.IsDefault || value.Ufe.F.Equals(StringTable.GetString2(-231421085)))
        {
            return;
        }

        this.Write(name, value, default(WriteMode));
    }

    protected void Write(string name, IntValue value, WriteMode mode)
    {
        if (value.IsDefault || value.Ufe.F.Equals(StringTable.GetString2(-231421085)))
        {
            return;
        }

        GetList().snv(name, mode);

        WriteUnitFormula(value.Ufe);

        GetList().snv(value.Value);

        GetList().snw();
    }

    protected void Write(string name, UnitFormulaErr formula, int value)
    {
        // int.MinValue means no value here: such a cell produces no output at all.
        if (value == int.MinValue)
        {
            return;
        }

        this.Write(name, formula, value, default(WriteMode));
    }

    protected void Write(string name, UnitFormulaErr formula, int value, WriteMode mode)
    {
        if (value == int.MinValue)
        {
            return;
        }

        GetList().snv(name, mode);

        WriteUnitFormula(formula);

        GetList().snv(value);

        GetList().snw();
    }

    protected void Write(string name, StrValue value)
    {
        if (value.IsDefault)
        {
            return;
        }

        this.Write(name, value, default(WriteMode));
    }

    protected void Write(string name, StrValue value, WriteMode mode)
    {
        if (value.IsDefault)
        {
            return;
        }

        GetList().snv(name, mode);

        WriteUnitFormula(value.Ufe);

        GetList().snw(value.Value);

        GetList().snw();
    }

    protected void Write(string name, Str2Value value)
    {
        if (value.IsDefault)
        {
            return;
        }

        this.Write(name, value, default(WriteMode));
    }

    protected void Write(string name, Str2Value value, WriteMode mode)
    {
        if (value.IsDefault)
        {
            return;
        }

        GetList().snv(name, mode);

        WriteUnitFormula(value.Ufev);

        GetList().snw(value.Value);

        GetList().snw();
    }

    protected void Write(string name, DateValue value)
    {
        if (value.adhu())
        {
            return;
        }

        this.Write(name, value, default(WriteMode));
    }

    protected void Write(string name, DateValue value, WriteMode mode)
    {
        if (value.adhu())
        {
            return;
        }

        GetList().snv(name, mode);

        WriteUnitFormula(value.Ufe);

        GetList().snv(value.Value);

        GetList().snw();
    }

    protected void WriteUnitFormula(UnitFormulaErrV formula)
    {
        // Forwards to the base overload, so the same three attributes are emitted for this type.
        WriteUnitFormula((UnitFormulaErr)formula);
    }

    private void AttachFormula(UnitFormulaErr formula)
    {
        // With an empty formula text no builder is created, and the formula stays unattached.
        if (formula.F != string.Empty)
        {
            FormulaTextBuilder builder = new FormulaTextBuilder(GetSheet().eyr(), formula.F);

            formula.agcl((FormulaBase2)builder);
        }
    }

    internal static string Format(double value)
    {
        // Invariant culture keeps '.' as the decimal separator whatever the thread culture is, so
        // 1.5 is written as "1.5".
        return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    internal static string Format(int value)
    {
        return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    internal static string Format(uint value)
    {
        return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    internal static string Format(float value)
    {
        return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    internal static string Format(long value)
    {
        return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    internal static string Format(short value)
    {
        return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    internal static string Format(byte value)
    {
        return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}

internal sealed class UnitConverter4
{
    public UnitConverter4()
    {
    }

    internal static double ToPoints(int value)
    {
        // Divides by 1000, then by 2.54, then scales by 72: an input of 2540 gives 2.54 / 2.54 *
        // 72 = 72.
        return value * 0.001 / 2.54 * 72;
    }

    internal static int FromPointsToMillimetres(double value)
    {
        // Reverses ToPoints and truncates toward zero: 72 gives 1 * 2.54 * 1000 = 2540.
        return (int)(value / 72 * 2.54 * 1000);
    }

    internal static double ToInches(int value)
    {
        return value / DateConstants2.EmuPerPoint;
    }

    internal static double ToPixels(int value)
    {
        // Same division as ToInches, then scaled by 96 / 72.
        return value / DateConstants2.EmuPerPoint * 96 / 72;
    }

    internal static int FromInches(double value)
    {
        // Adding 0.5 before the cast rounds halves up only for non-negative results; -1.2 gives
        // -0.7, which truncates to 0.
        return (int)(value * DateConstants2.EmuPerPoint + 0.5);
    }

    internal static double PointsToInches(double value)
    {
        return value / 72;
    }

    internal static int ToRoundedPixels(double value, double dpi)
    {
        // Scales points to the given dpi and rounds: 10 points at 96 dpi is 13.33, plus 0.5 is
        // 13.83, which truncates to 13.
        return (int)(value * dpi / 72 + 0.5);
    }

    internal static double InchesToPoints(double value)
    {
        return value * 72;
    }

    internal static double ScaleToPoints(double value, int dpi)
    {
        // value is a double, so this is floating division: 96 at 96 dpi gives 72. A dpi of 0
        // yields infinity or NaN rather than an exception.
        return value / dpi * 72;
    }

    internal static double CentimetersToInches(double value)
    {
        return value / 2.54;
    }

    internal static double MillimetresToInches(double value)
    {
        return value / 25.4;
    }

    internal static double ToDisplayUnits(int value)
    {
        // The cast forces floating division; without it, an int constant would truncate the
        // quotient.
        return value / (double)DateConstants2.AngleUnitsPerDegree;
    }

    internal static int FromDisplayUnits(double value)
    {
        return (int)(value * DateConstants2.AngleUnitsPerDegree);
    }

    internal static int ToHundredths(double value)
    {
        // Rounds to the nearest hundredth for non-negative input: 0.126 becomes 12.6, plus 0.5 is
        // 13.1, giving 13.
        return (int)(value * 100 + 0.5);
    }

    internal static double FromHundredths(int value)
    {
        // The 100.0 literal keeps the division floating: 150 gives 1.5, not 1.
        return value / 100.0;
    }

    internal static int ToHundredThousandths(double value)
    {
        return (int)(value * 100000 + 0.5);
    }

    internal static double FromHundredThousandths(double value)
    {
        return value / 100000;
    }

    internal static int ToThousandths(double value)
    {
        return (int)(value * 1000 + 0.5);
    }

    internal static double FromThousandths(double value)
    {
        return value / 1000;
    }
}

internal sealed class ContentPart : NamedStringRecord
{
    /// <summary>
    /// Builds from existing bytes at an offset; the parameterless constructor below uses the same
    /// name and id for a new record.
    /// </summary>
    public ContentPart(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231447631), 1073741951)
    {
    }

    public ContentPart() : base(StringTable.GetString2(-231447631), 1073741951)
    {
    }
}

internal sealed class PropertyRecord : LabeledIntToken
{
    public PropertyRecord() : base(0, StringTable.GetString2(-231419230), 1073742013)
    {
    }

    protected override byte TypeCode()
    {
        // Overrides the base type code with the fixed byte 122.
        return 122;
    }
}

internal sealed class ShapeRecord9 : TextNodeBase
{
    public ShapeRecord9() : base(4, StringTable.GetString2(-231448119), 16590)
    {
    }
}
