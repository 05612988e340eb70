/*
 * Keeps a CSS declaration block as a dictionary from numeric property id to ElementRecord, plus a
 * list that holds the ids in first-insertion order. It exposes the block through a DOM-style
 * surface: whole text, indexed names, get/set/remove by name, and one string property per CSS
 * property. Text writes (CSSText, SetProperty) have the ParseContext parse the text into a
 * temporary declaration, merge its records in through AddEntry, and then notify subscribers. Typed
 * writes (SetEntry, SetValueWithPriority, SetValueInternal) change records created on demand and
 * send no notification. The ReadOnly flag blocks only the text-based writes and removals, and
 * Dispose drops the observers and empties both collections.
 */
#nullable enable
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Enumerating with foreach yields the serialized value text of each record, while the explicit
/// IEnumerable&lt;ElementRecord&gt; implementation yields the record objects themselves.
/// </summary>
internal class CssStyleDeclaration : BrushBase4, ICssStyleDeclaration, IEnumerable<string>, IEnumerable, ICssDeclaration, IEnumerable<ElementRecord>, IDisposable, IStyleOwner<CssStyleDeclaration>
{
    /// <summary>
    /// The context is the single source for name-to-id mapping, shorthand lookup and parsing; every
    /// name-based member goes through it.
    /// </summary>
    internal readonly ParseContext context;
    /// <summary>
    /// Set only by SetValueInternal, and only while it is still null, so the first captured value
    /// is the one kept.
    /// </summary>
    private CssValue displayValue;
    /// <summary>
    /// Mirrors the keys of entries in the order they were first added; the indexer and
    /// IndexOfProperty read positions from it. Every path that adds or removes a key must update
    /// both collections together.
    /// </summary>
    private readonly List<int> propertyOrder = new List<int>();
    /// <summary>
    /// One record per property id, so setting a property a second time replaces its record and
    /// never adds a second one.
    /// </summary>
    private Dictionary<int, ElementRecord> entries = new Dictionary<int, ElementRecord>();
    /// <summary>
    /// Set to null by Dispose4, which is how a second dispose call knows the observers are already
    /// released.
    /// </summary>
    private ObserverSubject<CssStyleDeclaration> observers = new ObserverSubject<CssStyleDeclaration>();
    /// <summary>
    /// Created once per declaration; the StyleFlags constructor already sets Initialized.
    /// </summary>
    public readonly StyleFlags Flags = new StyleFlags();

    internal CssStyleDeclaration(ParseContext parseContext)
    {
        // Forces the settings reached through the context's owner and root to load before the
        // context is stored, so later parsing and name lookups find them ready.
        parseContext.GetOwner().GetRoot().GetSettings().EnsureLoaded();
        this.context = parseContext;
    }

    internal CssValue GetDisplayValue() { return this.displayValue; }

    private void SetDisplayValue(CssValue value) { this.displayValue = value; }

    public string CSSText
    {
        // Reading the text serializes the whole declaration through its public interface rather
        // than returning any stored string.
        get => CssSerializer.Serialize((ICssStyleDeclaration)this);

        set
        {
            // A read-only declaration is rejected before anything is cleared, so a refused
            // assignment leaves the existing properties as they were.
            if (this.Flags.HasFlag(CssStyleDeclaration.StyleFlags.ReadOnly))
                ErrorHelper.ThrowErrorCode7();

            // Both collections are cleared first, so assignment replaces rather than merges; a
            // null or empty string leaves the declaration empty and still notifies observers.
            this.entries.Clear();
            this.propertyOrder.Clear();

            if (!string.IsNullOrEmpty(value))
            {
                // The parsed declaration's record objects are added as they are, not cloned, so
                // after this loop they are owned by this declaration.
                foreach (var pair in ((CssStyleDeclaration)this.context.ParseDeclaration(value, null)).entries)
                    this.AddEntry(pair.Value);
            }

            this.observers.OnNext(this);
        }
    }

    /// <summary>
    /// Counts records, which matches propertyOrder's count because both collections change
    /// together.
    /// </summary>
    public virtual int Length => this.entries.Count;

    public string this[int index]
    {
        get
        {
            // An index outside the range returns an empty string instead of throwing; with three
            // properties, index 3 or -1 both give an empty string.
            if ((index < 0) || ((this.propertyOrder.Count - 1) < index))
                return string.Empty;

            var propertyId = this.propertyOrder[index];
            var entry = this.GetEntry(propertyId);
            // The name comes from the record's own id through the context, so it is the context's
            // canonical spelling and not necessarily the text that was set.
            return entry == null ? string.Empty : this.context.GetPropertyName(entry.GetPropertyId());
        }
    }

