/*
 * Holds a set of small internal types for document handling, most of which stand alone: a binary
 * writer, a text node loaded from XML, data holders, an index range, a formatted text run, an
 * embedded-resource writer, an XML resolver and a path-segment formatter. Where types cooperate,
 * it is through shared abstractions. DocumentItem.ReportError and PowerOperator both act on an
 * EvalStack, and PowerOperator may hand errors to ReportError. The IBlockProvider holders each
 * build a fresh array of named child entries on every GetGlyphs or GetSheets call, and
 * GroupContainer nests a DocumentSettings2 under one of its entries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;

/// <summary>
/// Wraps a BinaryWriter so that every multi-byte integer passes through a ByteOrder helper before
/// writing; those helpers decide the byte layout, while single bytes and byte slices are written
/// unchanged.
/// </summary>
internal sealed class BinaryStreamWriter2
{
    public BinaryStreamWriter2(Stream stream)
    {
        this.writer = new BinaryWriter(stream);
    }

    public Stream GetStream()
    {
        return this.writer.BaseStream;
    }

    public void WriteInt(int value)
    {
        this.writer.Write(ByteOrder.ftyb(value));
    }

    [CLSCompliant(false)]
    public void WriteUInt(uint value)
    {
        this.writer.Write(ByteOrder.ftyc(value));
    }

    [CLSCompliant(false)]
    public void WriteUShort(ushort value)
    {
        this.writer.Write(ByteOrder.ftye(value));
    }

    /// <summary>
    /// Takes an int but casts it to short, so in the default unchecked context only the low 16 bits
    /// survive; for example, 40000 is written as -25536.
    /// </summary>
    public void WriteInt16(int value)
    {
        this.writer.Write(ByteOrder.ftyd((short)value));
    }

    public void WriteByte(byte value)
    {
        this.writer.Write(value);
    }

    /// <summary>
    /// Offset and count are passed straight to BinaryWriter, which throws if they reach past the
    /// end of the buffer.
    /// </summary>
    public void WriteBytes(byte[] buffer, int offset, int count)
    {
        this.writer.Write(buffer, offset, count);
    }

    public void Flush()
    {
        this.writer.Flush();
    }

    private readonly BinaryWriter writer;
}

internal sealed partial class TextSetting2 : DocumentNode
{
    public TextSetting2(ConfigNode2 config, string text)
    {
        this.cfpq(config);
        this.text = text;
    }

    public string GetText()
    {
        return this.text;
    }

    /// <summary>
    /// Null is ignored, so a non-null text can never be cleared through this setter; only the
    /// constructor can store null.
    /// </summary>
    public void SetText(string value)
    {
        bool flag = value == null;
        if (!flag)
        {
            this.text = value;
        }
    }

    /// <summary>
    /// The cast throws InvalidCastException if base.Unwrap returns another type. Because SetText
    /// skips null, a node whose text is null leaves the clone's text as base.Unwrap produced it.
    /// </summary>
    public override object Unwrap()
    {
        TextSetting2 clone = (TextSetting2)base.Unwrap();
        clone.SetText(this.GetText());
        return clone;
    }

    /// <summary>
    /// The text is read from the XML node before the base class processes that node.
    /// </summary>
    internal override void CheckElementName(LoadContext context, XmlNode node)
    {
        this.SetText(context.gfza(node));
        base.CheckElementName(context, node);
    }

    /// <summary>
    /// Returns a fresh instance with no config and no text; Unwrap fills in the text afterwards.
    /// </summary>
    internal override DocumentNode CloneNode()
    {
        return new TextSetting2();
    }

    internal override string __n16eab3381e3b27ffdec9deab()
    {
        return "name";
    }

    public string GetValue()
    {
        return this.text;
    }

    /// <summary>
    /// Returns false when the stored text is null; otherwise string.Equals compares ordinally and
    /// case-sensitively, and a null argument also gives false.
    /// </summary>
    public bool MatchesText(string value)
    {
        bool flag = this.text == null;
        return !flag && this.text.Equals(value);
    }

    private string text;
}

internal sealed class BindingTypeAttribute : Attribute
{
    public BindingTypeAttribute(Type targetType)
    {
        this.TargetType = targetType;
    }

    public readonly Type TargetType;
}

/// <summary>
/// Exposes its two properties as a new two-entry array on each GetSheets call, keyed "o" for the
/// first item and "n" for the second, and never has any rules.
/// </summary>
internal sealed class LinkedPair : IStyleCatalog
{
    public EastAsianLayoutProperty GetFirstItem()
    {
        return this.firstItem;
    }

    public void SetFirstItem(EastAsianLayoutProperty value)
    {
        this.firstItem = value;
    }

    public EastAsianLayoutProperty GetSecondItem()
    {
        return this.secondItem;
    }

    public void SetSecondItem(EastAsianLayoutProperty value)
    {
        this.secondItem = value;
    }

    public NameValuePair2[] GetSheets()
    {
        List<NameValuePair2> list = new List<NameValuePair2>();
        list.Add(new NameValuePair2("o", (IValueHolder)this.firstItem));
        list.Add(new NameValuePair2("n", (IValueHolder)this.secondItem));
        return list.ToArray();
    }

    public ChildNode2[] GetRules()
    {
        return new ChildNode2[0];
    }

    private EastAsianLayoutProperty firstItem;

    private EastAsianLayoutProperty secondItem;
}

/// <summary>
/// Describes an inclusive index window. The size is stored as given and is never checked against
/// start and end.
/// </summary>
[Serializable]
internal sealed class IndexRange
{
    public IndexRange(int start, int end, int size)
    {
        this.start = start;
        this.end = end;
        this.size = size;
    }

    public int GetSize()
    {
        return this.size;
    }

    public int GetStart()
    {
        return this.start;
    }

    public int GetEnd()
    {
        return this.end;
    }

    /// <summary>
    /// Both ends are inclusive: with start 5 and end 9, index 5 gives 0, index 9 gives 4, and
    /// indexes 4 or 10 give -1.
    /// </summary>
    public int OffsetOf(int index)
    {
        bool flag = index < this.start;
        int result;
        if (flag)
        {
            result = -1;
        }
        else
        {
            bool flag2 = index > this.end;
            if (flag2)
            {
                result = -1;
            }
            else
            {
                result = index - this.start;
            }
        }
        return result;
    }

    private int start;

    private int end;

    private int size;
}

/// <summary>
/// Every instance draws its Id from one shared Random, so Ids are random non-negative ints rather
/// than a sequence, and two items can get the same Id.
/// </summary>
[Serializable]
internal abstract class DocumentItem : ICloneable
{
    static DocumentItem()
    {
        DocumentItem.random = new Random();
    }

    public DocumentItem(string label, bool enabled)
    {
        this.Label = label;
        this.Enabled = enabled;
        this.Id = DocumentItem.random.Next();
    }

    public virtual void SetLabel(string label)
    {
        this.Label = label;
    }

    public int GetId()
    {
        return this.Id;
    }

    /// <summary>
    /// Applies through the abstract Apply unless a subclass overrides this method.
    /// </summary>
    public virtual bool TryApply(EvalStack stack)
    {
        return this.Apply(stack);
    }

    /// <summary>
    /// Has two outcomes, so callers must handle both. Inside a scope it pushes a
    /// SeekMarkerFormatter and returns normally. Otherwise it looks up a handler through the
    /// session state, keyed by a value taken from the error, pushes that handler and then throws
    /// ProcessingException.
    /// </summary>
    public static void ReportError(EvalStack stack, ActionRegistry2 error)
    {
        bool flag = stack.IsInScope();
        if (flag)
        {
            ((ObjectList)stack.__nabea2c66d3e909f4f17241a1()).Push(new SeekMarkerFormatter());
        }
        else
        {
            stack.__n892d2d02e0b002f0b9e8c022();
            ActionRegistry2 handler = (ActionRegistry2)stack.GetSessionState().__nbdf17a0e1de9239a926f9bb1().__n576b6f9dc0c6a18836183d9c(error.__n172f7ab4e214864383e712b5());
            ((ObjectList)stack.__nabea2c66d3e909f4f17241a1()).Push(handler);
            throw new ProcessingException();
        }
    }

    public virtual bool IsEnabled()
    {
        return this.Enabled;
    }

    public virtual void Enable()
    {
        this.Enabled = true;
    }

    public virtual void Disable()
    {
        this.Enabled = false;
    }

    public virtual bool IsDisabled()
    {
        return !this.Enabled;
    }

    public override string ToString()
    {
        return "Operator";
    }

    /// <summary>
    /// Falls back to ToString, so a subclass that overrides only ToString also changes Describe.
    /// </summary>
    public virtual string Describe()
    {
        return this.ToString();
    }

    public virtual ConfigSection GetDetails()
    {
        return null;
    }

    public virtual bool IsHidden()
    {
        return false;
    }

    public virtual ValueList3 GetParent()
    {
        return null;
    }

    public virtual bool HasChildren()
    {
        return false;
    }

    public abstract override int GetHashCode();

    public abstract override bool Equals(object p0);

    public abstract object Clone();

    public abstract DocumentItem Copy();

    public abstract string GetName();

    public abstract bool Apply(EvalStack p0);

    public abstract string GetKind();

    private static Random random;

    protected internal int Id;

    protected internal bool Enabled;

    protected internal string Label;
}

[Serializable]
internal sealed class PowerOperator : ComponentHost
{
    /// <summary>
    /// Sets up the operator's two expected argument types, both ActionTypeBase.
    /// </summary>
    public PowerOperator()
    {
        bool flag = !this.initialized;
        if (flag)
        {
            this.InitializeArgumentTypes();
            this.initialized = true;
        }
    }

    public override string GetSymbol()
    {
        return "power";
    }

    private void InitializeArgumentTypes()
    {
        this.coxn = new Type[]
        {
            typeof(ActionTypeBase),
            typeof(ActionTypeBase)
        };
    }

    /// <summary>
    /// Reads the exponent first and the base second. A fractional exponent with a negative base is
    /// reported as an error instead of calling Math.Pow. For example, base -8 with exponent 0.5
    /// reports a FormatError, while base -8 with exponent 2 pushes 64. True is returned in both
    /// cases unless ReportError throws.
    /// </summary>
    public override bool ThrowUnsupported(EvalStack stack)
    {
        ActionTypeBase exponent = stack.PeekAsStringValue();
        ActionTypeBase baseValue = stack.PeekAsStringValue();
        bool flag = exponent.__n0dc4cb5e5173402f811c0611() % 1.0 != 0.0 && baseValue.__n0dc4cb5e5173402f811c0611() < 0.0;
        if (flag)
        {
            DocumentItem.ReportError(stack, new FormatError());
        }
        else
        {
            double value = Math.Pow(baseValue.__n0dc4cb5e5173402f811c0611(), exponent.__n0dc4cb5e5173402f811c0611());
            stack.Push(value);
        }
        return true;
    }

    private bool initialized;
}

/// <summary>
/// A mutable holder for one run of styled text. The text colour starts as Color.Empty and the kind
/// starts as Normal.
/// </summary>
internal class FormattedTextRun : IAttachable, IDisposable
{
    internal FormattedTextRun()
    {
    }

    internal FormattedTextRun.CIssTypes GetKind()
    {
        return this.kind;
    }

    internal void SetKind(FormattedTextRun.CIssTypes value)
    {
        this.kind = value;
    }

    public float GetFontSize()
    {
        return this.fontSize;
    }

    public void SetFontSize(float value)
    {
        this.fontSize = value;
    }

    public bool IsBold()
    {
        return this.bold;
    }

    public void SetBold(bool value)
    {
        this.bold = value;
    }

    internal float GetBaseline()
    {
        return this.baseline;
    }

    internal void SetBaseline(float value)
    {
        this.baseline = value;
    }

    public bool IsItalic()
    {
        return this.italic;
    }

    public void SetItalic(bool value)
    {
        this.italic = value;
    }

    public bool IsUnderline()
    {
        return this.underline;
    }

    public void SetUnderline(bool value)
    {
        this.underline = value;
    }

    public string GetText()
    {
        return this.text;
    }

    public void SetText(string value)
    {
        this.text = value;
    }

    public pin GetMetrics()
    {
        return this.metrics;
    }

    public Color GetTextColor()
    {
        return this.textColor;
    }

    public void SetTextColor(Color value)
    {
        this.textColor = value;
    }

    internal StyledFont GetParent()
    {
        return this.parent;
    }

    internal void SetParent(StyledFont value)
    {
        this.parent = value;
    }

    public virtual void Attach(IVisitor7 visitor)
    {
        visitor.Visit(this);
    }

    public override string ToString()
    {
        return this.text;
    }

    /// <summary>
    /// Clears text, metrics and parent, so after disposal GetMetrics and ToString return null.
    /// </summary>
    public void Dispose()
    {
        this.text = null;
        this.metrics = null;
        this.parent = null;
    }

    private string text;

    private pin metrics = new pin();

    private StyledFont parent;

    private Color textColor = Color.Empty;

    private bool underline;

    private FormattedTextRun.CIssTypes kind;

    private float fontSize;

    private bool bold;

    private bool italic;

    private float baseline;

    internal enum CIssTypes
    {
        Normal,
        Superscript,
        Subscript
    }
}

/// <summary>
/// Writes font and image data into the ResourcePack as archive entries. ComputeKey and
/// GetCompiledResource record their result on the current entry, so BeginEntry must run first or
/// currentEntry is null.
/// </summary>
internal sealed class EmbeddedFileWriter : ContentCacheBase
{
    internal EmbeddedFileWriter(ResourcePack resources) : base("aahc")
    {
        this.resources = resources;
    }

    internal override string ComputeKey(FontData2 font)
    {
        string text = base.ComputeKey(font);
        this.currentEntry.bjoq().cntc("afws", text, false);
        return text;
    }

    internal override CompiledResource GetCompiledResource(byte[] data, CompileContext context)
    {
        CompiledResource resource = base.GetCompiledResource(data, context);
        this.currentEntry.bjoq().cntc("afws", resource.gsvo(), false);
        return resource;
    }

    /// <summary>
    /// SetResources must be called beforehand, because the source loop reads visibility from
    /// layoutState. Entries for sources are added first, followed by one entry per cached compiled
    /// resource.
    /// </summary>
    internal override void Initialize()
    {
        foreach (KeyValuePair<string, CharacterMap4> keyValuePair in this.GetSources())
        {
            this.resources.ektu().fyme(ArchiveExtractor.ExtractArchive(keyValuePair.Value, keyValuePair.Key, this.layoutState.GetIsVisible()));
        }
        foreach (CompiledResource resource in this.GetEntryCache().Values)
        {
            ArchiveEntry2 entry = EmbeddedFileWriter.CreateEntry(resource);
            this.resources.ektu().fyme(entry);
        }
    }

    /// <summary>
    /// Names the entry from the index, so index 3 gives "R3". The entry is added to the pack and
    /// becomes the target of later key and resource recording.
    /// </summary>
    internal void BeginEntry(int index)
    {
        ArchiveEntry2 entry = new ArchiveEntry2(string.Format("R{0}", index), "Font1");
        this.resources.ektu().fyme(entry);
        this.currentEntry = entry;
    }

    /// <summary>
    /// Picks the filter name from the detected image format and copies all of the resource's bytes
    /// into the new entry.
    /// </summary>
    private static ArchiveEntry2 CreateEntry(CompiledResource resource)
    {
        ImageKind kind = ImageCodec.DetectFormat(resource.gsvq());
        ArchiveEntry2 entry = new ArchiveEntry2(resource.gsvo(), EmbeddedFileWriter.GetFilterName(kind));
        entry.bjon().Write(resource.gsvq(), 0, resource.gsvq().Length);
        return entry;
    }

    /// <summary>
    /// Only three formats map to a filter name; any other format throws, which stops Initialize
    /// partway through.
    /// </summary>
    private static string GetFilterName(ImageKind kind)
    {
        switch (kind)
        {
            case ImageKind.JPXDecode:
                return "JPXDecode";
            case ImageKind.FlateDecode:
                return "FlateDecode";
            case ImageKind.DCTDecode:
                return "DCTDecode";
            default:
                throw new InvalidOperationException("CMap not supported for this type of encoding");
        }
    }

    internal ResourcePack GetHost()
    {
        return this.resources;
    }

    internal ArchiveEntry2 GetCurrentEntry()
    {
        return this.currentEntry;
    }

    internal LayoutState5 GetResources()
    {
        return this.layoutState;
    }

    internal void SetResources(LayoutState5 value)
    {
        this.layoutState = value;
    }

    private readonly ResourcePack resources;

    private ArchiveEntry2 currentEntry;

    private LayoutState5 layoutState;
}

internal sealed class ResourceUrlResolver : XmlUrlResolver
{
    public ResourceUrlResolver(IScopeFactory scopeFactory)
    {
        this.scopeFactory = scopeFactory;
    }

    /// <summary>
    /// A name mapped by the lookup is turned into a Uri directly, which throws if it is not an
    /// absolute URI; unmapped names use the default XmlUrlResolver resolution.
    /// </summary>
    public override Uri ResolveUri(Uri baseUri, string relativeUri)
    {
        string text = AttributeNames.nml.diqu(relativeUri);
        bool flag = text != null;
        Uri result;
        if (flag)
        {
            result = new Uri(text);
        }
        else
        {
            result = base.ResolveUri(baseUri, relativeUri);
        }
        return result;
    }

    /// <summary>
    /// Tries the lookup stream first. Otherwise the "object" scheme yields an empty Stream.Null,
    /// and any other URI is fetched through a scope created from the factory. That scope is
    /// disposed after reading, and null is returned when it reports no content.
    /// </summary>
    public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
    {
        Stream stream = AttributeNames.nml.diqw(absoluteUri.ToString());
        bool flag = stream != null;
        object result;
        if (flag)
        {
            result = stream;
        }
        else
        {
            bool flag2 = absoluteUri.Scheme == "object";
            if (flag2)
            {
                result = Stream.Null;
            }
            else
            {
                Stream stream2;
                using (DocumentStream2 documentStream = this.scopeFactory.CreateScope(new ContentResponse(absoluteUri.AbsoluteUri)))
                {
                    stream2 = (documentStream.edbv() ? documentStream.edbn().elge() : null);
                }
                result = stream2;
            }
        }
        return result;
    }

    private readonly IScopeFactory scopeFactory;
}

internal sealed class PathDataFormatter : TypedSerializerBase<aasz>
{
    /// <summary>
    /// Places the segment letter before the first point and separates coordinates with commas and
    /// points with spaces. If FormatValue renders whole numbers plainly, letter C with points
    /// (1,2), (3,4) and (5,6) gives "C1,2 3,4 5,6".
    /// </summary>
    public override string __nd8419cefb82214596d461213(aasz segment, FormatProvider provider)
    {
        return string.Format("{2}{3}{0}{4} {5}{0}{6} {7}{0}{8}", new object[]
        {
            ',',
            "L",
            segment.PathSegTypeAsLetter,
            ConverterRegistry.FormatValue<float>(segment.X1),
            ConverterRegistry.FormatValue<float>(segment.Y1),
            ConverterRegistry.FormatValue<float>(segment.X2),
            ConverterRegistry.FormatValue<float>(segment.Y2),
            ConverterRegistry.FormatValue<float>(segment.X),
            ConverterRegistry.FormatValue<float>(segment.Y)
        });
    }
}

/// <summary>
/// Exposes ten named child blocks in a fixed order. An entry is created for each field even when
/// that field is null.
/// </summary>
internal sealed class DocumentSettings2 : IBlockProvider
{
    internal PropertyProvider2 GetLayout()
    {
        return this.layout;
    }

    internal void SetLayout(PropertyProvider2 value)
    {
        this.layout = value;
    }

    internal OptionFlag GetFooter()
    {
        return this.footer;
    }

    internal void SetFooter(OptionFlag value)
    {
        this.footer = value;
    }

    public QualifiedName2[] GetTables()
    {
        return new QualifiedName2[0];
    }

    public ChildNode[] GetGlyphs()
    {
        return new ChildNode[]
        {
            new ChildNode("setXmpModifyDate", (IBlockProvider)this.modifyDate),
            new ChildNode("setXmpCreateDate", (IBlockProvider)this.createDate),
            new ChildNode("setXmpMetadataDate", (IBlockProvider)this.metadataDate),
            new ChildNode("álóõérOóűžõ", (IBlockProvider)this.firstBlock),
            new ChildNode("álóõérRôůžõ", (IBlockProvider)this.secondBlock),
            new ChildNode("setDpartAuthorAttribute2", (IBlockProvider)this.firstFlag),
            new ChildNode("setDpartAuthorAttribute3", (IBlockProvider)this.layout),
            new ChildNode("setDpartAuthorAttribute4", (IBlockProvider)this.footer),
            new ChildNode("setAAMode", (IBlockProvider)this.modeBlock),
            new ChildNode("setShouldAddXmp", (IBlockProvider)this.xmpOption)
        }.ToArray();
    }

    private PageHeader modifyDate;

    private PageHeader createDate;

    private PageHeader metadataDate;

    private HeaderFooterBlock firstBlock;

    private HeaderFooterBlock secondBlock;

    private OptionFlag firstFlag;

    private PropertyProvider2 layout;

    private OptionFlag footer;

    private HeaderFooterBlock modeBlock;

    private ria xmpOption;
}

internal sealed class GroupContainer : IBlockProvider
{
    internal cxl GetRoot()
    {
        return this.root;
    }

    internal void SetRoot(cxl value)
    {
        this.root = value;
    }

    internal DocumentSettings2 GetSettings()
    {
        return this.settings;
    }

    internal void SetSettings(DocumentSettings2 value)
    {
        this.settings = value;
    }

    internal List<IBlockProvider> GetChildren()
    {
        return this.children;
    }

    internal void SetChildren(List<IBlockProvider> value)
    {
        this.children = value;
    }

    public QualifiedName2[] GetTables()
    {
        return new QualifiedName2[0];
    }

    /// <summary>
    /// Lists root and settings first, followed by one "setOCProperties" entry per child, so two
    /// children give four entries. Each child is cast to okf, so a child of another type throws
    /// InvalidCastException, and a null list from SetChildren throws NullReferenceException.
    /// </summary>
    public ChildNode[] GetGlyphs()
    {
        List<ChildNode> list = new List<ChildNode>();
        list.Add(new ChildNode("setOpenAction", (IBlockProvider)this.root));
        list.Add(new ChildNode("setNamesObject", (IBlockProvider)this.settings));
        foreach (okf child in this.children)
        {
            list.Add(new ChildNode("setOCProperties", (IBlockProvider)child));
        }
        return list.ToArray();
    }

    private cxl root;

    private DocumentSettings2 settings;

    private List<IBlockProvider> children = new List<IBlockProvider>();
}
