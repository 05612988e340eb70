/*
 * Exposes the metadata and glyph outlines of a Type1 font element, backed by a RenderState10
 * context. The descriptive getters and setters read and write the context's title and the values
 * on its transform. Handler, Renderer, FontSet and Encoding are each built on first use under
 * their own lock object. Outlines come from a KeyData entry in the stroke's czrs array, found by
 * index or by name through czrt. The entry's data is pushed on the shared bufferChain and parsed
 * by a MessageRouter, whose pending task fills a new ShapeContainer.
 */
using System;
using System.Collections.Generic;

internal class MetadataProvider3 : PdfElement
{
    private RenderState10 renderState;

    private CharacterMap characterMap;

    private TextRun6 fontSet;

    private FontFile2 fontFile;

    /// <summary>
    /// Shared by all outline calls; each call pushes one entry's data and pops it in a finally
    /// block, so the chain is back to its prior depth even when parsing throws.
    /// </summary>
    private BufferChain bufferChain;

    /// <summary>
    /// Nothing in this class adds to it; GetSamples hands out the same list object.
    /// </summary>
    private List<double> samples;

    private LocaleTable2 handler;

    private LocaleTable2 renderer;

    private object handlerLock = new object();

    private object rendererLock = new object();

    private object encodingLock = new object();

    private object fontSetLock = new object();

    /// <summary>
    /// Starts with a fresh render state, an empty buffer chain and an empty sample list; the given
    /// font file is what Context returns.
    /// </summary>
    internal MetadataProvider3(FontFile2 fontFile)
    {
        renderState = new RenderState10();
        bufferChain = new BufferChain();
        this.fontFile = fontFile;
        samples = new List<double>();
    }

    internal virtual RenderState10 GetContext()
    {
        return renderState;
    }

    internal virtual void SetContext(RenderState10 value)
    {
        renderState = value;
    }

    internal List<double> GetSamples()
    {
        return samples;
    }

    /// <summary>
    /// Returns Type1 no matter which font file was passed in.
    /// </summary>
    public override FontFormat Id()
    {
        return FontFormat.Type1;
    }

    /// <summary>
    /// Reads the transform's producer value, the same value that SetTitle3 writes.
    /// </summary>
    public override string Subject()
    {
        return GetContext().GetTransform().GetProducer();
    }

    internal void SetTitle3(string value)
    {
        GetContext().GetTransform().SetProducer(value);
    }

    /// <summary>
    /// Reads the context title, which SetNamespace writes; Handler and Renderer are built from this
    /// value.
    /// </summary>
    public override string Author()
    {
        return GetContext().GetTitle();
    }

    internal void SetNamespace(string value)
    {
        GetContext().SetTitle(value);
    }

    /// <summary>
    /// The table is built from Author() on the first call only, so a later change to the title does
    /// not rebuild it unless SetHandler replaces it.
    /// </summary>
    public override LocaleTable2 Handler()
    {
        if (handler == (string)null)
        {
            lock (handlerLock)
            {
                if (handler == (string)null)
                {
                    handler = new LocaleTable2(Author());
                }
            }
        }
        return handler;
    }

    internal override void SetHandler(LocaleTable2 value)
    {
        handler = value;
    }

    /// <summary>
    /// Built the same way as Handler and from the same Author() value, but cached in its own field
    /// under its own lock, so the two are separate instances.
    /// </summary>
    public override LocaleTable2 Renderer()
    {
        if (renderer == (string)null)
        {
            lock (rendererLock)
            {
                if (renderer == (string)null)
                {
                    renderer = new LocaleTable2(Author());
                }
            }
        }
        return renderer;
    }

    internal override void SetRenderer(LocaleTable2 value)
    {
        renderer = value;
    }

    /// <summary>
    /// Reads the transform's keywords, which SetCulture writes and ComputeKind parses.
    /// </summary>
    public override string Title()
    {
        return GetContext().GetTransform().GetKeywords();
    }

    internal void SetCulture(string value)
    {
        GetContext().GetTransform().SetKeywords(value);
    }

    public override ElementKind6 Kind()
    {
        return ComputeKind();
    }

    /// <summary>
    /// Number of entries in the stroke's czrs array; unlike GetItems, it throws when the stroke or
    /// the array is null.
    /// </summary>
    public override int Depth()
    {
        return GetContext().GetStroke().czrs.Length;
    }

    public override IShapeStyle FontSet()
    {
        if (fontSet == null)
        {
            lock (fontSetLock)
            {
                if (fontSet == null)
                {
                    fontSet = new TextRun6(this);
                }
            }
        }
        return fontSet;
    }

    public override IObjectTable Encoding()
    {
        if (characterMap == null)
        {
            lock (encodingLock)
            {
                if (characterMap == null)
                {
                    characterMap = new CharacterMap(this);
                }
            }
        }
        return characterMap;
    }

