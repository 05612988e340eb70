/*
 * Groups several independent internal types: a service module that registers a lazily cached
 * builder factory, syntax-tree nodes that copy or rebuild themselves, a fixed-layout binary
 * record, a named report element, a document rule that collects matching elements, a validated
 * offset/count range, and a two-way converter between stream objects and destination or action
 * values. String literals are obtained at run time through StringDecoder2.GetString with numeric
 * keys, so names, selectors and messages appear only as those calls. Apart from the nested
 * FactoryCache, no type here calls another type defined in this file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal partial struct ServiceRegistrar7 : IServiceModule
{
    /// <summary>
    /// Reuses the delegate held in FactoryCache.CachedFactory. On the first call it is null, so a
    /// delegate bound to the singleton Instance's CreateBuilderFactory is built and stored, and
    /// later calls register that same delegate instance.
    /// </summary>
    public void ConfigureServices(ServiceCollection services)
    {
        Func<IServiceProvider, IBuilderFactory> factory = FactoryCache.CachedFactory;

        if (factory == null)
        {
            factory = new Func<IServiceProvider, IBuilderFactory>(FactoryCache.Instance.CreateBuilderFactory);
            FactoryCache.CachedFactory = factory;
        }

        // Registered with transient lifetime, so the factory is invoked on every resolution of
        // IBuilderFactory rather than once.
        ServiceCollectionExtensions.AddTransient<IBuilderFactory>(services, factory);
    }

    /// <summary>
    /// Does nothing; this module's only effect is the registration in ConfigureServices.
    /// </summary>
    public void ApplyOptions(ServiceContainer3 container)
    {
    }

    [Serializable]
    private sealed partial class FactoryCache
    {
        /// <summary>
        /// Static, so it is shared by every ServiceRegistrar7 value; it stays null until
        /// ConfigureServices first runs.
        /// </summary>
        public static Func<IServiceProvider, IBuilderFactory> CachedFactory;
        /// <summary>
        /// Single instance whose CreateBuilderFactory method is the target of the cached delegate.
        /// </summary>
        public static readonly FactoryCache Instance = new FactoryCache();
    }
}

/// <summary>
/// Node holding two TypedRun parts and a version number; it can turn into a KeywordOperator or a
/// TagWriterElement that carry its children and source span.
/// </summary>
internal sealed class AnnotationBlock : BaseNode
{
    internal TypedRun Context;
    internal TypedRun Resources;
    internal int Version;

    /// <summary>
    /// Context must be non-null here because Context.Kind is read without a check, unlike
    /// WriteDebugInfo, which tolerates a null Context.
    /// </summary>
    internal KeywordOperator CreateDescriptor()
    {
        var descriptor = new KeywordOperator();
        descriptor.SetChildren(GetChildren());
        descriptor.Source = Source;
        descriptor.Start = Start;
        descriptor.Length = Length;
        descriptor.Border = Context.Kind;
        return descriptor;
    }

    /// <summary>
    /// Sets the same fields as CreateDescriptor but yields a TagWriterElement; a field added to one
    /// should be added to the other.
    /// </summary>
    internal TagWriterElement CreateCopy()
    {
        var copy = new TagWriterElement();
        copy.SetChildren(GetChildren());
        copy.Source = Source;
        copy.Start = Start;
        copy.Length = Length;
        copy.Border = Context.Kind;
        return copy;
    }

    /// <summary>
    /// Writes the title, then the base node's output, then optional parts. Version appears only
    /// when nonzero, Context and Resources only when non-null and non-empty; for example Version 0
    /// with empty Resources prints title, base info and the context only.
    /// </summary>
    internal override void WriteDebugInfo(OutputWriter writer)
    {
        writer.AppendTitle(StringDecoder2.GetString(1580457641));
        base.WriteDebugInfo(writer);

        if (Version != 0)
        {
            // The version number is wrapped between two decoded literals.
            writer.Append(StringDecoder2.GetString(1580210666)).AppendNumber(Version).Append(StringDecoder2.GetString(1579581602));
        }

        if (Context != null && Context.Length != 0)
        {
            writer.Append(StringDecoder2.GetString(1579581618));
            Context.WriteTo(writer, null);
        }

        if (Resources != null && Resources.Length != 0)
        {
            writer.Append(StringDecoder2.GetString(1579582301));
            Resources.WriteTo(writer, null);
        }
    }
}

/// <summary>
/// Node made of a start element, a list of child processors and an end element; the fields are set
/// only in the constructor, so a changed node is a new instance.
/// </summary>
internal sealed class ElementNode3 : ProcessorBase
{
    private readonly ReadOnlyArray<ProcessorBase> children;
    private ElementBase start;
    private ElementBase end;

    /// <summary>
    /// The kind is fixed to JsxNodeKind.Element through the base constructor.
    /// </summary>
    public ElementNode3(ElementBase start, ReadOnlyArray<ProcessorBase> children, ElementBase end) : base(JsxNodeKind.Element)
    {
        SetStart(start);
        SetEnd(end);
        this.children = children;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal ElementBase GetStart()
    {
        return start;
    }

    private void SetStart(ElementBase value)
    {
        start = value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal ElementBase GetEnd()
    {
        return end;
    }

    private void SetEnd(ElementBase value)
    {
        end = value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal ReadOnlyArray<ProcessorBase> GetChildren()
    {
        return children;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private static ElementNode3 Create(ElementBase start, ReadOnlyArray<ProcessorBase> children, ElementBase end)
    {
        return new ElementNode3(start, children, end);
    }

    /// <summary>
    /// Hands start, children and end to the enumerator in that order; which element comes back is
    /// decided by NextOptionalListLast.
    /// </summary>
    internal override ElementBase Resolve(ref ExpressionContext.NodeEnumerator enumerator)
    {
        return enumerator.NextOptionalListLast<ProcessorBase>(GetStart(), GetChildren(), GetEnd());
    }

    protected internal override object Accept(IVisitor visitor)
    {
        return visitor.Visit(this);
    }

    /// <summary>
    /// Returns this when start and end are the same references and the children pass SameItems;
    /// otherwise builds a new node. An unchanged call therefore yields the identical instance, so
    /// callers can test for change by reference.
    /// </summary>
    public ElementNode3 WithChildren(ElementBase start, ReadOnlyArray<ProcessorBase> children, ElementBase end)
    {
        if (ReferenceEquals(start, GetStart()) && children.SameItems(GetChildren()) && ReferenceEquals(end, GetEnd()))
        {
            return this;
        }

        return Create(start, children, end);
    }
}

/// <summary>
/// Record whose body is, in order: int32 id, int16 flags, the header, 14 reserved bytes, the footer
/// and a trailing int16, i.e. 22 bytes plus the header and footer sizes.
/// </summary>
internal sealed class FileHeader2 : BinaryRecord10
{
    private int id;
    private short flags;
    /// <summary>
    /// Header and footer start as fresh instances so ReadContent and WriteContent can call into
    /// them without a prior Set.
    /// </summary>
    private ReservedHeader header = new ReservedHeader();
    private BinaryRecord6 footer = new BinaryRecord6();

    public FileHeader2()
    {
    }

    internal int GetId()
    {
        return id;
    }

    internal void SetId(int value)
    {
        id = value;
    }

    internal short GetFlags()
    {
        return flags;
    }

    internal void SetFlags(short value)
    {
        flags = value;
    }

    internal ReservedHeader GetHeader()
    {
        return header;
    }

    internal void SetHeader(ReservedHeader value)
    {
        header = value;
    }

    internal BinaryRecord6 GetFooter()
    {
        return footer;
    }

    internal void SetFooter(BinaryRecord6 value)
    {
        footer = value;
    }

    /// <summary>
    /// Field order must match WriteContent exactly; the 14 reserved bytes and the final int16 are
    /// read and discarded, so their contents are not kept.
    /// </summary>
    protected override void ReadContent(BinaryReader reader)
    {
        SetId(reader.ReadInt32());
        SetFlags(reader.ReadInt16());
        GetHeader().ReadFrom(reader);
        reader.ReadBytes(14);
        GetFooter().ReadFrom(reader);
        reader.ReadInt16();
    }

    /// <summary>
    /// Reserved bytes and the trailing int16 are always written as zeros, so a read-then-write
    /// round trip does not preserve what they held.
    /// </summary>
    protected override void WriteContent(BinaryWriter writer)
    {
        writer.Write(GetId());
        writer.Write(GetFlags());
        GetHeader().WriteTo(writer);
        writer.Write(new byte[14]);
        GetFooter().WriteTo(writer);
        writer.Write((short)0);
    }
}

internal abstract class NamedObject : ReportElement
{
    private LayoutElement parent;
    private string name;

    public abstract string GetKind();

    public abstract string GetDescription();

    public abstract Bounds CreateShape(int p0, int p1, int p2, int p3);

    /// <summary>
    /// The name comes from the decoded property: when it is missing or equal to the empty string,
    /// GetKind() is used; otherwise the value is taken with "as string", so a non-string value
    /// gives a null name. GetKind is abstract and called from this base constructor, so a derived
    /// override runs before the derived constructor body.
    /// </summary>
    public NamedObject(ReportElement parent, StringTable10 strings, string text) : base(parent, strings, text)
    {
        if (Properties.Lookup(StringDecoder2.GetString(1580716244)) == null)
        {
            SetName(GetKind());
        }
        else if (object.Equals(Properties[(object)StringDecoder2.GetString(1580716244)], (object)string.Empty))
        {
            SetName(GetKind());
        }
        else
        {
            SetName(Properties[(object)StringDecoder2.GetString(1580716244)] as string);

            if (IsSpecialName(GetName()))
            {
                _ = string.Equals(GetName(), GetKind());
            }
        }

        _ = string.Equals(parent.ElementName(), StringDecoder2.GetString(1580716155));
        // The parent is cast to LayoutElement, so a ReportElement of another type throws
        // InvalidCastException; parent.ElementName() above already requires a non-null parent.
        this.parent = (LayoutElement)(object)parent;
    }

    public override bool SupportsNaming()
    {
        return true;
    }

    public virtual LayoutElement GetParent()
    {
        return parent;
    }

    public virtual string GetName()
    {
        return name;
    }

    /// <summary>
    /// Case-sensitive ordinal comparison against six decoded names; anything else, including a
    /// differently cased name, is not special.
    /// </summary>
    public virtual bool IsSpecialName(string value)
    {
        return string.Equals(value, StringDecoder2.GetString(1580655987))
            || string.Equals(value, StringDecoder2.GetString(1580694841))
            || string.Equals(value, StringDecoder2.GetString(1580694982))
            || string.Equals(value, StringDecoder2.GetString(1580655899))
            || string.Equals(value, StringDecoder2.GetString(1580609027))
            || string.Equals(value, StringDecoder2.GetString(1580719442));
    }

    private void SetName(string value)
    {
        name = value;
    }
}

internal sealed class LinkItemProvider : ProviderBase3, IRule
{
    /// <summary>
    /// Five decoded tag names; IsNestedInline matches them exactly, while IsNotInlineTag lowercases
    /// the element name first.
    /// </summary>
    private readonly string[] inlineTags = new string[] { StringDecoder2.GetString(1580441851), StringDecoder2.GetString(1580441815), StringDecoder2.GetString(1580441842), StringDecoder2.GetString(1580441732), StringDecoder2.GetString(1580441755) };

    public LinkItemProvider() : base(StringDecoder2.GetString(1580441768), StringDecoder2.GetString(1580718622))
    {
        SetTitle(StringDecoder2.GetString(1580441762));
        SetTags(new string[] { StringDecoder2.GetString(1580631168), StringDecoder2.GetString(1580493828), StringDecoder2.GetString(1580493855), StringDecoder2.GetString(1580441663), StringDecoder2.GetString(1580441636), StringDecoder2.GetString(1580441645) });
    }

    /// <summary>
    /// Makes three passes over the document, each adding EncodingSource entries with its own
    /// decoded code: selected elements not nested inline, lists whose children include a
    /// non-matching name, and containers with any non-inline child. A node matched by two passes is
    /// reported twice.
    /// </summary>
    internal override IList<EncodingSource> GetChildren(Document8 document)
    {
        List<EncodingSource> result = new List<EncodingSource>();
        // Uses a direct cast, so a selected node that is not an Element6 throws here; the later
        // passes use "as" instead.
        var elements = document.QuerySelectorAll(StringDecoder2.GetString(1580442475)).Select(node => (Element6)node);

        foreach (Element6 element in elements)
        {
            if (IsNestedInline(element))
            {
                continue;
            }

            result.Add(new EncodingSource(this, StringDecoder2.GetString(1580718622), new ContentWrapper2((DomElement)element)));
        }

        var lists = document.QuerySelectorAll(StringDecoder2.GetString(1580442490)).Select(node => node as DomElement);

        foreach (DomElement list in lists)
        {
            // The child name is lowercased and compared ordinally; a list qualifies if at least
            // one child differs, e.g. one item plus one other element.
            if (list.Children.Any(child => !child.NodeName.ToLower().Equals(StringDecoder2.GetString(1580631168))))
            {
                result.Add(new EncodingSource(this, StringDecoder2.GetString(1580442377), new ContentWrapper2(list)));
            }
        }

        var containers = document.QuerySelectorAll(StringDecoder2.GetString(1580441645)).Select(node => node as DomElement);

        foreach (DomElement container in containers)
        {
            if (container.Children.Any(IsNotInlineTag))
            {
                result.Add(new EncodingSource(this, StringDecoder2.GetString(1580442399), new ContentWrapper2(container)));
            }
        }

        return result;
    }

    /// <summary>
    /// Inline tags count as nested when their parent has one decoded name, or when a chain of
    /// inline-tag ancestors reaches it, checked by recursing upward. A separate tag name counts as
    /// nested only directly under either of two parents. Names are compared as stored, without
    /// lowercasing.
    /// </summary>
    public bool IsNestedInline(Node4 node)
    {
        if (node.ParentNode == null)
        {
            return false;
        }

        string parentName = node.ParentNode.NodeName;
        string nodeName = node.NodeName;

        if (inlineTags.Contains(nodeName))
        {
            if (parentName == StringDecoder2.GetString(1580442405))
            {
                return true;
            }

            if (inlineTags.Contains(parentName))
            {
                // Recursion stops at the root because a node with no ParentNode returns false.
                return IsNestedInline(node.ParentElement);
            }
        }
        else if (nodeName == StringDecoder2.GetString(1580442428))
        {
            return parentName == StringDecoder2.GetString(1580442423) || parentName == StringDecoder2.GetString(1580442574);
        }

        return false;
    }

    private bool IsNotInlineTag(Element6 element)
    {
        return !inlineTags.Contains(element.NodeName.ToLower());
    }
}

/// <summary>
/// Pair of non-negative offset and count with value equality.
/// </summary>
internal sealed class TextRange
{
    private int offset;
    private int count;

    /// <summary>
    /// Offset is validated before count, so when both are negative the exception reports the
    /// offset; both messages use the same format string.
    /// </summary>
    public TextRange(int offset, int count)
    {
        if (offset >= 0)
        {
            SetOffset(offset);
        }
        else
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579430379), string.Format(StringDecoder2.GetString(1579430396), offset));
        }

        if (count >= 0)
        {
            SetCount(count);
            return;
        }

        throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579430279), string.Format(StringDecoder2.GetString(1579430396), count));
    }

    internal int GetOffset()
    {
        return offset;
    }

    private void SetOffset(int value)
    {
        offset = value;
    }

    internal int GetCount()
    {
        return count;
    }

    private void SetCount(int value)
    {
        count = value;
    }

    /// <summary>
    /// Equal only to another TextRange with the same offset and count; null or another type gives
    /// false.
    /// </summary>
    public override bool Equals(object obj)
    {
        TextRange other = obj as TextRange;

        if (other != null && GetOffset() == other.GetOffset())
        {
            return GetCount() == other.GetCount();
        }

        return false;
    }

    public override int GetHashCode()
    {
        // Hashes the same two fields Equals compares, so equal ranges hash alike.
        return HashCombiner.CombineHash(GetOffset().GetHashCode(), GetCount().GetHashCode());
    }
}

internal sealed class DestinationConverter
{
    /// <summary>
    /// Checks in fixed priority and the first match wins: null or an external target gives null,
    /// then Sdl, Epg, Yuv, then the Osu flag. A source with both Epg and Yuv yields a
    /// NamedDestination from Epg; one with none throws ArgumentException.
    /// </summary>
    public static DraneZo.Annotations.IAppointment ToAppointment(IStreamObject source)
    {
        if (source == null || source.GetExternalTarget() != null)
        {
            return null;
        }

        if (source.GetSdl() != null)
        {
            return DraneZo.Annotations.ExplicitDestination.FromNodeList(source.GetSdl());
        }

        if (source.GetEpg() != null)
        {
            return new DraneZo.Annotations.NamedDestination(source.GetEpg());
        }

        if (source.GetYuv() != null)
        {
            return new DraneZo.Annotations.NamedDestination(source.GetYuv());
        }

        if (source.HasOsu())
        {
            return DraneZo.Annotations.PdfAction.FromData(source.GetActionData());
        }

        throw new ArgumentException(StringDecoder2.GetString(1581218363));
    }

    /// <summary>
    /// Chooses the conversion by the appointment's runtime type; a null or unrecognised appointment
    /// fails every "is" test and throws ArgumentException.
    /// </summary>
    public static IStreamObject ToDestination(DocumentContext context, DraneZo.Annotations.IAppointment appointment)
    {
        if (appointment is DraneZo.Annotations.ExplicitDestination)
        {
            return (appointment as DraneZo.Annotations.ExplicitDestination).ToNodeList();
        }

        if (appointment is DraneZo.Annotations.PdfAction)
        {
            return (appointment as DraneZo.Annotations.PdfAction).ToStreamObject();
        }

        if (appointment is DraneZo.Annotations.NamedDestination)
        {
            return (appointment as DraneZo.Annotations.NamedDestination).ToStreamObject();
        }

        throw new ArgumentException(StringDecoder2.GetString(1581218552));
    }
}
