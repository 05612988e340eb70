/*
 * Holds several small internal helpers for a document library. PageTableRegions puts a page's
 * detected table rectangles ahead of caller-supplied regions. CachedFontLoader resolves a font by
 * name and succeeds only when that font can encode the requested text. SeparationColorSpace,
 * PatternFunction and EncodingSource wrap a single value, a radial shading and a provider/options
 * pair. StreamMerger appends buffered streams and a trailing formatted line to an output.
 * RegistryComponent builds a component table whenever its resolver changes and hands out instances
 * through that table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo;
using DraneZo.Text;

internal sealed class PageTableRegions
{
    /// <summary>
    /// Returns the table rectangles first, then the given regions. With no tables the input array
    /// is returned as is, even when it is null. Example: 2 tables and 3 regions give 5 entries,
    /// with tables at 0–1 and regions at 2–4.
    /// </summary>
    internal static Rectangle[] CollectTableRectangles(Rectangle[] regions, Page page)
    {
        TableAbsorber absorber = new TableAbsorber();
        absorber.Visit(page);
        if (absorber.TableList.Count == 0) return regions;

        // A null regions array counts as zero extra slots, so the result then holds only table
        // rectangles.
        Rectangle[] result = new Rectangle[absorber.TableList.Count + (regions == null ? 0 : regions.Length)];
        int index = 0;
        foreach (AbsorbedTable table in absorber.TableList)
        {
            result[index] = table.Rectangle;
            index++;
        }

        if (regions != null) Array.Copy(regions, 0, result, index, regions.Length);

        return result;
    }
}

internal sealed class DefaultFontSource : NamedValueParser
{
    public override string GetKeyName() => StringDecoder2.GetString(1580692378);
    public override ValueKind2 GetValueType() => ValueKind2.FontSource;
    public override bool IsInherited() => false;
    public override CssValue3 GetInitialValue() => ValueCatalog.Palette.DefaultValue;
    public override Registry2<CssValue3> GetAllowedValues() => ValueCatalog.Lookups.ValueSets.FontSources;

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary,
        CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        // The initial keyword maps straight to the default value instead of going through base
        // resolution.
        if (value == (CssValue3)ValueCatalog.Palette.Initial) return ValueCatalog.Palette.DefaultValue;
        return base.ResolveValue(element, engine, boundary, declaration, value, index);
    }
}

internal sealed class CachedFontLoader : LookupBase
{
    /// <summary>
    /// Set once by a constructor and looked up in the default font catalog on every call.
    /// </summary>
    private string fontName;

    public CachedFontLoader(IFontHost font)
    {
        fontName = font.GetPostScriptName().ToString();
    }

    public CachedFontLoader(string name)
    {
        fontName = name;
    }

    /// <summary>
    /// Returns true only when the named font can encode the text, possibly after one reload. On
    /// false, all out values stay null.
    /// </summary>
    public override bool TryFindFont(string text, IDocumentNodeMap document, FontFlags3 flags,
        bool embed, bool subset, out ITextCursor cursor, out IFontHost font, out string message)
    {
        ResourceCache5 cache = ResourceCache5.GetInstance(document);
        font = null;
        message = null;
        cursor = null;
        FontFile2 fontFile = FontCatalog.GetDefault().FindFont(fontName);
        if (fontFile != null)
        {
            IDocumentNode3 node = PdfObjectFactory.LoadFontFromCache(document.GetCatalog(), fontFile);
            bool canEncode = FontResolver8.CanEncodeText(node, text);
            bool reloaded = false;
            if (!canEncode)
            {
                fontFile = FontCatalog.GetDefault().LoadFont(fontName, false);
                if (fontFile != null)
                {
                    node = PdfObjectFactory.LoadFontFromCache(document.GetCatalog(), fontFile);
                    reloaded = true;
                }
            }

            if (canEncode || (reloaded && FontResolver8.CanEncodeText(node, text)))
            {
                // A Type1 font whose Author is a keyword is loaded from a descriptor parsed from
                // that Author. Any other font is resolved from the node, using the embed and
                // subset flags.
                if (KeywordTable2.IsKeyword(node.Author) && node.Id == FontFormat.Type1)
                {
                    FontDescriptor4 descriptor;
                    KeywordTable2.TryParseUnit(node.Author, out descriptor);
                    font = cache.LoadFont(document, descriptor, out message);
                }
                else
                {
                    font = cache.Resolve(document, node, embed, subset, out message);
                }

                font.TryGetSpan(text, out cursor, null);
                // The embedding flag is set only when embedding is requested and the font is not a
                // subset.
                if (embed)
                    if (!font.IsSubset)
                        FontResolver8.FlagFontEmbedding(font);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Works like TryFindFont without the reload retry, and passes the fallback on to TryGetSpan.
    /// </summary>
    public override bool TryFindFontWithFallback(string text, IDocumentNodeMap document, FontFlags3 flags,
        bool embed, bool subset, IReadable fallback, out ITextCursor cursor, out IFontHost font,
        out string message)
    {
        ResourceCache5 cache = ResourceCache5.GetInstance(document);
        font = null;
        message = null;
        cursor = null;
        FontFile2 fontFile = FontCatalog.GetDefault().FindFont(fontName);
        if (fontFile != null)
        {
            IDocumentNode3 node = PdfObjectFactory.LoadFontFromCache(document.GetCatalog(), fontFile);
            if (FontResolver8.CanEncodeText(node, text))
            {
                if (KeywordTable2.IsKeyword(node.Author) && node.Id == FontFormat.Type1)
                {
                    FontDescriptor4 descriptor;
                    KeywordTable2.TryParseUnit(node.Author, out descriptor);
                    font = cache.LoadFont(document, descriptor, out message);
                }
                else
                {
                    font = cache.Resolve(document, node, embed, subset, out message);
                }

                font.TryGetSpan(text, out cursor, fallback);
                if (embed)
                    if (!font.IsSubset)
                        FontResolver8.FlagFontEmbedding(font);
                return true;
            }
        }

        return false;
    }
}

internal sealed class SeparationColorSpace : ValueMapBase
{
    private string tag;

    public SeparationColorSpace()
    {
        // Allocates storage for exactly one component, which GetValue and SetValue read and write
        // at index 0.
        SetValues(new double[1]);
    }

    public SeparationColorSpace(double value) : this()
    {
        SetValue(value);
    }

    /// <summary>
    /// The single component is limited to the range 0 to 1 through GetLimits.
    /// </summary>
    private static readonly double[] Limits = { 0, 1 };

    public double GetValue()
    {
        return GetValues()[0];
    }

    public void SetValue(double value)
    {
        SetValueAt(value, 0);
    }

    public string GetTag() => this.tag;

    public void SetTag(string value)
    {
        this.tag = value;
    }

    protected override double[] GetLimits() => Limits;

    public override ColorSpaceKind GetRoot() => ColorSpaceKind.Separation;
}

internal sealed class PatternFunction : BoundObjectBase
{
    public PatternFunction(IPageContext context, IImageProcessor processor, IDataSource2 source,
        IDoubleSeries series, double[] domain)
    {
        // Builds a radial shading in the document reached through the page context's resources.
        // The factory writes the raw shading object into the inherited field through the out
        // parameter.
        SetWrapper(PdfObjectFactory.CreateRadialShading(context.GetResources().GetDocument(), processor,
            source, series, domain, out shadingObject));
    }

    public PatternFunction(IDocumentNodeMap document, IImageProcessor processor, IDataSource2 source,
        IDoubleSeries series, double[] domain)
    {
        // Same as the first constructor, but takes the document directly.
        SetWrapper(PdfObjectFactory.CreateRadialShading(document, processor, source, series, domain,
            out shadingObject));
    }

    internal override ShadingType2 GetContainerKind() => ShadingType2.Radial;
}

internal sealed class EncodingSource : IHandler
{
    private readonly ProviderBase3 source;
    private readonly IFormatOptions options;

    internal EncodingSource(ProviderBase3 source)
    {
        this.source = source;
    }

    internal EncodingSource(ProviderBase3 source, IFormatOptions options)
    {
        this.source = source;
        this.options = options;
    }

    internal EncodingSource(ProviderBase3 source, string name, ContentWrapper2 content)
    {
        this.source = source;
        // Options are derived from the source's enabled flag, the content and the name.
        this.options = DescriptorBase2.CreateOptions(source.IsEnabled(), content, name);
    }

    public bool CanRead()
    {
        // With no options, the handler reports that it can read.
        if (this.options == null) return true;
        return this.options.CanRead();
    }

    public IIdentityProvider GetBody() => this.source;

    public IFormatOptions GetHead() => this.options;
}

internal sealed class StreamMerger : NotifierBase
{
    private readonly List<Stream> streams;

    public StreamMerger(List<Stream> streams)
    {
        this.streams = streams;
    }

    /// <summary>
    /// Handles only contexts whose inner context is a VectorHolder.
    /// </summary>
    public override bool Accept(StreamContext context) => context.GetContext() is VectorHolder;

    public override void Process(StreamContext context)
    {
        // Starts at the second list entry. Each stream is rewound so its whole content is copied,
        // and it is disposed right after copying.
        for (int index = 1; index < streams.Count; index++)
        {
            streams[index].Seek(0, SeekOrigin.Begin);
            DataHelpers.CopyStream(streams[index], context.GetOutput());
            streams[index].Dispose();
        }

        // Writes one formatted string containing the scope owner's display name. Flush pushes it
        // into the output before the context is dispatched.
        StreamWriter writer = new StreamWriter(context.GetOutput());

        writer.Write(StringDecoder2.GetString(1580262951), context.GetScope().GetOwner().GetDisplayName());
        writer.Flush();

        // The list is emptied, so a later call copies nothing unless new streams are added.
        streams.Clear();
        Dispatch(context);
    }
}

internal abstract class RegistryComponent : ResolverBase2
{
    private ComponentTable registry;

    public abstract Type ComponentType { get; }

    /// <summary>
    /// Rebuilds the registry on every resolver change. Create and CreateDefault are passed in as
    /// callbacks, the owner and optional prototype are set, and then the subclass Initialize runs.
    /// The order matters because Initialize can call Add, Set and Remove on the new table.
    /// </summary>
    internal override void OnResolverChanged()
    {
        registry = new ComponentTable(GetResolver(), GetTag(), new TokenCallback(Create),
            new ArrayTransform(CreateDefault));

        registry.SetOwner(GetResolver());
        // A prototype is set only when a subclass overrides ParentType.
        if (ParentType != null)
        {
            registry.SetPrototype((ScriptValue)GetConverter(ParentType).GetInstance());
        }

        Initialize();
        // Only global components publish their table in the resolver under their tag.
        if (IsGlobal())
        {
            GetResolver()[GetTag()] = registry;
        }
    }

    public virtual bool IsGlobal()
    {
        return false;
    }

    protected virtual Type ParentType => null;

    protected void Remove(string name)
    {
        this.registry.Remove(name);
    }

    protected void Set(string name, AccessFlags flags)
    {
        this.registry.Set(name, flags);
    }

    protected void Add(string name, Operand value)
    {
        this.registry.Add(name, value);
    }

    /// <summary>
    /// The owner must be a ScriptValue, otherwise the cast throws InvalidCastException.
    /// </summary>
    protected void Bind(Operand owner, string name, Operand value)
    {
        ((ScriptValue)owner).AddEntry(new ValueBinding3((ScriptValue)owner, name, value));
    }

    /// <summary>
    /// By default, named creation returns the resolver's empty value.
    /// </summary>
    protected virtual Operand Create(string name, Operand target, Operand[] arguments)
    {
        return GetEmptyValue();
    }

    protected virtual Operand CreateDefault(Operand[] arguments)
    {
        return GetInstance();
    }

    /// <summary>
    /// Needs OnResolverChanged to have run first, since registry is null until then. Both overloads
    /// create an instance through the table and run OnCreated before returning it.
    /// </summary>
    public Operand GetInstance(object state)
    {
        Operand instance = registry.CreateInstance(state);
        OnCreated(instance);
        return instance;
    }

    public Operand GetInstance()
    {
        Operand instance = registry.CreateInstance();
        OnCreated(instance);
        return instance;
    }

    /// <summary>
    /// Subclass hook for newly created instances; it does nothing by default.
    /// </summary>
    protected virtual void OnCreated(Operand instance)
    {
    }
}