    /// <summary>
    /// An empty name yields -1 without a lookup; otherwise the result is the id's position in
    /// insertion order, or -1 when the id is not present.
    /// </summary>
    internal int IndexOfProperty(string propertyName) => !(propertyName.Length == 0) ? this.propertyOrder.IndexOf(this.context.GetPropertyId(propertyName)) : -1;

    /// <summary>
    /// Virtual so that a declaration bound to a rule can report its owner; a free-standing
    /// declaration has none.
    /// </summary>
    public virtual ICssRule ParentRule => null;

    /// <summary>
    /// Succeeds when a record exists and is marked specified, handing back its stored value; a
    /// missing or unspecified record gives false and a null value.
    /// </summary>
    public bool TryGetImportantValue(int propertyId, out CssValue value)
    {
        var entry = this.GetEntry(propertyId);
        if (entry != null && entry.IsSpecified())
        {
            value = entry.GetValue();
            return true;
        }

        value = null;
        return false;
    }

    /// <summary>
    /// True only for an existing record marked important.
    /// </summary>
    public bool IsImportant(int propertyId)
    {
        var entry = this.GetEntry(propertyId);
        return entry != null && entry.IsImportant();
    }

    /// <summary>
    /// Shorthands are assembled from this declaration's longhand records by the context's shorthand
    /// object, and longhands read their own record; either way the value is serialized at the end,
    /// with an empty string for anything absent.
    /// </summary>
    public string GetPropertyValue(string propertyName)
    {
        var propertyId = this.context.GetPropertyId(propertyName);
        CssValue value = null;
        var flag = false;
        if (this.context.IsShorthand(propertyId))
        {
            // On the shorthand path the visibility flag stays false, so the serializer is never
            // asked for the visible form here.
            value = ((ArgumentListBase)this.context.GetShorthand(propertyId)).GetPropertyValue(this);
        }
        else
        {
            value = this.GetValue(propertyId);
            // A longhand with no record returns empty before the record is read below, which keeps
            // the indexed dictionary access from failing on a missing key.
            if (!this.entries.ContainsKey(propertyId))
                return string.Empty;

            // The record's visibility setting is carried into serialization through the
            // WorkspaceContext built below.
            flag = this.entries[propertyId].IsVisible();
            // A record whose value the helper reports as empty reads as an empty string, the same
            // as a property that was never set.
            if (CssValueHelper.IsEmpty(value))
                return string.Empty;
        }

        if (value == null)
            return string.Empty;

        // A fresh configuration per call, so the visibility setting of one read cannot leak into
        // another.
        var configuration = new WorkspaceContext();
        configuration.SetVisible(flag);
        return CssSerializer.Serialize(value, (IConfigurationHolder)configuration);
    }

    /// <summary>
    /// Unlike GetPropertyValue there is no shorthand expansion here: a shorthand name returns only
    /// a record stored under the shorthand's own id, which is otherwise null.
    /// </summary>
    public CssValue GetPropertyCssValue(string propertyName)
    {
        var propertyId = this.context.GetPropertyId(propertyName);
        return this.GetValue(propertyId);
    }

    /// <summary>
    /// Resolves the kind to an id through the context and then shares the id-based lookup below.
    /// </summary>
    public CssValue GetValue(ValueKind3 kind)
    {
        var propertyId = this.context.GetPropertyId(kind);
        return this.GetValue(propertyId);
    }

    /// <summary>
    /// Returns null both for a missing record and for a record holding no value; derived types may
    /// override where values come from.
    /// </summary>
    public virtual CssValue GetValue(int propertyId)
    {
        var entry = this.GetEntry(propertyId);
        return entry == null ? null : entry.GetValue();
    }

    /// <summary>
    /// Returns the removed value's text, or an empty string, and notifies observers; read-only
    /// declarations are refused before anything changes.
    /// </summary>
    public string RemoveProperty(string propertyName)
    {
        if (this.Flags.HasFlag(CssStyleDeclaration.StyleFlags.ReadOnly))
            ErrorHelper.ThrowErrorCode7();

        var propertyId = this.context.GetPropertyId(propertyName);
        int i;
        // The old value is captured before removal so it can be returned; for a shorthand it is
        // whatever is stored under the shorthand's own id, usually nothing.
        var oldValue = this.GetValue(propertyId);
        if (this.context.IsShorthand(propertyId))
        {
            // The longhand names are copied to an array before the loop, and each one is removed
            // through a recursive call, which notifies once per longhand that is present.
            var names = ((ArgumentListBase)this.context.GetShorthand(propertyId)).GetLonghandNames().ToArray();
            for (i = 0; i < names.Length; ++i)
                this.RemoveProperty(names[i]);
        }
        else
        {
            // Looked up by name again so the id actually stored on the record is the one removed
            // from both collections.
            var entry = this.GetEntry(propertyName);
            // Removing a longhand that is not present changes nothing and sends no notification.
            if (entry == null)
                return string.Empty;

            this.entries.Remove(entry.GetPropertyId());
            // List.Remove drops only the first match, which is enough because an id appears in
            // propertyOrder at most once.
            this.propertyOrder.Remove(entry.GetPropertyId());
        }

        // For a shorthand this notification comes after all the per-longhand ones from the
        // recursion.
        this.observers.OnNext(this);
        return oldValue == null ? string.Empty : oldValue.CSSText;
    }

