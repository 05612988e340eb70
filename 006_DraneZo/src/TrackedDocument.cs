internal sealed partial class TrackedDocument : OpenTypeFont, Binder2, IDocumentNode3, IEventSink, IValueSink, IEventSink4
{
    /// <summary>
    /// Most of the metadata overrides below pass through to this source font. It is set in the
    /// constructor through SetInner.
    /// </summary>
    private OpenTypeFont inner;
    private ObservableItemList observers;
    private FrozenIntMap cache;
    private string label;
    private bool innerReady;
    private object innerLock = new object();

    /// <summary>
    /// The base class gets a clone of the source's tables. The object then registers itself as add,
    /// remove and clear handler on its own observer list, so changes to that list reach the
    /// handlers below.
    /// </summary>
    internal TrackedDocument(OpenTypeFont source)
        : base(source.Context(), ComponentRegistry3.Clone(source.GetTables()))
    {
        SetInner(source);
        observers = new ObservableItemList();
        observers.AddHandlers.Add(this);
        observers.RemoveHandlers.Add(this);
        observers.ClearHandlers.Add(this);
        cache = new FrozenIntMap();
        // The cache stays frozen between events and is only unfrozen for the duration of a single
        // update.
        cache.Freeze();
        ((FontSubsetter5)(object)GetTables().GetNavigatorCopy()).SetGlyphSet(this);
        ((LazyOffsets)(object)GetTables().GetNavigator()).Attach(this);
    }

    public override string Subject()
    {
        return inner.Subject();
    }

    public override string Title()
    {
        return inner.Title();
    }

    public override ElementKind6 Kind()
    {
        return inner.Kind();
    }

    public override string Author()
    {
        return inner.Author();
    }

    public override LocaleTable2 Handler()
    {
        return inner.Handler();
    }

    public override IObjectTable Encoding()
    {
        return inner.Encoding();
    }

    public ObservableItemList GetObservers()
    {
        return observers;
    }

    public string Label()
    {
        return Author();
    }

    internal FrozenIntMap GetCache()
    {
        return cache;
    }

    public PdfElement GetLazyInner()
    {
        return LoadInner();
    }

    public override ShapeContainer GetGlyphShape(GlyphInfo glyph)
    {
        // Only glyphs present in the observer list get a shape; any other glyph gives null.
        if (!GetObservers().ContainsItem(glyph))
        {
            return null;
        }
        return base.GetGlyphShape(glyph);
    }

    internal void SetInner(OpenTypeFont source)
    {
        inner = source;
        // innerReady records that inner has been set.
        innerReady = true;
    }

    void IEventSink4.OnItemRemoved(object sender, DataEventArgs e)
    {
        try
        {
            // The finally block refreezes the cache even if GetGlyphIndex or Remove throws, so it
            // never stays unfrozen.
            cache.Unfreeze();
            cache.Remove((int)GetGlyphIndex(e.Payload));
        }
        finally
        {
            cache.Freeze();
        }
    }

    void IEventSink.OnItemAdded(object sender, DataEventArgs e)
    {
        try
        {
            cache.Unfreeze();
            // Mirrors OnItemRemoved: the key is the glyph index of the event payload, cast to int,
            // and the cache is refrozen in finally.
            cache.AddKey((int)GetGlyphIndex(e.Payload));
        }
        finally
        {
            cache.Freeze();
        }
    }
}