    /// <summary>
    /// Returns null when czrt has no index for the name; otherwise it casts the stored index to
    /// uint and parses that entry.
    /// </summary>
    public virtual ShapeContainer GetOutline(string glyphName)
    {
        ShapeContainer result = null;
        if (GetContext().GetStroke().czrt.ContainsKey(glyphName))
        {
            result = GetOutline((uint)GetContext().GetStroke().czrt[glyphName]);
        }
        return result;
    }

    /// <summary>
    /// An index past the end of czrs throws before any parsing starts. The command handler must be
    /// set as the router's pending task before ProcessPath, because it is the object that writes
    /// shapes into the container.
    /// </summary>
    public ShapeContainer GetOutline(uint index)
    {
        KeyData entry = GetContext().GetStroke().czrs[index];
        ShapeContainer shapes = new ShapeContainer();
        MessageRouter router = new MessageRouter();
        EditCommandHandler commandHandler = new EditCommandHandler(router, this, shapes);
        router.SetPendingTask(commandHandler);
        try
        {
            bufferChain.Push(entry.GetData());
            router.ProcessPath(bufferChain);
        }
        finally
        {
            bufferChain.Pop();
        }
        Diagnostics2.ezsr(1);
        return shapes;
    }

    /// <summary>
    /// A LabelValue2 is looked up by its text and a SymbolKey by its raw value, and any exception
    /// raised during either lookup becomes a null result. A null glyph or any other glyph type
    /// reaches the throw below, which sits outside the try block and so is not caught.
    /// </summary>
    public override ShapeContainer GetOutline(GlyphInfo glyph)
    {
        ShapeContainer result;
        LabelValue2 label = glyph as LabelValue2;
        try
        {
            if (label != null)
            {
                result = GetOutline(label.GetText());
                return result;
            }
            SymbolKey key = glyph as SymbolKey;
            if (key != null)
            {
                result = GetOutline(key.GetRawValue());
                return result;
            }
        }
        catch (Exception)
        {
            result = null;
            return result;
        }
        throw new InvalidSeriesException(StringDecoder2.GetString(1580473470));
    }

    /// <summary>
    /// Returns null when the stroke or czrs is missing. Otherwise it returns one LabelValue2 per
    /// entry, keyed by the entry's key and in czrs order, so an item's position equals the index
    /// that GetOutline(uint) accepts.
    /// </summary>
    public override GlyphInfo[] GetItems()
    {
        GlyphInfo[] array = null;
        if (GetContext().GetStroke() != null && GetContext().GetStroke().czrs != null)
        {
            array = new GlyphInfo[GetContext().GetStroke().czrs.Length];
            int index = 0;
            foreach (KeyData entry in GetContext().GetStroke().czrs)
            {
                array[index] = new LabelValue2(entry.GetKey());
                index++;
            }
        }
        return array;
    }

    public override FontFileKind Level()
    {
        return default(FontFileKind);
    }

    public override FontFile2 Context()
    {
        return fontFile;
    }

    /// <summary>
    /// Throws when the runtime type is ValueNode2 or derives from it; otherwise it wraps this
    /// element in a new SubscriptionHub.
    /// </summary>
    public override Binder2 BuildMetrics()
    {
        if (this is ValueNode2)
        {
            throw new ElementNotFoundException(StringDecoder2.GetString(1580473378));
        }
        return new SubscriptionHub(this);
    }

    /// <summary>
    /// Only the default FontFormat is accepted; any other value throws. The result comes from the
    /// platform's path provider, called with default options.
    /// </summary>
    public override PdfElement Attach(FontFormat format)
    {
        if (format != default(FontFormat))
        {
            throw new ElementNotFoundException();
        }
        IPathProvider provider = Platform2.fkkd().fkki();
        OpenTypeFont result = provider.CreatePath(this, default(Options2)).__n943e6645fc2105317a632c45();
        return result;
    }

    /// <summary>
    /// Serif is set when the lowercased keywords contain the first decoded string. Script is set
    /// when the width is nonzero or either of the other two strings occurs. The width is only
    /// checked when keywords exist, so null keywords with width 2.0 still give Regular. Regular is
    /// used whenever no flag was set. ToLower uses the current culture.
    /// </summary>
    private ElementKind6 ComputeKind()
    {
        var kind = default(ElementKind6);
        var text = GetContext().GetTransform().GetKeywords();
        var width = GetContext().GetTransform().GetWidth();
        if (text != null)
        {
            var lowered = text.ToLower();
            if (lowered.IndexOf(StringDecoder2.GetString(1580697670)) != -1)
            {
                kind |= ElementKind6.Serif;
            }
            if (width != 0.0 || lowered.IndexOf(StringDecoder2.GetString(1580697696)) != -1 || lowered.IndexOf(StringDecoder2.GetString(1580669411)) != -1)
            {
                kind |= ElementKind6.Script;
            }
        }
        if (kind == default(ElementKind6))
        {
            kind = ElementKind6.Regular;
        }
        return kind;
    }
}