    /// <summary>
    /// Gives the table's priority text for an important record and an empty string for an unknown,
    /// missing or normal property.
    /// </summary>
    public string GetPropertyPriority(string propertyName)
    {
        var entry = this.GetEntry(propertyName);
        return entry != null && entry.IsImportant() ? StringTable5.Lookup(-844955821) : string.Empty;
    }

    public void SetProperty(string propertyName, string value)
    {
        // An empty priority means the property is stored without importance.
        this.SetProperty(propertyName, value, string.Empty);
    }

    /// <summary>
    /// Sets a property from name, value and priority text by building a one-property declaration
    /// string, parsing it and merging the result; many inputs end the call quietly, as the steps
    /// below show.
    /// </summary>
    public void SetProperty(string propertyName, string value, string priority)
    {
        if (this.Flags.HasFlag(CssStyleDeclaration.StyleFlags.ReadOnly))
            ErrorHelper.ThrowErrorCode7();

        // The lowercased name is used for the id check and for removal, but the string built for
        // parsing uses the name exactly as passed.
        var lowerName = propertyName.ToLower(CultureHolder2.Culture);
        // An id of -1 means the context does not know the name, and the call returns without error
        // or notification.
        if (this.context.GetPropertyId(lowerName) == -1)
            return;
        // A null or empty value is treated as removal, which checks read-only again and notifies
        // on its own.
        if (string.IsNullOrEmpty(value))
        {
            this.RemoveProperty(lowerName);
            return;
        }
        // Only two priorities are accepted: none, or the same text GetPropertyPriority returns for
        // important records, compared without regard to case. Any other priority discards the
        // whole call.
        if (string.IsNullOrEmpty(priority))
            priority = string.Empty;
        else if (string.Equals(priority, StringTable5.Lookup(-844955821), StringComparison.OrdinalIgnoreCase))
            priority = StringTable5.Lookup(-844955805) + priority;
        else
            return;
        // The template takes the name, the value and the prefixed priority; TrimEnd removes the
        // trailing whitespace left when the priority is empty.
        var str = string.Format(StringTable5.Lookup(-844955797), propertyName, value, priority);
        var parsedEntries = ((CssStyleDeclaration)this.context.ParseDeclaration(str.TrimEnd(), null)).entries;
        // Each parsed record is merged in: an id already present keeps its position and gets the
        // new record, and a new id is appended. If parsing yields no records nothing changes, but
        // observers are still notified.
        foreach (var pair in parsedEntries)
            this.AddEntry(pair.Value);
        this.observers.OnNext(this);
    }

    /// <summary>
    /// Every GetEntry overload funnels into the id-based lookup, which returns null instead of
    /// throwing for an absent id.
    /// </summary>
    internal ElementRecord GetEntry(ValueKind3 kind) => this.GetEntry(this.context.GetPropertyId(kind));

    internal ElementRecord GetEntry(string propertyName) => this.GetEntry(this.context.GetPropertyId(propertyName));

    internal virtual ElementRecord GetEntry(int propertyId) => !this.entries.ContainsKey(propertyId) ? null : this.entries[propertyId];

    /// <summary>
    /// Returns the existing record or appends a new one holding only the id, so callers can always
    /// set fields on the result; creating a record this way sends no notification.
    /// </summary>
    internal ElementRecord GetOrCreateEntry(int propertyId)
    {
        var entry = this.GetEntry(propertyId);
        if (entry == null)
        {
            var newItem = new ElementRecord(propertyId);
            entry = newItem;
            this.AddEntry(newItem);
        }

        return entry;
    }

    /// <summary>
    /// Shorthand for SetEntryWithFlags with the extra flag cleared.
    /// </summary>
    public void SetEntry(int propertyId, CssValue value, bool important) => this.SetEntryWithFlags(propertyId, value, important, false);

    /// <summary>
    /// Writes value, importance and flag directly, without a read-only check or notification; the
    /// record's specified state is left as it was.
    /// </summary>
    public void SetEntryWithFlags(int propertyId, CssValue value, bool important, bool flag)
    {
        var entry = this.GetOrCreateEntry(propertyId);
        entry.SetValue(value);
        entry.SetImportant(important);
        entry.SetFlag(flag);
    }

    public void SetValueWithPriority(string propertyName, CssValue value, bool? important)
    {
        this.SetValueWithPriority(this.context.GetPropertyId(propertyName), value, important);
    }

