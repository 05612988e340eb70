/*
 * Stores CSS property entries keyed by integer property id, plus a list that records the order in
 * which ids were first added, and exposes them as serialized strings or as value objects.
 * String-level edits (CSSText, SetProperty and the typed properties such as Azimuth) run text
 * through the engine's ParseDeclaration, merge the parsed entries with AddEntry, then notify
 * subscribers. Value-level edits (SetEntry, SetPriorityValue, SetValue) change entries directly
 * and send no notification. All name-to-id lookups go through the engine. Reads return an empty
 * string or null when an id has no entry, and the ReadOnly flag in Flags blocks the string-level
 * edits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Implements both IEnumerable&lt;PropertyEntry&gt; and IEnumerable&lt;string&gt;. Only the string
/// enumerator is public, so a plain foreach over an instance yields value text, and a cast to
/// IEnumerable&lt;PropertyEntry&gt; is needed to get the entries themselves.
/// </summary>
internal class StyleDeclaration : CssStyleBase, ICssStyleDeclaration, System.IDisposable, System.Collections.Generic.IEnumerable<PropertyEntry>, System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable, ICssObject, IObservableSource<StyleDeclaration>
{
    /// <summary>
    /// Resolves property names and keys to ids, supplies property names for the indexer, and parses
    /// declaration text for CSSText and SetProperty.
    /// </summary>
    internal readonly IStyleEngine engine;
    /// <summary>
    /// Written only by SetValue, and only once: after it holds a value, later SetValue calls leave
    /// it unchanged.
    /// </summary>
    private ICssValue originalDisplayValue;
    /// <summary>
    /// Holds each key of entries once, in first-insertion order, and backs the positional indexer.
    /// AddEntry, RemoveProperty, ClearEntries, the CSSText setter and DisposeResources each update
    /// it together with entries, so the two collections stay in step.
    /// </summary>
    private readonly List<int> propertyOrder = new List<int>();
    /// <summary>
    /// Maps a property id to its entry, so there is at most one entry per property. Length counts
    /// this dictionary, and both enumerators walk its Values.
    /// </summary>
    private Dictionary<int, PropertyEntry> entries = new Dictionary<int, PropertyEntry>();
    /// <summary>
    /// Receives OnNext(this) after the CSSText setter, SetProperty and a successful RemoveProperty.
    /// DisposeResources sets it to null.
    /// </summary>
    private Subscriptions<StyleDeclaration> subscriptions = new Subscriptions<StyleDeclaration>();

    /// <summary>
    /// Starts with the Default flag set, through the ModificationFlags constructor. The ReadOnly
    /// flag is tested before every string-level edit, and SetPriorityValue sets Overridden.
    /// </summary>
    public readonly StyleDeclaration.ModificationFlags Flags = new StyleDeclaration.ModificationFlags();

    /// <summary>
    /// Reaches through the engine to the metrics service before storing the engine, so a null
    /// engine fails on that first call and no instance is built.
    /// </summary>
    internal StyleDeclaration(IStyleEngine engine)
    {
        engine.GetContext().GetServices().Metrics.Track();
        this.engine = engine;
    }

    public ICssValue OriginalDisplayValue
    {
        get => this.originalDisplayValue;
        private set => this.originalDisplayValue = value;
    }

    /// <summary>
    /// Reading serializes the whole declaration with CssSerializer. Writing replaces all entries.
    /// </summary>
    public string CSSText
    {
        get => CssSerializer.Serialize(this);
        set
        {
            // Fails before anything is cleared, so a rejected write leaves the existing entries
            // intact.
            if (Flags.IsSet(StyleDeclaration.ModificationFlags.ReadOnly))
            {
                ReadOnlyGuard.ThrowReadOnly();
            }
            // Both collections are cleared before parsing. Assigning null or an empty string
            // therefore leaves an empty declaration, and still notifies subscribers.
            this.entries.Clear();
            this.propertyOrder.Clear();
            if (!string.IsNullOrEmpty(value))
            {
                // The engine parses the text into a separate declaration, and its entries are
                // copied in one by one through AddEntry. The parsed entry objects are shared, not
                // cloned.
                foreach (KeyValuePair<int, PropertyEntry> item in ((StyleDeclaration)(object)engine.ParseDeclaration(value, null)).entries)
                {
                    this.AddEntry(item.Value);
                }
            }

            // Runs on every successful write, including one that only emptied the declaration.
            this.subscriptions.OnNext(this);
        }
    }

    public virtual int Length
    {
        get
        {
            // Counts entries, not propertyOrder. The two have the same size because every change
            // updates both.
            return this.entries.Count;
        }
    }

    /// <summary>
    /// Maps a position in first-insertion order to a property name. For example, with three
    /// properties, index 3 fails the test Count - 1 = 2 &lt; 3 and returns an empty string rather
    /// than throwing.
    /// </summary>
    public string this[int index]
    {
        get
        {
            if (index < 0 || this.propertyOrder.Count - 1 < index)
            {
                return string.Empty;
            }
            int key = this.propertyOrder[index];
            // A null result is handled as well, so an id with no matching entry also yields an
            // empty string.
            PropertyEntry entry = this.FindEntry(key);
            if (entry == null)
            {
                return string.Empty;
            }
            return this.engine.GetPropertyName(entry.GetPropertyId());
        }
    }

    /// <summary>
    /// Always null here. The member is virtual so a subclass can supply a rule.
    /// </summary>
    public virtual ICssRule ParentRule
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Reports a value only for entries marked priority by SetPriorityValue. An entry that exists
    /// without that mark gives false and a null value, the same as a missing one.
    /// </summary>
    public bool TryGetPriorityValue(int propertyId, out ICssValue value)
    {
        PropertyEntry entry = this.FindEntry(propertyId);
        if (entry != null && entry.IsPriority())
        {
            value = entry.GetValue();
            return true;
        }
        value = null;
        return false;
    }

    public bool HasPriority(int propertyId)
    {
        PropertyEntry entry = this.FindEntry(propertyId);
        return entry != null && entry.IsPriority();
    }

    /// <summary>
    /// Returns the serialized value, or an empty string when the property has no entry or its value
    /// is null.
    /// </summary>
    public string GetPropertyValue(string propertyName)
    {
        int num = this.engine.GetPropertyId(propertyName);
        ICssValue value = this.GetValue(num);
        if (value == null)
        {
            return string.Empty;
        }
        ICssValue value2 = value;
        PropertyWriter writer = new PropertyWriter();
        // Indexing entries directly cannot miss here: value is non-null only when FindEntry found
        // an entry for num. The entry's visible flag is copied to the writer so serialization
        // matches it.
        writer.SetVisible(this.entries[num].IsVisible());
        return CssSerializer.Serialize(value2, writer);
    }

    /// <summary>
    /// Unlike GetPropertyValue, returns the value object itself, and null rather than an empty
    /// string when the property is absent.
    /// </summary>
    public ICssValue GetPropertyCSSValue(string propertyName)
    {
        return this.GetValue(this.engine.GetPropertyId(propertyName));
    }

    public ICssValue GetValue(IPropertyKey key)
    {
        return this.GetValue(this.engine.GetPropertyId(key));
    }

    /// <summary>
    /// Virtual, like FindEntry(int), so every name-based and key-based read funnels through these
    /// overridable lookups.
    /// </summary>
    public virtual ICssValue GetValue(int propertyId)
    {
        PropertyEntry entry = this.FindEntry(propertyId);
        if (entry == null)
        {
            return null;
        }
        return entry.GetValue();
    }

    /// <summary>
    /// Returns the removed value's CSSText, or an empty string if there was no entry or its value
    /// was null. The ReadOnly check runs first, even for names that are not present.
    /// </summary>
    public string RemoveProperty(string propertyName)
    {
        if (this.Flags.IsSet(StyleDeclaration.ModificationFlags.ReadOnly))
        {
            ReadOnlyGuard.ThrowReadOnly();
        }
        PropertyEntry entry = this.FindEntry(propertyName);
        if (entry == null)
        {
            return string.Empty;
        }
        // The value is read before the entry is dropped, because afterwards GetValue would return
        // null.
        ICssValue value = this.GetValue(entry.GetPropertyId());
        // The entry is removed from both collections so Length and the indexer stay consistent.
        this.entries.Remove(entry.GetPropertyId());
        this.propertyOrder.Remove(entry.GetPropertyId());
        // Subscribers are notified only when something was actually removed. The early return
        // above skips this.
        this.subscriptions.OnNext(this);
        return value == null ? string.Empty : value.CSSText;
    }

    /// <summary>
    /// Tests IsImportant, which is separate from the priority mark that HasPriority and
    /// TryGetPriorityValue check.
    /// </summary>
    public string GetPropertyPriority(string propertyName)
    {
        PropertyEntry entry = this.FindEntry(propertyName);
        if (entry != null && entry.IsImportant())
        {
            return StringTable.GetString(-259697894);
        }
        return string.Empty;
    }

    /// <summary>
    /// Sets the property with no priority. Passing null or an empty value removes the property
    /// instead.
    /// </summary>
    public void SetProperty(string propertyName, string value)
    {
        this.SetProperty(propertyName, value, string.Empty);
    }

    /// <summary>
    /// Builds declaration text from the name, value and priority, then parses and merges it like
    /// the CSSText setter, except that existing entries are kept. Unknown names and unrecognized
    /// priorities are ignored without notifying subscribers.
    /// </summary>
    public void SetProperty(string propertyName, string value, string priority)
    {
        if (Flags.IsSet(StyleDeclaration.ModificationFlags.ReadOnly))
        {
            ReadOnlyGuard.ThrowReadOnly();
        }
        // The name is lowercased with the invariant culture for the id lookup only. The formatted
        // text below still uses the caller's original spelling.
        string text = propertyName.ToLower(CultureSettings.InvariantCulture);
        int num = this.engine.GetPropertyId(text);
        // An id of -1 means the engine does not know the name, and the call returns without
        // changing anything.
        if (num == -1)
        {
            return;
        }
        if (string.IsNullOrEmpty(value))
        {
            // An empty value means removal. RemoveProperty repeats the ReadOnly check and sends
            // the notification itself.
            this.RemoveProperty(text);
            return;
        }
        if (string.IsNullOrEmpty(priority))
        {
            priority = string.Empty;
        }
        else
        {
            // Only one priority string is accepted, compared case-insensitively. Any other
            // non-empty priority makes the whole call a no-op.
            if (!string.Equals(priority, StringTable.GetString(-259697894), StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            // The accepted priority gets a prefix from the string table before it is inserted into
            // the declaration text.
            priority = StringTable.GetString(-259697910) + priority;
        }
        string str = string.Format(StringTable.GetString(-259697918), propertyName, value, priority);
        // Parsed entries go through AddEntry, which replaces an existing entry for the same id in
        // its current position and appends ids not seen before.
        foreach (KeyValuePair<int, PropertyEntry> item in ((StyleDeclaration)(object)this.engine.ParseDeclaration(str, null)).entries)
        {
            this.AddEntry(item.Value);
        }
        this.subscriptions.OnNext(this);
    }

    internal PropertyEntry FindEntry(IPropertyKey key)
    {
        return this.FindEntry(this.engine.GetPropertyId(key));
    }

    internal PropertyEntry FindEntry(string propertyName)
    {
        return this.FindEntry(this.engine.GetPropertyId(propertyName));
    }

    /// <summary>
    /// Checks the key first so that a missing id returns null instead of throwing
    /// KeyNotFoundException.
    /// </summary>
    internal virtual PropertyEntry FindEntry(int propertyId)
    {
        if (!this.entries.ContainsKey(propertyId))
        {
            return null;
        }
        return this.entries[propertyId];
    }

    /// <summary>
    /// Adds a new entry through AddEntry, so it joins the end of propertyOrder. Later lookups of
    /// the same id return that same object.
    /// </summary>
    internal PropertyEntry GetOrCreateEntry(int propertyId)
    {
        PropertyEntry entry = this.FindEntry(propertyId);
        if (entry == null)
        {
            PropertyEntry entry2 = new PropertyEntry(propertyId);
            entry = entry2;
            this.AddEntry(entry2);
        }
        return entry;
    }

    /// <summary>
    /// Passes visible as false, so this overload clears the visible flag on an entry that already
    /// had it set.
    /// </summary>
    public void SetEntry(int propertyId, ICssValue value, bool important)
    {
        this.SetEntry(propertyId, value, important, false);
    }

    /// <summary>
    /// Overwrites the value, important flag and visible flag unconditionally. Like the other
    /// value-level setters, it skips the ReadOnly check and sends no notification.
    /// </summary>
    public void SetEntry(int propertyId, ICssValue value, bool important, bool visible)
    {
        PropertyEntry entry = this.GetOrCreateEntry(propertyId);
        entry.SetValue(value);
        entry.SetImportant(important);
        entry.SetVisible(visible);
    }

    public void SetPriorityValue(string propertyName, ICssValue value, bool? important)
    {
        this.SetPriorityValue(this.engine.GetPropertyId(propertyName), value, important);
    }

    /// <summary>
    /// Marks the whole declaration Overridden and the entry as priority before storing the value.
    /// </summary>
    public void SetPriorityValue(int propertyId, ICssValue value, bool? important)
    {
        this.Flags.Set(StyleDeclaration.ModificationFlags.Overridden);
        PropertyEntry entry = this.GetOrCreateEntry(propertyId);
        entry.SetPriority(true);
        entry.SetValue(value);
        // A null important argument leaves the entry's existing important flag unchanged, instead
        // of clearing it.
        if (important.HasValue)
        {
            entry.SetImportant(important.Value);
        }
    }

    /// <summary>
    /// Stores the value as the entry's current value through SetCurrentValue, leaving the value set
    /// by SetValue on the entry untouched.
    /// </summary>
    public void SetValue(int propertyId, ICssValue value)
    {
        PropertyEntry entry = this.GetOrCreateEntry(propertyId);
        // Matches the id looked up from the same string-table name that the Display property uses.
        // The entry's value is saved into OriginalDisplayValue only if the entry is marked
        // priority and nothing has been saved yet, so the first saved value is kept.
        if (entry.GetPropertyId() == this.engine.GetPropertyId(StringTable.GetString(-259919481)) && entry.IsPriority() && this.OriginalDisplayValue == null)
        {
            this.OriginalDisplayValue = entry.GetValue();
        }
        entry.SetCurrentValue(value);
    }

    /// <summary>
    /// Appends the id to propertyOrder only the first time it is seen. Re-adding the same id
    /// replaces the stored entry but keeps its position. For example, adding ids 5, 9, then 5 again
    /// gives order [5, 9] with the newer entry under 5.
    /// </summary>
    private void AddEntry(PropertyEntry entry)
    {
        if (!this.entries.ContainsKey(entry.GetPropertyId()))
        {
            this.propertyOrder.Add(entry.GetPropertyId());
        }
        this.entries[entry.GetPropertyId()] = entry;
    }

    /// <summary>
    /// Clears both collections together to keep the order invariant. It does not touch Flags,
    /// OriginalDisplayValue or subscribers.
    /// </summary>
    protected void ClearEntries()
    {
        this.entries.Clear();
        this.propertyOrder.Clear();
    }

    /// <summary>
    /// Replaces this declaration's entries with clones of the source's entries, so later edits to
    /// either declaration do not affect the other's entries. There is no ReadOnly check and no
    /// notification, and OriginalDisplayValue is not copied.
    /// </summary>
    public void CopyFrom(StyleDeclaration source)
    {
        this.ClearEntries();
        // Iterates the source dictionary's Values, not its propertyOrder, so the new
        // first-insertion order follows the dictionary's enumeration order.
        foreach (PropertyEntry entry in source.entries.Values)
        {
            this.AddEntry(entry.Clone());
        }
        // The source's flags are passed to Flags.Set after the entries are copied.
        this.Flags.Set(source.Flags);
    }

    /// <summary>
    /// Yields each entry's value text. This is the enumerator that foreach picks by default.
    /// </summary>
    public IEnumerator<string> GetEnumerator()
    {
        return new StyleDeclaration.ValueTextEnumerator(this);
    }

    IEnumerator<PropertyEntry> System.Collections.Generic.IEnumerable<PropertyEntry>.GetEnumerator()
    {
        return new StyleDeclaration.PropertyEntryEnumerator(this);
    }

    IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        // The non-generic enumerator is the string one, so untyped iteration also yields value
        // text.
        return this.GetEnumerator();
    }

    /// <summary>
    /// Reports the interface type that this style object is exposed as.
    /// </summary>
    public override Type StyleInterfaceType()
    {
        return typeof(ICssStyleDeclaration);
    }

    /// <summary>
    /// Each typed accessor below follows this pattern: the getter returns GetPropertyValue for one
    /// string-table name, and the setter calls SetProperty with no priority. Assigning null or an
    /// empty string therefore removes the property, and reading an absent property yields an empty
    /// string.
    /// </summary>
    public string Azimuth
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259948737));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259948737), value, "");
        }
    }

    public string Background
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-260006875));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-260006875), value, "");
        }
    }

    public string BackgroundAttachment
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259948847));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259948847), value, "");
        }
    }

    public string BackgroundColor
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919178));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919178), value, "");
        }
    }

    public string BackgroundImage
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919265));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919265), value, "");
        }
    }

    public string BackgroundPosition
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259948803));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259948803), value, "");
        }
    }

    public string BackgroundRepeat
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259948759));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259948759), value, "");
        }
    }

    public string Border
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259951371));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259951371), value, "");
        }
    }

    public string BorderCollapse
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919296));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919296), value, "");
        }
    }

    public string BorderColor
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919254));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919254), value, "");
        }
    }

    public string BorderSpacing
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259964111));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259964111), value, "");
        }
    }

    public string BorderStyle
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919329));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919329), value, "");
        }
    }

    public string BorderTop
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919311));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919311), value, "");
        }
    }

    public string BorderRight
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919328));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919328), value, "");
        }
    }

    public string BorderBottom
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919403));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919403), value, "");
        }
    }

    public string BorderLeft
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919367));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919367), value, "");
        }
    }

    public string BorderTopColor
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259952034));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259952034), value, "");
        }
    }

    public string BorderRightColor
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259951992));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259951992), value, "");
        }
    }

    public string BorderBottomColor
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259951919));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259951919), value, "");
        }
    }

    public string BorderLeftColor
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259951904));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259951904), value, "");
        }
    }

    public string BorderTopStyle
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259952239));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259952239), value, "");
        }
    }

    public string BorderRightStyle
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259952189));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259952189), value, "");
        }
    }

    public string BorderBottomStyle
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259952108));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259952108), value, "");
        }
    }

    public string BorderLeftStyle
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259952165));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259952165), value, "");
        }
    }

    public string BorderTopWidth
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259952428));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259952428), value, "");
        }
    }

    public string BorderRightWidth
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259952378));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259952378), value, "");
        }
    }

    public string BorderBottomWidth
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259952305));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259952305), value, "");
        }
    }

    public string BorderLeftWidth
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259952354));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259952354), value, "");
        }
    }

    public string BorderWidth
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919348));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919348), value, "");
        }
    }

    public string Bottom
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259925552));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259925552), value, "");
        }
    }

    public string CaptionSide
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259951296));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259951296), value, "");
        }
    }

    public string Clear
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259925285));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259925285), value, "");
        }
    }

    public string Clip
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919377));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919377), value, "");
        }
    }

    public string Color
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259947930));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259947930), value, "");
        }
    }

    public string Content
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259918866));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259918866), value, "");
        }
    }

    public string CounterIncrement
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259697865));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259697865), value, "");
        }
    }

    public string CounterReset
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259674721));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259674721), value, "");
        }
    }

    public string Cue
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259988699));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259988699), value, "");
        }
    }

    public string CueAfter
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259988781));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259988781), value, "");
        }
    }

    public string CueBefore
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259988797));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259988797), value, "");
        }
    }

    public string Cursor
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919388));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919388), value, "");
        }
    }

    public string Direction
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919465));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919465), value, "");
        }
    }

    /// <summary>
    /// Uses the same string-table name that SetValue compares against when deciding whether to save
    /// OriginalDisplayValue.
    /// </summary>
    public string Display
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919481));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919481), value, "");
        }
    }

    public string Elevation
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-260012309));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-260012309), value, "");
        }
    }

    public string EmptyCells
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-260012403));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-260012403), value, "");
        }
    }

    public string Float
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259951074));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259951074), value, "");
        }
    }

    public string Font
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259948327));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259948327), value, "");
        }
    }

    public string FontFamily
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919444));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919444), value, "");
        }
    }

    public string FontSize
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919534));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919534), value, "");
        }
    }

    public string FontSizeAdjust
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259951845));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259951845), value, "");
        }
    }

    public string FontStretch
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259988815));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259988815), value, "");
        }
    }

    public string FontStyle
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919550));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919550), value, "");
        }
    }

    public string FontVariant
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919503));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919503), value, "");
        }
    }

    public string FontWeight
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919514));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919514), value, "");
        }
    }

    public string Height
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919596));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919596), value, "");
        }
    }

    public string Left
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919609));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919609), value, "");
        }
    }

    public string LetterSpacing
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259918075));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259918075), value, "");
        }
    }

    public string LineHeight
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919556));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919556), value, "");
        }
    }

    public string ListStyle
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259697953));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259697953), value, "");
        }
    }

    public string ListStyleImage
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919582));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919582), value, "");
        }
    }

    public string ListStylePosition
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259697970));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259697970), value, "");
        }
    }

    public string ListStyleType
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919669));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919669), value, "");
        }
    }

    /// <summary>
    /// Like every typed setter here, this goes through parsing. An unknown name is ignored, and a
    /// ReadOnly declaration throws before any change.
    /// </summary>
    public string Margin
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919619));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919619), value, "");
        }
    }

    public string MarginTop
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919689));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919689), value, "");
        }
    }

    public string MarginRight
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919742));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919742), value, "");
        }
    }

    public string MarginBottom
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919640));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919640), value, "");
        }
    }

    public string MarginLeft
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919716));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919716), value, "");
        }
    }

    public string MarkerOffset
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259697932));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259697932), value, "");
        }
    }

    public string Marks
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259686230));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259686230), value, "");
        }
    }

    public string MaxHeight
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259987477));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259987477), value, "");
        }
    }

    public string MaxWidth
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919706));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919706), value, "");
        }
    }

    public string MinHeight
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259987697));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259987697), value, "");
        }
    }

    public string MinWidth
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259987650));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259987650), value, "");
        }
    }

    public string Orphans
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259972423));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259972423), value, "");
        }
    }

    public string Outline
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259970160));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259970160), value, "");
        }
    }

    public string OutlineColor
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259698024));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259698024), value, "");
        }
    }

    public string OutlineStyle
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259698036));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259698036), value, "");
        }
    }

    public string OutlineWidth
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259698000));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259698000), value, "");
        }
    }

    public string Overflow
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919756));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919756), value, "");
        }
    }

    public string Padding
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919771));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919771), value, "");
        }
    }

    public string PaddingTop
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259917869));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259917869), value, "");
        }
    }

    public string PaddingRight
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919825));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919825), value, "");
        }
    }

    public string PaddingBottom
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919849));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919849), value, "");
        }
    }

    public string PaddingLeft
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259919814));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259919814), value, "");
        }
    }

    public string Page
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259927039));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259927039), value, "");
        }
    }

    public string PageBreakAfter
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259987798));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259987798), value, "");
        }
    }

    public string PageBreakBefore
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259987885));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259987885), value, "");
        }
    }

    public string PageBreakInside
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259987845));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259987845), value, "");
        }
    }

    public string Pause
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259987926));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259987926), value, "");
        }
    }

    public string PauseAfter
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259987930));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259987930), value, "");
        }
    }

    public string PauseBefore
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259988012));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259988012), value, "");
        }
    }

    public string Pitch
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259925746));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259925746), value, "");
        }
    }

    public string PitchRange
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259987975));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259987975), value, "");
        }
    }

    public string PlayDuring
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259987985));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259987985), value, "");
        }
    }

    public string Position
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259917836));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259917836), value, "");
        }
    }

    public string Quotes
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259684491));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259684491), value, "");
        }
    }

    public string Richness
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259988323));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259988323), value, "");
        }
    }

    public string Right
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259925565));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259925565), value, "");
        }
    }

    public string Size
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259927293));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259927293), value, "");
        }
    }

    public string Speak
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259988463));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259988463), value, "");
        }
    }

    public string SpeakHeader
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259988467));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259988467), value, "");
        }
    }

    public string SpeakNumeral
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259988430));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259988430), value, "");
        }
    }

    public string SpeakPunctuation
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259988442));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259988442), value, "");
        }
    }

    public string SpeechRate
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259986482));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259986482), value, "");
        }
    }

    public string Stress
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259986457));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259986457), value, "");
        }
    }

    public string TableLayout
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259986515));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259986515), value, "");
        }
    }

    public string TextAlign
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259917851));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259917851), value, "");
        }
    }

    public string TextDecoration
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259917932));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259917932), value, "");
        }
    }

    public string TextIndent
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259924265));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259924265), value, "");
        }
    }

    public string TextShadow
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259986799));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259986799), value, "");
        }
    }

    public string TextTransform
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259971679));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259971679), value, "");
        }
    }

    public string Top
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259944458));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259944458), value, "");
        }
    }

    public string UnicodeBidi
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259986771));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259986771), value, "");
        }
    }

    public string VerticalAlign
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259917918));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259917918), value, "");
        }
    }

    public string Visibility
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259917995));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259917995), value, "");
        }
    }

    public string VoiceFamily
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259986862));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259986862), value, "");
        }
    }

    public string Volume
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259986873));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259986873), value, "");
        }
    }

    public string WhiteSpace
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259917968));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259917968), value, "");
        }
    }

    public string Widows
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259972437));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259972437), value, "");
        }
    }

    public string Width
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259918012));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259918012), value, "");
        }
    }

    public string WordSpacing
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259918064));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259918064), value, "");
        }
    }

    /// <summary>
    /// The last typed accessor. It follows the same get and set pattern as Azimuth, through
    /// GetPropertyValue and SetProperty.
    /// </summary>
    public string ZIndex
    {
        get
        {
            return this.GetPropertyValue(StringTable.GetString(-259917978));
        }
        set
        {
            this.SetProperty(StringTable.GetString(-259917978), value, "");
        }
    }

    /// <summary>
    /// Observers receive this declaration after string-level edits. Disposing the returned object
    /// is handled by the subscriptions collection.
    /// </summary>
    public IDisposable Subscribe(IObserver<StyleDeclaration> observer)
    {
        return this.subscriptions.Subscribe(observer);
    }

    /// <summary>
    /// Disposes subscriptions and sets the field to null. The null check makes a second call skip
    /// that step, while clearing entries and propertyOrder again is harmless. Flags and
    /// OriginalDisplayValue are left as they are.
    /// </summary>
    protected virtual void DisposeResources(bool disposing)
    {
        if (disposing)
        {
            if (this.subscriptions != null)
            {
                this.subscriptions.Dispose();
                this.subscriptions = null;
            }
            this.entries.Clear();
            this.propertyOrder.Clear();
        }
    }

    public void Dispose()
    {
        this.DisposeResources(true);
    }

    /// <summary>
    /// Named flag set backed by one static table that all instances share. GetFlagTable returns
    /// that table, so Set and IsSet resolve the same registered flags in every declaration.
    /// </summary>
    internal sealed class ModificationFlags : FlagSetBase
    {
        public static readonly int Default;
        public static readonly int ReadOnly;
        public static readonly int Applied;
        public static readonly int Overridden;
        protected static readonly FlagSetBase.FlagTable flagTable;

        /// <summary>
        /// Registers four names in a fixed order: ReadOnly, Overridden, Applied, Default. Each
        /// static field keeps the value that Register returns, and the finished table is stored for
        /// GetFlagTable.
        /// </summary>
        static ModificationFlags()
        {
            FlagSetBase.FlagTable table = new FlagSetBase.FlagTable();
            StyleDeclaration.ModificationFlags.ReadOnly = table.Register(StringTable.GetString(-259697825));
            StyleDeclaration.ModificationFlags.Overridden = table.Register(StringTable.GetString(-259697841));
            StyleDeclaration.ModificationFlags.Applied = table.Register(StringTable.GetString(-259697800));
            StyleDeclaration.ModificationFlags.Default = table.Register(StringTable.GetString(-259697816));
            StyleDeclaration.ModificationFlags.flagTable = table;
        }

        /// <summary>
        /// Every new flag set starts with Default set, which is why each declaration's Flags begins
        /// with that flag.
        /// </summary>
        public ModificationFlags()
        {
            this.Set(StyleDeclaration.ModificationFlags.Default);
        }

        protected override FlagSetBase.FlagTable GetFlagTable()
        {
            return StyleDeclaration.ModificationFlags.flagTable;
        }
    }

    /// <summary>
    /// Wraps the entry dictionary's value enumerator, so entries come in dictionary order rather
    /// than first-insertion order. Changing entries while iterating makes the underlying dictionary
    /// enumerator throw.
    /// </summary>
    private sealed class PropertyEntryEnumerator : IEnumerator<PropertyEntry>, System.Collections.IEnumerator, System.IDisposable
    {
        private readonly IEnumerator<PropertyEntry> inner;

        public PropertyEntryEnumerator(StyleDeclaration declaration)
        {
            // The cast boxes the dictionary's value enumerator once. MoveNext and Current then act
            // on that one boxed instance held in the field.
            this.inner = (IEnumerator<PropertyEntry>)declaration.entries.Values.GetEnumerator();
        }

        public void Dispose()
        {
            this.inner.Dispose();
        }

        public bool MoveNext()
        {
            return this.inner.MoveNext();
        }

        public void Reset()
        {
            this.inner.Reset();
        }

        public PropertyEntry Current => this.inner.Current;

        object System.Collections.IEnumerator.Current
        {
            get
            {
                return this.Current;
            }
        }
    }

    /// <summary>
    /// Walks the same dictionary values as PropertyEntryEnumerator but yields each entry's value
    /// text.
    /// </summary>
    private sealed class ValueTextEnumerator : IEnumerator<string>, System.Collections.IEnumerator, System.IDisposable
    {
        private readonly IEnumerator<PropertyEntry> inner;

        public ValueTextEnumerator(StyleDeclaration declaration)
        {
            this.inner = (IEnumerator<PropertyEntry>)declaration.entries.Values.GetEnumerator();
        }

        public void Dispose()
        {
            this.inner.Dispose();
        }

        public bool MoveNext()
        {
            return this.inner.MoveNext();
        }

        public void Reset()
        {
            this.inner.Reset();
        }

        public string Current
        {
            get
            {
                // An entry with a null value yields an empty string, so the sequence never
                // contains null.
                ICssValue value = this.inner.Current.GetValue();
                if (value == null)
                {
                    return string.Empty;
                }
                return value.CSSText;
            }
        }

        object System.Collections.IEnumerator.Current
        {
            get
            {
                return this.Current;
            }
        }
    }
}
