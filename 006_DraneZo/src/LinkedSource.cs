/*
 * Wraps another ScriptSession, forwarding Subject, Title, Kind, Author, Handler and Encoding to
 * the session stored by SetTarget. An observer list registers this object as its add, remove and
 * clear handler. Each add or remove event resolves the payload glyph to a string key and records
 * or deletes that key in a change log, which stays locked except during these updates.
 */
using System.Collections.Generic;

internal sealed partial class LinkedSource : ScriptSession, Binder2, IDocumentNode3, IEventSink, IValueSink, IEventSink4
{
    public override string Subject()
    {
        return this.inner.Subject();
    }

    public override string Title()
    {
        return this.inner.Title();
    }

    public override ElementKind6 Kind()
    {
        return this.inner.Kind();
    }

    public override string Author()
    {
        return this.inner.Author();
    }

    public override LocaleTable2 Handler()
    {
        return this.inner.Handler();
    }

    public override IObjectTable Encoding()
    {
        return this.inner.Encoding();
    }

    public ObservableItemList GetObservers()
    {
        return this.observers;
    }

    /// <summary>
    /// Falls back to Author(), which is the wrapped session's author, until a label is set; setting
    /// null brings the fallback back.
    /// </summary>
    public string Label()
    {
        if (this.label == null)
        {
            return this.Author();
        }
        return this.label;
    }

    public void SetLabel(string value)
    {
        this.label = value;
    }

    internal FlaggedStringDictionary ChangeLogAccessor()
    {
        return this.changeLog;
    }

    public PdfElement GetLazyInner()
    {
        return this.EnsureInner();
    }

    /// <summary>
    /// Only glyphs already in the observer list get a shape from the base class, and any other
    /// glyph yields null.
    /// </summary>
    public override ShapeContainer GetShape(GlyphInfo glyph)
    {
        ObservableItemList list = this.GetObservers();
        if (list.ContainsItem(glyph))
        {
            return base.GetShape(glyph);
        }
        return null;
    }

    internal void SetTarget(ScriptSession target)
    {
        this.inner = target;
        this.isInnerSet = true;
    }

    void IEventSink4.OnItemRemoved(object sender, DataEventArgs args)
    {
        try
        {
            // The log is unlocked just for this change and relocked in finally, even when the
            // removal throws.
            this.changeLog.Unlock();
            this.changeLog.Remove(this.ResolveKey(args.Payload));
        }
        finally
        {
            this.changeLog.Lock();
        }
    }

    void IEventSink.OnItemAdded(object sender, DataEventArgs args)
    {
        try
        {
            this.changeLog.Unlock();
            this.changeLog.AddKey(this.ResolveKey(args.Payload));
        }
        finally
        {
            this.changeLog.Lock();
        }
    }

    /// <summary>
    /// SymbolKey glyphs are looked up in the encoding by their raw value cast to ushort, giving
    /// null when no LabelValue2 is found. A LabelValue2 uses its own text, and any other glyph maps
    /// to the empty instance's text.
    /// </summary>
    internal string ResolveKey(GlyphInfo glyph)
    {
        SymbolKey symbolKey = glyph as SymbolKey;
        if (symbolKey != null)
        {
            LabelValue2 labelValue = this.Encoding().Lookup((ushort)symbolKey.GetRawValue()) as LabelValue2;
            if (labelValue is null)
            {
                return null;
            }
            return labelValue.GetText();
        }
        LabelValue2 directValue = glyph as LabelValue2;
        if (directValue is null)
        {
            return LabelValue2.GetEmptyInstance().GetText();
        }
        return directValue.GetText();
    }

    private ScriptSession inner;

    private ObservableItemList observers;

    private FlaggedStringDictionary changeLog;

    private string label;

    private bool isInnerSet;

    private object innerLock = new object();
    /// <summary>
    /// The base is built from the target's context before the target is stored, and the change log
    /// starts locked.
    /// </summary>
    internal LinkedSource(ScriptSession target) : base(target.Context())
    {
        this.SetTarget(target);
        this.observers = new ObservableItemList();
        this.observers.AddHandlers.Add(this);
        this.observers.RemoveHandlers.Add(this);
        this.observers.ClearHandlers.Add(this);
        this.changeLog = new FlaggedStringDictionary();
        this.changeLog.Lock();
    }
}
