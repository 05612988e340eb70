/*
 * Defines five separate types: a state holder whose fields are reached through virtual accessor
 * pairs, an entry that joins numbered parts into one stream and resolves keys through a symbol
 * table, a four-sided bounds record, and two render nodes that write their pieces to a text writer
 * in a fixed order. For the entry, parts must be added with AddEntry before the first OpenStream
 * call. That call joins them once, and later calls return the already filled buffer. Each render
 * node gets its children from its base class and is built only through its static Create method,
 * because its constructor is private.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Each field has a virtual getter and setter that only read or write it, so a subclass can
/// override access to a single value. The constructor sets only the section. Every other field
/// keeps its default until set: null for arrays, strings and reference types, zero for numbers and
/// enums, false for flags, and '\0' for the char.
/// </summary>
internal class ChunkWriter
{
    internal MarkerKind SectionStore;
    internal bool ActiveStore;
    internal short[] CodesStore;
    internal short[] OffsetsStore;
    internal short[] LengthsStore;
    internal FillMode2 CursorStore;
    internal Decoder2 DecoderStore;
    internal ErrorCode2 EncoderStore;
    internal short WidthStore;
    internal short HeightStore;
    internal short DepthStore;
    internal NodeKind9 PaletteStore;
    internal bool LockedStore;
    internal Address LookupStore;
    internal short LeftStore;
    internal short TopStore;
    /// <summary>
    /// Unlike the other fields, this one has no Store suffix, and its accessors are public and
    /// named GetPriority and SetPriority.
    /// </summary>
    internal short Priority;
    internal Tone TableStore;
    internal TokenCode StyleStore;
    internal ShapeKind BrushStore;
    internal string TitleStore;
    internal ValueKind6 ThemeStore;
    internal PathSegmentKind LayoutStore;
    internal OutputFormat FrameStore;
    internal short GapStore;
    internal short MarginStore;
    internal short PaddingStore;
    internal short SpacingStore;
    internal short ScaleStore;
    internal short OffsetStore;
    internal short StrideStore;
    internal int CountStore;
    internal bool VisibleStore;
    internal char MarkerStore;
    internal short WeightStore;
    internal string LabelStore;
    internal string CaptionStore;

    public ChunkWriter(MarkerKind section)
    {
        SectionStore = section;
    }

    internal virtual MarkerKind Section()
    {
        return SectionStore;
    }

    internal virtual void SetSection(MarkerKind value)
    {
        SectionStore = value;
    }

    internal virtual bool IsActive()
    {
        return ActiveStore;
    }

    internal virtual void SetIsActive(bool value)
    {
        ActiveStore = value;
    }

    internal virtual short[] Codes()
    {
        return CodesStore;
    }

    /// <summary>
    /// The array reference is stored as given, not copied, so later writes to the caller's array
    /// show through Codes(). The offset and length setters below behave the same way.
    /// </summary>
    internal virtual void SetCodes(short[] value)
    {
        CodesStore = value;
    }

    internal virtual short[] Offsets()
    {
        return OffsetsStore;
    }

    internal virtual void SetOffsets(short[] value)
    {
        OffsetsStore = value;
    }

    internal virtual short[] Lengths()
    {
        return LengthsStore;
    }

    internal virtual void SetLengths(short[] value)
    {
        LengthsStore = value;
    }

    internal virtual FillMode2 Cursor()
    {
        return CursorStore;
    }

    internal virtual void SetCursor(FillMode2 value)
    {
        CursorStore = value;
    }

    internal virtual Decoder2 Decoder()
    {
        return DecoderStore;
    }

    internal virtual void SetDecoder(Decoder2 value)
    {
        DecoderStore = value;
    }

    internal virtual ErrorCode2 Encoder()
    {
        return EncoderStore;
    }

    internal virtual void SetEncoder(ErrorCode2 value)
    {
        EncoderStore = value;
    }

    internal virtual short Width()
    {
        return WidthStore;
    }

    internal virtual void SetWidth(short value)
    {
        WidthStore = value;
    }

    internal virtual short Height()
    {
        return HeightStore;
    }

    internal virtual void SetHeight(short value)
    {
        HeightStore = value;
    }

    internal virtual short Depth()
    {
        return DepthStore;
    }

    internal virtual void SetDepth(short value)
    {
        DepthStore = value;
    }

    internal virtual NodeKind9 Palette()
    {
        return PaletteStore;
    }

    internal virtual void SetPalette(NodeKind9 value)
    {
        PaletteStore = value;
    }

    internal virtual bool IsLocked()
    {
        return LockedStore;
    }

    internal virtual void SetIsLocked(bool value)
    {
        LockedStore = value;
    }

    internal virtual Address Lookup()
    {
        return LookupStore;
    }

    internal virtual void SetLookup(Address value)
    {
        LookupStore = value;
    }

    internal virtual short Left()
    {
        return LeftStore;
    }

    internal virtual void SetLeft(short value)
    {
        LeftStore = value;
    }

    internal virtual short Top()
    {
        return TopStore;
    }

    internal virtual void SetTop(short value)
    {
        TopStore = value;
    }

    internal virtual Tone Table()
    {
        return TableStore;
    }

    internal virtual void SetTable(Tone value)
    {
        TableStore = value;
    }

    internal virtual TokenCode Style()
    {
        return StyleStore;
    }

    internal virtual void SetStyle(TokenCode value)
    {
        StyleStore = value;
    }

    internal virtual ShapeKind Brush()
    {
        return BrushStore;
    }

    internal virtual void SetBrush(ShapeKind value)
    {
        BrushStore = value;
    }

    internal virtual string Title()
    {
        return TitleStore;
    }

    internal virtual void SetTitle(string value)
    {
        TitleStore = value;
    }

    internal virtual ValueKind6 Theme()
    {
        return ThemeStore;
    }

    internal virtual void SetTheme(ValueKind6 value)
    {
        ThemeStore = value;
    }

    internal virtual PathSegmentKind Layout()
    {
        return LayoutStore;
    }

    internal virtual void SetLayout(PathSegmentKind value)
    {
        LayoutStore = value;
    }

    internal virtual OutputFormat Frame()
    {
        return FrameStore;
    }

    internal virtual void SetFrame(OutputFormat value)
    {
        FrameStore = value;
    }

    internal virtual short Gap()
    {
        return GapStore;
    }

    internal virtual void SetGap(short value)
    {
        GapStore = value;
    }

    internal virtual short Margin()
    {
        return MarginStore;
    }

    internal virtual void SetMargin(short value)
    {
        MarginStore = value;
    }

    internal virtual short Padding()
    {
        return PaddingStore;
    }

    internal virtual void SetPadding(short value)
    {
        PaddingStore = value;
    }

    internal virtual short Spacing()
    {
        return SpacingStore;
    }

    internal virtual void SetSpacing(short value)
    {
        SpacingStore = value;
    }

    internal virtual short Scale()
    {
        return ScaleStore;
    }

    internal virtual void SetScale(short value)
    {
        ScaleStore = value;
    }

    internal virtual short Offset()
    {
        return OffsetStore;
    }

    internal virtual void SetOffset(short value)
    {
        OffsetStore = value;
    }

    internal virtual short Stride()
    {
        return StrideStore;
    }

    internal virtual void SetStride(short value)
    {
        StrideStore = value;
    }

    internal virtual int Count()
    {
        return CountStore;
    }

    internal virtual void SetCount(int value)
    {
        CountStore = value;
    }

    internal virtual bool IsVisible()
    {
        return VisibleStore;
    }

    internal virtual void SetIsVisible(bool value)
    {
        VisibleStore = value;
    }

    internal virtual char Marker()
    {
        return MarkerStore;
    }

    internal virtual void SetMarker(char value)
    {
        MarkerStore = value;
    }

    internal virtual short Weight()
    {
        return WeightStore;
    }

    internal virtual void SetWeight(short value)
    {
        WeightStore = value;
    }

    internal virtual string Label()
    {
        return LabelStore;
    }

    internal virtual void SetLabel(string value)
    {
        LabelStore = value;
    }

    internal virtual string Caption()
    {
        return CaptionStore;
    }

    internal virtual void SetCaption(string value)
    {
        CaptionStore = value;
    }

    public virtual short GetPriority()
    {
        return Priority;
    }

    public virtual void SetPriority(short value)
    {
        Priority = value;
    }
}

/// <summary>
/// Content arrives as numbered parts through AddEntry and is joined into one buffer by OpenStream.
/// Key lookups go through a symbol table built from the same archive path.
/// </summary>
internal sealed class ResourceEntry5 : IDisposable
{
    private readonly string path;
    private string name;
    private Stream buffer;
    private readonly SymbolTable symbolTable;
    /// <summary>
    /// Starts true, so an entry with no parts opens without throwing. OpenStream then returns the
    /// empty, rewound buffer.
    /// </summary>
    private bool isComplete = true;
    /// <summary>
    /// Kept sorted by part index, so OpenStream appends parts in index order whatever order
    /// AddEntry received them in.
    /// </summary>
    private SortedDictionary<int, PackageWriter3> parts = new SortedDictionary<int, PackageWriter3>();

    public ResourceEntry5(string path, string name)
    {
        // A null or empty path is rejected before any state is set.
        UtilityHelpers.RequireNonEmpty(path, StringDecoder2.GetString(1580465754));
        this.path = path;
        this.name = name;
        // The buffer starts empty; OpenStream fills it from the parts on first use.
        buffer = new BufferStream(50000000);
        symbolTable = new SymbolTable(path);
    }

    /// <summary>
    /// File.Create overwrites an existing file. The buffer is rewound before and after the copy.
    /// The finally block closes the buffer whether or not the copy succeeds, so this entry's
    /// content can't be read again after SaveTo.
    /// </summary>
    public void SaveTo(string fileName)
    {
        using (Stream file = File.Create(fileName))
        {
            try
            {
                buffer.Position = 0L;
                UtilityHelpers.CopyStream(buffer, file);
                buffer.Position = 0L;
            }
            finally
            {
                buffer.Close();
            }
        }
    }

    /// <summary>
    /// Resolution order: a key without length or unknown to the symbol table yields an empty
    /// string. An embedded entry yields its stored path, with the prefix removed and the rest
    /// URI-unescaped. A path with a fragment prefix is returned unchanged. Anything else is
    /// resolved against this entry's archive path.
    /// </summary>
    public string GetContent(string key)
    {
        if (!UtilityHelpers.HasLength(key))
        {
            return string.Empty;
        }
        ResourceEntry3 entry = symbolTable.FindByKey(key);
        if (entry == null)
        {
            return string.Empty;
        }
        if (entry.IsEmbedded())
        {
            string entryPath = entry.GetPath();
            if (entryPath.StartsWith(StringDecoder2.GetString(1580465771)))
            {
                // Replace removes every occurrence of the prefix, not only the leading one, before
                // the path is unescaped.
                entryPath = entryPath.Replace(StringDecoder2.GetString(1580465771), string.Empty);
                entryPath = PathUtil.UnescapeUri(entryPath);
            }
            return entryPath;
        }
        if (PathUtil.HasFragmentPrefix(entry.GetPath()))
        {
            return entry.GetPath();
        }
        return ResolveFullPath(entry);
    }

    /// <summary>
    /// Throws for embedded entries, so callers must check IsEmbedded first, as GetContent does.
    /// Otherwise the entry's relative path is resolved against this archive's path.
    /// </summary>
    public string ResolveFullPath(ResourceEntry3 entry)
    {
        if (entry.IsEmbedded())
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580465784));
        }
        return ResourceTree.ResolvePath(path, entry.GetPath());
    }

    public string GetArchivePath()
    {
        return path;
    }

    public string GetExtension()
    {
        // For example, "data/book.epub" gives "epub". A path without an extension gives an empty
        // string, because Path.GetExtension returns "" and trimming changes nothing.
        return Path.GetExtension(path).TrimStart('.');
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    /// <summary>
    /// Worked case: parts at indexes 0, 1 and 2, where part 2 reports IsLastPart. Each loop pass
    /// sets isComplete to false before copying, and the flag ends true only after part 2. If the
    /// highest-indexed part is not marked last, the flag stays false and an exception is thrown. By
    /// then every part has already been copied, disposed and cleared.
    /// </summary>
    public Stream OpenStream()
    {
        // A filled buffer is returned as is, without rewinding, so its position is wherever the
        // previous reader left it.
        if (buffer.Length > 0L)
        {
            return buffer;
        }
        foreach (PackageWriter3 part in parts.Values)
        {
            // The flag is reset on every part, so only the final part in index order decides
            // completeness.
            isComplete = false;
            UtilityHelpers.CopyStream(part.GetBuffer(), buffer);
            if (part.GetArchive().IsLastPart())
            {
                isComplete = true;
            }
            part.Dispose();
        }
        parts.Clear();
        // Rewound after copying so the caller reads from the first byte of the joined content.
        buffer.Position = 0L;
        if (!isComplete)
        {
            throw new Exception(path + StringDecoder2.GetString(1580216977));
        }
        return buffer;
    }

    public void SetBuffer(Stream value)
    {
        buffer = value;
    }

    /// <summary>
    /// Goes through OpenStream, so it also joins pending parts and throws when they are incomplete.
    /// </summary>
    public MemoryStream ToMemory()
    {
        return UtilityHelpers.ToMemoryStream(OpenStream());
    }

    public SymbolTable GetEntryIndex()
    {
        return symbolTable;
    }

    internal void AddEntry(PackageWriter3 part)
    {
        // SortedDictionary.Add throws ArgumentException when a part with the same index was
        // already added.
        parts.Add(part.GetArchive().GetPartIndex(), part);
    }

    /// <summary>
    /// Safe to call twice: buffer is nulled, and parts is set to null so a second call returns
    /// early.
    /// </summary>
    public void Dispose()
    {
        if (buffer != null)
        {
            buffer.Dispose();
        }
        buffer = null;
        if (parts == null)
        {
            return;
        }
        foreach (PackageWriter3 part in parts.Values)
        {
            part.Dispose();
        }
        parts.Clear();
        parts = null;
    }
}

internal sealed class GlyphBounds
{
    private short left;
    private short right;
    private short top;
    private short bottom;

    /// <summary>
    /// Parameters come as left, top, right, bottom. The fields are stored in that order, and
    /// nothing checks that left &lt;= right or top &lt;= bottom.
    /// </summary>
    public GlyphBounds(short left, short top, short right, short bottom)
    {
        this.left = left;
        this.right = right;
        this.top = top;
        this.bottom = bottom;
    }

    internal short GetLeft()
    {
        return left;
    }

    internal short GetTop()
    {
        return top;
    }

    internal short GetRight()
    {
        return right;
    }

    internal short GetBottom()
    {
        return bottom;
    }
}

/// <summary>
/// Visitors dispatch this node through VisitSignature.
/// </summary>
[ComVisible(true)]
[ScopeAttribute(ElementKind.Statement)]
internal sealed class Element5 : RenderProcessorBase
{
    private readonly ValueRenderer separator;
    private readonly ValueRenderer prefix;
    private readonly GroupCollection2 groups;
    private readonly ValueRenderer suffix;
    private readonly ValueRenderer qualifier;

    private Element5(Exporter exporter, ValueRenderer prefix, ValueRenderer separator, ValueRenderer qualifier, GroupCollection2 groups, ValueRenderer suffix)
        : base(exporter)
    {
        this.prefix = prefix;
        this.separator = separator;
        this.qualifier = qualifier;
        this.groups = groups;
        this.suffix = suffix;
    }

    internal override string GetNodeName()
    {
        return StringDecoder2.GetString(1580268134);
    }

    internal static Element5 Create(Exporter exporter, ValueRenderer prefix, ValueRenderer separator, ValueRenderer qualifier, GroupCollection2 groups, ValueRenderer suffix)
    {
        return new Element5(exporter, prefix, separator, qualifier, groups, suffix);
    }

    public override void Accept(NodeVisitor7 visitor)
    {
        visitor.VisitSignature(this);
    }

    /// <summary>
    /// Writes prefix, the children, then separator, and after them qualifier, groups and suffix,
    /// each only when not null. Prefix and separator are dereferenced unconditionally, so they must
    /// be non-null at creation.
    /// </summary>
    protected override void WriteChildren(NotifyingTextWriter writer)
    {
        prefix.Render(writer);
        GetChildren().Render(writer);
        separator.Render(writer);
        if (qualifier != null)
        {
            qualifier.Render(writer);
        }
        if (groups != null)
        {
            groups.Render(writer);
        }
        if (suffix != null)
        {
            suffix.Render(writer);
        }
    }

    /// <summary>
    /// Renders only the groups, or the children when there are no groups. Prefix, separator,
    /// qualifier and suffix are left out, and the result is converted to plain text.
    /// </summary>
    public string RenderToString()
    {
        using (StringWriter writer = new StringWriter())
        {
            if (groups != null)
            {
                groups.Render(writer);
            }
            else
            {
                GetChildren().Render(writer);
            }
            return TextExtensions3.ToPlainText(writer.ToString());
        }
    }

    /// <summary>
    /// Walks steps backward from this node until MovePrevious returns null. It renders only
    /// formula, visitable-element and text-operator nodes, so the text comes out in reverse step
    /// order.
    /// </summary>
    public string RenderWithScope()
    {
        using (StepEnumerator steps = Owner().CreateSegment((TreeNode18)this))
        {
            StringWriter writer = new StringWriter();
            TreeNode18 node;
            while ((node = steps.MovePrevious()) != null)
            {
                if (node is FormulaNode || node is VisitableElement || node is TextOperatorBase)
                {
                    node.Render(writer);
                }
            }
            return writer.ToString();
        }
    }
}

[ComVisible(true)]
[ScopeAttribute(ElementKind.Statement)]
internal sealed class Await : HandlerAdapter
{
    private readonly DisplayLabelItem expression;

    private Await(Exporter exporter, Initializer2 initializer, DisplayLabelItem expression)
        : base(exporter, initializer)
    {
        this.expression = expression;
    }

    internal override string GetKind()
    {
        return StringDecoder2.GetString(1580254572);
    }

    internal static Await Create(Exporter exporter, Initializer2 initializer, DisplayLabelItem expression)
    {
        return new Await(exporter, initializer, expression);
    }

    /// <summary>
    /// The line writer is subscribed to the output only inside this block. The usings unsubscribe
    /// it before it is disposed. Output order is the line writer's content, then the handler, the
    /// expression and the children.
    /// </summary>
    protected override void Apply(NotifyingTextWriter writer)
    {
        using (TextLineWriter2 lineWriter = new TextLineWriter2(Commands()))
        using (writer.Subscribe(lineWriter))
        {
            lineWriter.WriteTo(writer);
            GetHandler().Render(writer);
            expression.Render(writer);
            GetChildren().Render(writer);
        }
    }

    /// <summary>
    /// The result comes straight from the expression given at creation; this node adds no logic of
    /// its own.
    /// </summary>
    public bool IsEnabled7()
    {
        return expression.HasHexFlag();
    }
}
