/*
 * Wraps a metadata provider, forwarding its descriptive members to the wrapped instance, and keeps
 * a list of observers for which it registers itself as add, remove and clear handler. Two event
 * sinks keep a locked string dictionary in step by adding or removing a key derived from each
 * event's glyph payload. The dictionary is unlocked only for the duration of each change. Shape
 * lookup is refused for glyphs not in the observer list.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading;

#nullable enable
internal sealed partial class SubscriptionHub : MetadataProvider3, Binder2, IDocumentNode3, IEventSink, IValueSink, IEventSink4
{
    private MetadataProvider3 wrapped;
    private ObservableItemList observers;
    private FlaggedStringDictionary pendingChanges;
    private string label;
    private bool isInitialized;
    private object syncRoot = new object();
    internal SubscriptionHub(MetadataProvider3 inner) : base(inner.Context())
    {
        this.SetWrapped(inner);
        this.observers = new ObservableItemList();
        this.observers.AddHandlers.Add(this);
        this.observers.RemoveHandlers.Add(this);
        this.observers.ClearHandlers.Add(this);
        this.pendingChanges = new FlaggedStringDictionary();
        this.pendingChanges.Lock();
    }
    public override string Subject()
    {
        return this.wrapped.Subject();
    }
    public override string Title()
    {
        return this.wrapped.Title();
    }
    public override ElementKind6 Kind()
    {
        return this.wrapped.Kind();
    }
    public override string Author()
    {
        return this.wrapped.Author();
    }
    public override LocaleTable2 Handler()
    {
        return this.wrapped.Handler();
    }
    public override IObjectTable Encoding()
    {
        return this.wrapped.Encoding();
    }
    public ObservableItemList GetObservers()
    {
        return this.observers;
    }
    public string Label()
    {
        return this.Author();
    }
    internal FlaggedStringDictionary GetPendingChanges()
    {
        return this.pendingChanges;
    }
    public PdfElement GetLazyInner()
    {
        return this.GetWrappedElement();
    }
    public override ShapeContainer __nd04cf4932fefe935aafe3d7d(GlyphInfo glyph)
    {
        ObservableItemList items = this.GetObservers();
        if (!items.ContainsItem(glyph))
        {
            // Returns null unless the glyph is already in the observer list, so only tracked
            // glyphs reach the base lookup.
            return null;
        }
        return base.__nd04cf4932fefe935aafe3d7d(glyph);
    }
    internal void SetWrapped(MetadataProvider3 inner)
    {
        // Replacing the wrapped provider redirects every forwarded member, though the base was
        // built from the first provider's context.
        this.wrapped = inner;
        this.isInitialized = true;
    }
    void IEventSink4.__nbe4291f2a956589fc8036d32(object sender, DataEventArgs args)
    {
        try
        {
            this.pendingChanges.Unlock();
            this.pendingChanges.Remove(this.GetKeyFor(args.Payload));
        }
        finally
        {
            // The finally block relocks the dictionary even when key lookup or removal throws.
            this.pendingChanges.Lock();
        }
    }
    void IEventSink.__n93b95e96597d644cb29d1342(object sender, DataEventArgs args)
    {
        try
        {
            this.pendingChanges.Unlock();
            this.pendingChanges.AddKey(this.GetKeyFor(args.Payload));
        }
        finally
        {
            this.pendingChanges.Lock();
        }
    }
    internal string GetKeyFor(GlyphInfo glyph)
    {
        SymbolKey symbol = glyph as SymbolKey;
        if (!(symbol is null))
        {
            // The raw value is truncated to 16 bits, so 65537 looks up entry 1; an entry that is
            // not a LabelValue2 yields null.
            LabelValue2 value = this.Encoding().Lookup((ushort)symbol.GetRawValue()) as LabelValue2;
            if (value is null)
            {
                return null;
            }
            return value.GetText();
        }
        LabelValue2 labelValue = glyph as LabelValue2;
        if (!(labelValue is null))
        {
            return labelValue.GetText();
        }
        // Glyphs of neither type map to the text of the shared empty label.
        return LabelValue2.GetEmptyInstance().GetText();
    }
}