    /// <summary>
    /// Marks the whole declaration Changed and the record specified. A null importance keeps
    /// whatever the record already had, which for a newly created record is ElementRecord's
    /// default.
    /// </summary>
    public void SetValueWithPriority(int propertyId, CssValue value, bool? important)
    {
        this.Flags.SetFlag(CssStyleDeclaration.StyleFlags.Changed);
        var entry = this.GetOrCreateEntry(propertyId);
        entry.SetSpecified(true);
        entry.SetValue(value);
        if (!important.HasValue)
            return;
        entry.SetImportant(important.Value);
    }

    /// <summary>
    /// Stores a computed value for the property, creating its record if needed, without touching
    /// notifications or flags.
    /// </summary>
    public void SetValueInternal(int propertyId, CssValue value)
    {
        var entry = this.GetOrCreateEntry(propertyId);
        // For the property whose name matches the Display accessor's key, the first call on a
        // specified record stores that record's value. The capture runs before SetComputedValue so
        // it reads the record as it was before this call, and the null check means a stored value
        // is never replaced here.
        if (entry.GetPropertyId() == this.context.GetPropertyId(StringTable5.Lookup(-844736966)) && entry.IsSpecified() && this.GetDisplayValue() == null)
            this.SetDisplayValue(entry.GetValue());
        entry.SetComputedValue(value);
    }

    /// <summary>
    /// The only place that adds to entries. New ids go to the end of propertyOrder, existing ids
    /// keep their place, and the dictionary slot is overwritten either way. With order [a, b],
    /// adding a new record for a leaves the order [a, b] and swaps a's record.
    /// </summary>
    private void AddEntry(ElementRecord entry)
    {
        if (!this.entries.ContainsKey(entry.GetPropertyId()))
            this.propertyOrder.Add(entry.GetPropertyId());
        this.entries[entry.GetPropertyId()] = entry;
    }

    /// <summary>
    /// Empties both collections without a read-only check and without notifying, unlike the CSSText
    /// setter.
    /// </summary>
    protected void ClearEntries()
    {
        this.entries.Clear();
        this.propertyOrder.Clear();
    }

    /// <summary>
    /// Replaces this declaration's records with clones of the source's records, so later edits to
    /// either side do not reach the other. The source's flags are then passed to SetFlag; there is
    /// no read-only check and no notification.
    /// </summary>
    public void CopyFrom(CssStyleDeclaration source)
    {
        this.ClearEntries();
        // The copy follows the source dictionary's enumeration order, which becomes this
        // declaration's property order.
        foreach (var entry in source.entries.Values)
            this.AddEntry(entry.Clone());
        this.Flags.SetFlag(source.Flags);
    }

    /// <summary>
    /// Walks dictionary values rather than propertyOrder, and yields each record's value text, with
    /// an empty string for a record without a value.
    /// </summary>
    public IEnumerator<string> GetEnumerator() { return new CssTextEnumerator(this); }

    /// <summary>
    /// Yields the live record objects, so changes made through them alter this declaration
    /// directly.
    /// </summary>
    IEnumerator<ElementRecord> IEnumerable<ElementRecord>.GetEnumerator() { return new EntryEnumerator(this); }

    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

    /// <summary>
    /// Reports the interface through which CSSText serialization and callers see this object.
    /// </summary>
    public override Type GetInterfaceType() => typeof(ICssStyleDeclaration);

    /// <summary>
    /// Each named accessor from here on reads through GetPropertyValue and writes through
    /// SetProperty with a fixed lookup key. An empty assignment therefore removes the property, an
    /// unknown name is ignored, and a read-only declaration refuses the write.
    /// </summary>
    public string Azimuth
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844703407));
        set => this.SetProperty(StringTable5.Lookup(-844703407), value);
    }

    /// <summary>
    /// Where the context classifies a key as a shorthand, the getter is assembled from longhand
    /// records and the setter stores whatever records the parser produces.
    /// </summary>
    public string Background
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844675977));
        set => this.SetProperty(StringTable5.Lookup(-844675977), value);
    }

    public string BackgroundAttachment
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844703365));
        set => this.SetProperty(StringTable5.Lookup(-844703365), value);
    }

    public string BackgroundColor
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844737079));
        set => this.SetProperty(StringTable5.Lookup(-844737079), value);
    }

    public string BackgroundImage
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844737054));
        set => this.SetProperty(StringTable5.Lookup(-844737054), value);
    }

    public string BackgroundPosition
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844703457));
        set => this.SetProperty(StringTable5.Lookup(-844703457), value);
    }

    public string BackgroundRepeat
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844703389));
        set => this.SetProperty(StringTable5.Lookup(-844703389), value);
    }

    public string Border
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844704985));
        set => this.SetProperty(StringTable5.Lookup(-844704985), value);
    }

    public string BorderCollapse
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844737029));
        set => this.SetProperty(StringTable5.Lookup(-844737029), value);
    }

    public string BorderColor
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844737131));
        set => this.SetProperty(StringTable5.Lookup(-844737131), value);
    }

    public string BorderSpacing
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844700325));
        set => this.SetProperty(StringTable5.Lookup(-844700325), value);
    }

    public string BorderStyle
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844737118));
        set => this.SetProperty(StringTable5.Lookup(-844737118), value);
    }

    public string BorderTop
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736948));
        set => this.SetProperty(StringTable5.Lookup(-844736948), value);
    }

    public string BorderRight
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736933));
        set => this.SetProperty(StringTable5.Lookup(-844736933), value);
    }

    public string BorderBottom
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736920));
        set => this.SetProperty(StringTable5.Lookup(-844736920), value);
    }

    public string BorderLeft
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844737020));
        set => this.SetProperty(StringTable5.Lookup(-844737020), value);
    }

    public string BorderTopColor
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844704272));
        set => this.SetProperty(StringTable5.Lookup(-844704272), value);
    }

    public string BorderRightColor
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844704318));
        set => this.SetProperty(StringTable5.Lookup(-844704318), value);
    }

    public string BorderBottomColor
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844704389));
        set => this.SetProperty(StringTable5.Lookup(-844704389), value);
    }

    public string BorderLeftColor
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844704470));
        set => this.SetProperty(StringTable5.Lookup(-844704470), value);
    }

    public string BorderTopStyle
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844704197));
        set => this.SetProperty(StringTable5.Lookup(-844704197), value);
    }

    public string BorderRightStyle
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844704243));
        set => this.SetProperty(StringTable5.Lookup(-844704243), value);
    }

    public string BorderBottomStyle
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844704186));
        set => this.SetProperty(StringTable5.Lookup(-844704186), value);
    }

    public string BorderLeftStyle
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844704139));
        set => this.SetProperty(StringTable5.Lookup(-844704139), value);
    }

    public string BorderTopWidth
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844703994));
        set => this.SetProperty(StringTable5.Lookup(-844703994), value);
    }

    public string BorderRightWidth
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844703928));
        set => this.SetProperty(StringTable5.Lookup(-844703928), value);
    }

    public string BorderBottomWidth
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844704127));
        set => this.SetProperty(StringTable5.Lookup(-844704127), value);
    }

    public string BorderLeftWidth
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844704080));
        set => this.SetProperty(StringTable5.Lookup(-844704080), value);
    }

    public string BorderWidth
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844737089));
        set => this.SetProperty(StringTable5.Lookup(-844737089), value);
    }

    public string Bottom
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844726677));
        set => this.SetProperty(StringTable5.Lookup(-844726677), value);
    }

    public string CaptionSide
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844705142));
        set => this.SetProperty(StringTable5.Lookup(-844705142), value);
    }

    public string Clear
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844726938));
        set => this.SetProperty(StringTable5.Lookup(-844726938), value);
    }

    public string Clip
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844737006));
        set => this.SetProperty(StringTable5.Lookup(-844737006), value);
    }

    public string Color
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844749415));
        set => this.SetProperty(StringTable5.Lookup(-844749415), value);
    }

    public string Content
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844737519));
        set => this.SetProperty(StringTable5.Lookup(-844737519), value);
    }

    public string CounterIncrement
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844955784));
        set => this.SetProperty(StringTable5.Lookup(-844955784), value);
    }

    public string CounterReset
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-845016545));
        set => this.SetProperty(StringTable5.Lookup(-845016545), value);
    }

    public string Cue
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844675721));
        set => this.SetProperty(StringTable5.Lookup(-844675721), value);
    }

    public string CueAfter
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844675715));
        set => this.SetProperty(StringTable5.Lookup(-844675715), value);
    }

    public string CueBefore
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844675827));
        set => this.SetProperty(StringTable5.Lookup(-844675827), value);
    }

    public string Cursor
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736985));
        set => this.SetProperty(StringTable5.Lookup(-844736985), value);
    }

    public string Direction
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736982));
        set => this.SetProperty(StringTable5.Lookup(-844736982), value);
    }

    /// <summary>
    /// Its lookup key is the same one SetValueInternal compares against when it captures the stored
    /// display value.
    /// </summary>
    public string Display
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736966));
        set => this.SetProperty(StringTable5.Lookup(-844736966), value);
    }

    public string Elevation
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844685019));
        set => this.SetProperty(StringTable5.Lookup(-844685019), value);
    }

    public string EmptyCells
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844684849));
        set => this.SetProperty(StringTable5.Lookup(-844684849), value);
    }

    public string Float
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844705360));
        set => this.SetProperty(StringTable5.Lookup(-844705360), value);
    }

    /// <summary>
    /// Goes through the same shorthand-aware read path as the other accessors, depending only on
    /// how the context classifies the key.
    /// </summary>
    public string Font
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844748956));
        set => this.SetProperty(StringTable5.Lookup(-844748956), value);
    }

    public string FontFamily
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736801));
        set => this.SetProperty(StringTable5.Lookup(-844736801), value);
    }

    public string FontSize
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736787));
        set => this.SetProperty(StringTable5.Lookup(-844736787), value);
    }

    public string FontSizeAdjust
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844704587));
        set => this.SetProperty(StringTable5.Lookup(-844704587), value);
    }

    public string FontStretch
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844675621));
        set => this.SetProperty(StringTable5.Lookup(-844675621), value);
    }

    public string FontStyle
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736771));
        set => this.SetProperty(StringTable5.Lookup(-844736771), value);
    }

    public string FontVariant
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736884));
        set => this.SetProperty(StringTable5.Lookup(-844736884), value);
    }

    public string FontWeight
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736871));
        set => this.SetProperty(StringTable5.Lookup(-844736871), value);
    }

    public string Height
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736841));
        set => this.SetProperty(StringTable5.Lookup(-844736841), value);
    }

    public string Left
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736838));
        set => this.SetProperty(StringTable5.Lookup(-844736838), value);
    }

    public string LetterSpacing
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844738376));
        set => this.SetProperty(StringTable5.Lookup(-844738376), value);
    }

    public string LineHeight
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736689));
        set => this.SetProperty(StringTable5.Lookup(-844736689), value);
    }

    public string ListStyle
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844955888));
        set => this.SetProperty(StringTable5.Lookup(-844955888), value);
    }

    public string ListStyleImage
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736675));
        set => this.SetProperty(StringTable5.Lookup(-844736675), value);
    }

    public string ListStylePosition
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844955857));
        set => this.SetProperty(StringTable5.Lookup(-844955857), value);
    }

    public string ListStyleType
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736650));
        set => this.SetProperty(StringTable5.Lookup(-844736650), value);
    }

    public string Margin
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736768));
        set => this.SetProperty(StringTable5.Lookup(-844736768), value);
    }

    public string MarginTop
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736566));
        set => this.SetProperty(StringTable5.Lookup(-844736566), value);
    }

    public string MarginRight
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736707));
        set => this.SetProperty(StringTable5.Lookup(-844736707), value);
    }

    public string MarginBottom
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736749));
        set => this.SetProperty(StringTable5.Lookup(-844736749), value);
    }

    public string MarginLeft
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736721));
        set => this.SetProperty(StringTable5.Lookup(-844736721), value);
    }

    public string MarkerOffset
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844955707));
        set => this.SetProperty(StringTable5.Lookup(-844955707), value);
    }

    public string Marks
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-845008974));
        set => this.SetProperty(StringTable5.Lookup(-845008974), value);
    }

    public string MaxHeight
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844677083));
        set => this.SetProperty(StringTable5.Lookup(-844677083), value);
    }

    public string MaxWidth
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736551));
        set => this.SetProperty(StringTable5.Lookup(-844736551), value);
    }

    public string MinHeight
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844676799));
        set => this.SetProperty(StringTable5.Lookup(-844676799), value);
    }

    public string MinWidth
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844676784));
        set => this.SetProperty(StringTable5.Lookup(-844676784), value);
    }

    public string Orphans
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844724796));
        set => this.SetProperty(StringTable5.Lookup(-844724796), value);
    }

    public string Outline
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844723157));
        set => this.SetProperty(StringTable5.Lookup(-844723157), value);
    }

    public string OutlineColor
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844955695));
        set => this.SetProperty(StringTable5.Lookup(-844955695), value);
    }

    public string OutlineStyle
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844955667));
        set => this.SetProperty(StringTable5.Lookup(-844955667), value);
    }

    public string OutlineWidth
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844955655));
        set => this.SetProperty(StringTable5.Lookup(-844955655), value);
    }

    public string Overflow
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736617));
        set => this.SetProperty(StringTable5.Lookup(-844736617), value);
    }

    public string Padding
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736616));
        set => this.SetProperty(StringTable5.Lookup(-844736616), value);
    }

    public string PaddingTop
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844738450));
        set => this.SetProperty(StringTable5.Lookup(-844738450), value);
    }

    public string PaddingRight
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844738478));
        set => this.SetProperty(StringTable5.Lookup(-844738478), value);
    }

    public string PaddingBottom
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844736598));
        set => this.SetProperty(StringTable5.Lookup(-844736598), value);
    }

    public string PaddingLeft
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844738491));
        set => this.SetProperty(StringTable5.Lookup(-844738491), value);
    }

    public string Page
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844729412));
        set => this.SetProperty(StringTable5.Lookup(-844729412), value);
    }

    public string PageBreakAfter
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844676636));
        set => this.SetProperty(StringTable5.Lookup(-844676636), value);
    }

    public string PageBreakBefore
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844676611));
        set => this.SetProperty(StringTable5.Lookup(-844676611), value);
    }

    public string PageBreakInside
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844676715));
        set => this.SetProperty(StringTable5.Lookup(-844676715), value);
    }

    public string Pause
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844676508));
        set => this.SetProperty(StringTable5.Lookup(-844676508), value);
    }

    public string PauseAfter
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844676504));
        set => this.SetProperty(StringTable5.Lookup(-844676504), value);
    }

    public string PauseBefore
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844676602));
        set => this.SetProperty(StringTable5.Lookup(-844676602), value);
    }

    public string Pitch
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844726607));
        set => this.SetProperty(StringTable5.Lookup(-844726607), value);
    }

    public string PitchRange
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844676589));
        set => this.SetProperty(StringTable5.Lookup(-844676589), value);
    }

    public string PlayDuring
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844676575));
        set => this.SetProperty(StringTable5.Lookup(-844676575), value);
    }

    public string Position
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844738537));
        set => this.SetProperty(StringTable5.Lookup(-844738537), value);
    }

    public string Quotes
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-845010571));
        set => this.SetProperty(StringTable5.Lookup(-845010571), value);
    }

    public string Richness
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844676289));
        set => this.SetProperty(StringTable5.Lookup(-844676289), value);
    }

    public string Right
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844726658));
        set => this.SetProperty(StringTable5.Lookup(-844726658), value);
    }

    public string Size
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844729154));
        set => this.SetProperty(StringTable5.Lookup(-844729154), value);
    }

    public string Speak
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844676165));
        set => this.SetProperty(StringTable5.Lookup(-844676165), value);
    }

    public string SpeakHeader
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844673969));
        set => this.SetProperty(StringTable5.Lookup(-844673969), value);
    }

    public string SpeakNumeral
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844673956));
        set => this.SetProperty(StringTable5.Lookup(-844673956), value);
    }

    public string SpeakPunctuation
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844673944));
        set => this.SetProperty(StringTable5.Lookup(-844673944), value);
    }

    public string SpeechRate
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844674048));
        set => this.SetProperty(StringTable5.Lookup(-844674048), value);
    }

    public string Stress
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844674007));
        set => this.SetProperty(StringTable5.Lookup(-844674007), value);
    }

    public string TableLayout
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844673809));
        set => this.SetProperty(StringTable5.Lookup(-844673809), value);
    }

    public string TextAlign
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844738536));
        set => this.SetProperty(StringTable5.Lookup(-844738536), value);
    }

    public string TextDecoration
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844738505));
        set => this.SetProperty(StringTable5.Lookup(-844738505), value);
    }

    public string TextIndent
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844727958));
        set => this.SetProperty(StringTable5.Lookup(-844727958), value);
    }

    public string TextShadow
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844673733));
        set => this.SetProperty(StringTable5.Lookup(-844673733), value);
    }

    public string TextTransform
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844725540));
        set => this.SetProperty(StringTable5.Lookup(-844725540), value);
    }

    public string Top
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844748791));
        set => this.SetProperty(StringTable5.Lookup(-844748791), value);
    }

    public string UnicodeBidi
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844673553));
        set => this.SetProperty(StringTable5.Lookup(-844673553), value);
    }

    public string VerticalAlign
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844738339));
        set => this.SetProperty(StringTable5.Lookup(-844738339), value);
    }

    public string Visibility
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844738328));
        set => this.SetProperty(StringTable5.Lookup(-844738328), value);
    }

    public string VoiceFamily
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844673540));
        set => this.SetProperty(StringTable5.Lookup(-844673540), value);
    }

    public string Volume
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844673655));
        set => this.SetProperty(StringTable5.Lookup(-844673655), value);
    }

    public string WhiteSpace
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844738421));
        set => this.SetProperty(StringTable5.Lookup(-844738421), value);
    }

    public string Widows
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844724778));
        set => this.SetProperty(StringTable5.Lookup(-844724778), value);
    }

    public string Width
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844738425));
        set => this.SetProperty(StringTable5.Lookup(-844738425), value);
    }

    public string WordSpacing
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844738389));
        set => this.SetProperty(StringTable5.Lookup(-844738389), value);
    }

    public string ZIndex
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844738407));
        set => this.SetProperty(StringTable5.Lookup(-844738407), value);
    }

    /// <summary>
    /// The grid accessors follow the same pattern; whether their names are recognised depends on
    /// the context's property table, and an unknown name makes the setter do nothing.
    /// </summary>
    public string GridTemplateColumns
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844955755));
        set => this.SetProperty(StringTable5.Lookup(-844955755), value);
    }

    public string GridTemplateRows
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844955735));
        set => this.SetProperty(StringTable5.Lookup(-844955735), value);
    }

    public string GridTemplateAreas
    {
        get => this.GetPropertyValue(StringTable5.Lookup(-844957632));
        set => this.SetProperty(StringTable5.Lookup(-844957632), value);
    }

    /// <summary>
    /// The returned handle comes from the observer subject; only CSSText, RemoveProperty and
    /// SetProperty send notifications to the handler.
    /// </summary>
    public IDisposable Subscribe(EventHandlerRef<CssStyleDeclaration> handler) { return this.observers.Subscribe(handler); }

    /// <summary>
    /// Releases the observers once, then empties both collections; the records themselves are not
    /// disposed.
    /// </summary>
    protected virtual void Dispose4(bool disposing)
    {
        // Called with false, the method does nothing at all.
        if (!disposing)
            return;
        // The null check makes a second Dispose skip the observers, while clearing the collections
        // again does no harm.
        if (this.observers != null)
        {
            this.observers.Dispose();
            this.observers = null;
        }

        this.entries.Clear();
        this.propertyOrder.Clear();
    }

    /// <summary>
    /// Always disposes with disposing set to true.
    /// </summary>
    public void Dispose() { this.Dispose4(true); }

    /// <summary>
    /// Named flags for a declaration, each identified by the int returned when its name is
    /// registered in a shared name table.
    /// </summary>
    internal sealed class StyleFlags : FlagSetBase
    {
        public static readonly int Initialized;
        public static readonly int ReadOnly;
        public static readonly int Computed;
        public static readonly int Changed;
        protected static readonly FlagSetBase.FlagNameTable NameTable;

        /// <summary>
        /// Registers four names in one table and stores the returned values in the static fields,
        /// so every StyleFlags instance shares the same identifiers and name table.
        /// </summary>
        static StyleFlags()
        {
            var table = new FlagSetBase.FlagNameTable();
            // Registration runs in the order ReadOnly, Changed, Computed, Initialized; the local
            // variables carry the results until all four have been registered.
            var readOnlyFlag =
                table.Register(StringTable5.Lookup(-844956016));
            var changedFlag =
                table.Register(StringTable5.Lookup(-844956000));
            var computedFlag =
                table.Register(StringTable5.Lookup(-844955983));
            Initialized = table.Register(StringTable5.Lookup(-844955839));
            NameTable = table;
            ReadOnly = readOnlyFlag;
            Changed = changedFlag;
            Computed = computedFlag;
        }

        /// <summary>
        /// Every new flag set starts with Initialized set and no others set here.
        /// </summary>
        public StyleFlags() { this.SetFlag(CssStyleDeclaration.StyleFlags.Initialized); }

        /// <summary>
        /// Gives the base class the shared table so it can map flag values to their registered
        /// names.
        /// </summary>
        protected override FlagSetBase.FlagNameTable GetFlagNames() => NameTable;
    }

    /// <summary>
    /// Adapts the dictionary's value enumerator to produce text rather than records; because it
    /// enumerates the dictionary directly, changing the declaration while enumerating makes the
    /// dictionary enumerator throw.
    /// </summary>
    private sealed class CssTextEnumerator : IEnumerator<string>, IDisposable, IEnumerator
    {
        private readonly IEnumerator<ElementRecord> inner;

        public CssTextEnumerator(CssStyleDeclaration declaration) { this.inner = declaration.entries.Values.GetEnumerator(); }

        public void Dispose() { this.inner.Dispose(); }

        /// <summary>
        /// Advances in the dictionary's own order, not propertyOrder's, so it can differ from the
        /// order seen through the indexer.
        /// </summary>
        public bool MoveNext() { return this.inner.MoveNext(); }

        public void Reset() { this.inner.Reset(); }

        public string Current
        {
            get
            {
                // A record with no value gives an empty string, so Current is never null.
                var value = this.inner.Current.GetValue();
                return value == null ? string.Empty : value.CSSText;
            }
        }

        object IEnumerator.Current => Current;
    }

    /// <summary>
    /// Hands out the dictionary's records without copying; it is the backing for the explicit
    /// ElementRecord enumeration.
    /// </summary>
    private sealed class EntryEnumerator : IEnumerator<ElementRecord>, IDisposable, IEnumerator
    {
        private readonly IEnumerator<ElementRecord> inner;

        public EntryEnumerator(CssStyleDeclaration declaration) { this.inner = declaration.entries.Values.GetEnumerator(); }

        public void Dispose() { this.inner.Dispose(); }

        public bool MoveNext() { return this.inner.MoveNext(); }

        public void Reset() { this.inner.Reset(); }

        /// <summary>
        /// The returned record is the one stored in the declaration, so changing it changes the
        /// declaration.
        /// </summary>
        public ElementRecord Current => this.inner.Current;

        object IEnumerator.Current => Current;
    }
}
