/*
 * Stores style property entries keyed by an integer property index, which the engine maps to and
 * from names, and exposes them through string-based getters and setters and through index-based
 * setters. On the normal path, the string setters (CSSText, SetProperty and the named accessors)
 * check the read-only flag, send text to the engine's ParseDeclaration, merge the parsed entries
 * through AddEntry and then notify subscribed observers. The index-based SetProperty,
 * SetSpecifiedValue and SetComputedValue write entries directly and send no notification. A
 * dictionary holds the entries, and a parallel list keeps the order in which their indexes were
 * first added; the integer indexer reads that list, while both enumerators walk the dictionary.
 * ChangeFlags holds per-declaration state such as read-only and specified. Dispose releases the
 * observer registry and empties both collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// The class implements both IEnumerable&lt;string&gt; and IEnumerable&lt;StyleEntry&gt;. A plain
/// foreach uses the public string enumerator, which yields value text, so reaching the entries
/// themselves needs a cast to IEnumerable&lt;StyleEntry&gt;.
/// </summary>
internal class StyleDeclaration : CssObject, ICSSStyleDeclaration, IEnumerable<string>, IEnumerable, ICssStyle, IEnumerable<StyleEntry>, IDisposable, IChangeSource<StyleDeclaration>
{
    /// <summary>
    /// Every conversion between a name or NodeKind and an index, every property-name lookup and
    /// every parse of declaration text goes through this engine, which is fixed at construction.
    /// </summary>
    internal readonly IStyleEngine engine;
    /// <summary>
    /// Written only by SetComputedValue, and only while it is still null, so once a non-null value
    /// is captured it is kept.
    /// </summary>
    private CssValue originalDisplayValue;
    /// <summary>
    /// Holds property indexes in first-added order. AddEntry, RemoveProperty, ClearEntries, Dispose
    /// and the CSSText setter change it together with the dictionary so that both hold the same set
    /// of indexes; the integer indexer depends on that match.
    /// </summary>
    private readonly List<int> order = new List<int>();
    /// <summary>
    /// Holds one entry per property index. Adding an entry for an index that is already present
    /// replaces the stored entry.
    /// </summary>
    private Dictionary<int, StyleEntry> properties = new Dictionary<int, StyleEntry>();
    /// <summary>
    /// Receives reports from the CSSText setter, RemoveProperty and the string SetProperty. Dispose
    /// sets it to null, so those methods and Subscribe need it to be called only before disposal.
    /// </summary>
    private ObserverRegistry<StyleDeclaration> observers = new ObserverRegistry<StyleDeclaration>();
    /// <summary>
    /// A new ChangeFlags starts with InitialFlag set, because its constructor sets it.
    /// </summary>
    public readonly StyleDeclaration.ChangeFlags Flags = new StyleDeclaration.ChangeFlags();

    /// <summary>
    /// Registers with the owner context's Metrics before storing the engine. A null engine
    /// therefore fails on the first call, before any field is set.
    /// </summary>
    internal StyleDeclaration(IStyleEngine style)
    {
        style.GetOwner().GetContext().Metrics.Register();
        this.engine = style;
    }

    /// <summary>
    /// The setter is private, and the only writer is SetComputedValue.
    /// </summary>
    public CssValue OriginalDisplayValue
    {
        get
          {return this.originalDisplayValue;}
        private set
          {originalDisplayValue = value;}
    }

    public string CSSText
    {
        // Serializes the whole declaration through CssSerializer, so the text reflects whatever
        // entries are stored when it is read.
        get
          {return CssSerializer.Serialize(this);}
        // Replaces the entire contents. The read-only check runs before the clears, so a read-only
        // declaration is tested before any entry is removed.
        set
        {
            if (this.Flags.IsSet(StyleDeclaration.ChangeFlags.ReadOnlyFlag))
                ReadOnlyGuard.ThrowReadOnly();
            // Both collections are cleared together. Null or empty text therefore leaves an empty
            // declaration, and observers are still notified.
            this.properties.Clear();
            this.order.Clear();
            if (!string.IsNullOrEmpty(value))
            {
                // The parse result must be a StyleDeclaration for this cast to succeed. Its entry
                // objects are added as they are, not cloned, and they join the order list in the
                // parsed dictionary's enumeration order.
                foreach (KeyValuePair<int, StyleEntry> keyValuePair in ((StyleDeclaration)this.engine.ParseDeclaration(value, null)).properties)
                    this.AddEntry(keyValuePair.Value);
            }

            // Reports even when nothing was parsed, so clearing the text also notifies observers.
            this.observers.Report(this);
        }
    }

    /// <summary>
    /// Counts dictionary entries, which equals order.Count while the two collections stay in step.
    /// </summary>
    public virtual int Length
    {
        get
          {return this.properties.Count;}
    }

    /// <summary>
    /// Maps a position in first-added order to a property name. For example, with order holding 5,
    /// 2, 9, index 1 yields the name for property index 2, and index 3 yields an empty string
    /// because 3 is greater than Count - 1 = 2.
    /// </summary>
    public string this[int index]
    {
        get
        {
            // Out-of-range positions, including negative ones, return an empty string and do not
            // throw.
            if (index < 0 || this.order.Count - 1 < index)
                return string.Empty;
            int propertyIndex = this.order[index];
            StyleEntry entry = this.GetEntry(propertyIndex);
            // GetEntry is virtual, so an override can return null for an index that is still in
            // the order list; that case also gives an empty string.
            if (entry == null)
                return string.Empty;
            // The name is taken from the entry's own index, not from the position that was passed
            // in.
            return this.engine.GetPropertyName(entry.GetIndex());
        }
    }

    /// <summary>
    /// Always null in this class; subclasses may override it.
    /// </summary>
    public virtual ICssRule ParentRule => null;

    /// <summary>
    /// Returns false with value set to null both when no entry exists and when an entry exists but
    /// is not marked specified. In this class only SetSpecifiedValue marks entries specified;
    /// parsed or cloned entries carry whatever flag their source gave them.
    /// </summary>
    public bool TryGetSpecifiedValue(int index, out CssValue value)
    {
        value = null;
        StyleEntry entry = this.GetEntry(index);
        if (entry != null && entry.IsSpecified())
        {
            value = entry.GetValue();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Applies the same test as TryGetSpecifiedValue but does not fetch the value.
    /// </summary>
    public bool IsSpecified(int index)
    {
        StyleEntry entry = this.GetEntry(index);
        return entry != null && entry.IsSpecified();
    }

    /// <summary>
    /// Resolves the name through the engine. It returns an empty string when no value is stored;
    /// otherwise it serializes the value together with that entry's options. An unknown name
    /// resolves to an index with no entry and so also gives an empty string.
    /// </summary>
    public string GetPropertyValue(string propertyName)
    {
        int index = this.engine.GetPropertyIndex(propertyName);
        CssValue value = this.GetPropertyCssValue(index);
        if (value == (CssValue)null)
            return string.Empty;
        ParameterBag options = new ParameterBag();
        // Indexes the dictionary directly, which relies on the lookup just above having found an
        // entry stored at this index.
        options.Add(this.properties[index].GetOptions());
        return CssSerializer.Serialize(value, options);
    }

    public CssValue GetPropertyCssValue(string propertyName)
    {
        // Looks up by name with no lowercasing, so it matches only spellings the engine resolves
        // as given.
        return this.GetPropertyCssValue(this.engine.GetPropertyIndex(propertyName));
    }

    public CssValue GetPropertyCssValue(NodeKind id)
    {
        // Converts the NodeKind to an index through the engine and then reads the entry at that
        // index.
        return this.GetPropertyCssValue(this.engine.GetPropertyIndex(id));
    }

    /// <summary>
    /// Returns null both for a missing entry and for an entry that holds a null value; callers
    /// cannot tell the two cases apart.
    /// </summary>
    public virtual CssValue GetPropertyCssValue(int index)
    {
        StyleEntry entry = this.GetEntry(index);
        if (entry == null)
            return null;
        return entry.GetValue();
    }

    /// <summary>
    /// Removes the entry for the named property and returns its former value text. A missing name
    /// returns an empty string without notifying observers.
    /// </summary>
    public string RemoveProperty(string propertyName)
    {
        if (this.Flags.IsSet(StyleDeclaration.ChangeFlags.ReadOnlyFlag))
            ReadOnlyGuard.ThrowReadOnly();
        // The name is resolved as given here, unlike SetProperty, which lowercases the name first.
        StyleEntry entry = this.GetEntry(propertyName);
        if (entry == null)
            return string.Empty;
        // The value is read before removal so that it can still be returned afterward.
        CssValue value = this.GetPropertyCssValue(entry.GetIndex());
        this.properties.Remove(entry.GetIndex());
        // List<int>.Remove removes the first element equal to this index value, not the element at
        // that position, which keeps the order list in step with the dictionary.
        this.order.Remove(entry.GetIndex());
        // Reaches this point only when an entry was actually removed.
        this.observers.Report(this);
        if (value == (CssValue)null)
            return string.Empty;
        return value.CSSText;
    }

    /// <summary>
    /// Returns the same table string that SetProperty compares priorities against, and only for
    /// entries marked important; missing or unimportant entries give an empty string.
    /// </summary>
    public string GetPropertyPriority(string propertyName)
    {
        StyleEntry entry = this.GetEntry(propertyName);
        if (entry == null || !entry.IsImportant())
            return string.Empty;
        return StringTable3.GetString(561156239);
    }

    /// <summary>
    /// Passes an empty priority, so this overload never marks a property important.
    /// </summary>
    public void SetProperty(string propertyName, string value)
    {
        this.SetProperty(propertyName, value, string.Empty);
    }

    /// <summary>
    /// Sets a property from text. Unknown names and unrecognized priorities are ignored without
    /// notifying observers, and an empty value removes the property.
    /// </summary>
    public void SetProperty(string propertyName, string value, string priority)
    {
        if (this.Flags.IsSet(StyleDeclaration.ChangeFlags.ReadOnlyFlag))
            ReadOnlyGuard.ThrowReadOnly();
        // The lowercased name is used for the lookup and for removal, but the declaration text
        // built below uses the original propertyName.
        string lower = propertyName.ToLower(StyleCulture.Invariant);
        // A name the engine does not know returns quietly, with no change and no report.
        if (this.engine.GetPropertyIndex(lower) == -1)
            return;
        // RemoveProperty repeats the read-only check and sends the notification itself, so this
        // branch returns right after calling it.
        if (string.IsNullOrEmpty(value))
        {
            this.RemoveProperty(lower);
            return;
        }

        // An empty priority stays empty. A case-insensitive match of the table string that
        // GetPropertyPriority returns is prefixed with a second table string. Any other priority
        // text ends the call with no change.
        if (string.IsNullOrEmpty(priority))
            priority = string.Empty;
        else if (string.Equals(priority, StringTable3.GetString(561156239), StringComparison.OrdinalIgnoreCase))
            priority = StringTable3.GetString(561156255) + priority;
        else
            return;
        // Builds declaration text from a table format string with three arguments (name, value,
        // priority) and parses it as CSSText does, but without clearing first. Entries at other
        // indexes survive, and a parsed index that is already present is replaced in place,
        // keeping its position.
        string str = string.Format(StringTable3.GetString(561156247), (object)propertyName, (object)value, (object)priority);
        // One call can merge several entries if the parser returns more than one, and every entry
        // returned is added.
        foreach (KeyValuePair<int, StyleEntry> keyValuePair in ((StyleDeclaration)this.engine.ParseDeclaration(str, null)).properties)
            this.AddEntry(keyValuePair.Value);

        // Reports once per call, after all parsed entries have been merged.
        this.observers.Report(this);
    }

    internal StyleEntry GetEntry(NodeKind id)
    {
        // Converts the NodeKind through the engine and delegates to the index overload.
        return this.GetEntry(this.engine.GetPropertyIndex(id));
    }

    internal StyleEntry GetEntry(string propertyName)
    {
        // Resolves the name without lowercasing and delegates to the index overload.
        return this.GetEntry(this.engine.GetPropertyIndex(propertyName));
    }

    /// <summary>
    /// Virtual base lookup. It returns null for any index with no entry, including an index
    /// returned for an unknown name.
    /// </summary>
    internal virtual StyleEntry GetEntry(int index)
    {
        if (!this.properties.ContainsKey(index))
            return null;
        return this.properties[index];
    }

    /// <summary>
    /// Returns the existing entry or appends a new one at the end of the order list. It does not
    /// check the read-only flag and does not notify observers.
    /// </summary>
    internal StyleEntry GetOrCreateEntry(int index)
    {
        StyleEntry entry = this.GetEntry(index);
        if (entry == null)
        {
            entry = new StyleEntry(index);
            this.AddEntry(entry);
        }
        return entry;
    }

    public void SetProperty(int index, CssValue value, bool isImportant)
    {
        // Passes false for origin.
        this.SetProperty(index, value, isImportant, false);
    }

    /// <summary>
    /// Writes value, importance and origin to the entry unconditionally. Unlike the string setters,
    /// it ignores the read-only flag and does not notify observers.
    /// </summary>
    public void SetProperty(int index, CssValue value, bool isImportant, bool origin)
    {
        StyleEntry entry = this.GetOrCreateEntry(index);
        entry.SetValue(value);
        entry.SetImportant(isImportant);
        entry.SetOrigin(origin);
    }

    public void SetSpecifiedValue(string propertyName, CssValue value, bool? isImportant)
    {
        // Resolves the name as given, without lowercasing, before delegating to the index
        // overload.
        this.SetSpecifiedValue(this.engine.GetPropertyIndex(propertyName), value, isImportant);
    }

    /// <summary>
    /// Sets SpecifiedFlag on the whole declaration before touching the entry, then marks the entry
    /// specified and stores the value. When isImportant is null, the entry's current importance is
    /// left unchanged.
    /// </summary>
    public void SetSpecifiedValue(int index, CssValue value, bool? isImportant)
    {
        this.Flags.Set(StyleDeclaration.ChangeFlags.SpecifiedFlag);
        StyleEntry entry = this.GetOrCreateEntry(index);
        entry.SetSpecified(true);
        entry.SetValue(value);
        if (!isImportant.HasValue)
            return;
        entry.SetImportant(isImportant.Value);
    }

    /// <summary>
    /// Stores a computed value on the entry, creating the entry if it is missing.
    /// </summary>
    public void SetComputedValue(int index, CssValue value)
    {
        StyleEntry entry = this.GetOrCreateEntry(index);
        // Captures the entry's value before SetComputedValue runs, and only when three conditions
        // hold: the index matches the table string that the Display accessor also uses, the entry
        // is specified, and nothing has been captured yet. An entry created just above is not
        // marked specified by this method, so in that case there is no capture.
        if (entry.GetIndex() == this.engine.GetPropertyIndex(StringTable3.GetString(561394192)) && entry.IsSpecified() && this.OriginalDisplayValue == (CssValue)null)
            this.OriginalDisplayValue = entry.GetValue();
        entry.SetComputedValue(value);
    }

    /// <summary>
    /// Appends the index to the order list only when it is new, then stores or replaces the entry.
    /// For example, adding 4, then 7, then 4 again leaves order as 4, 7, with the second entry for
    /// 4 stored.
    /// </summary>
    private void AddEntry(StyleEntry property)
    {
        if (!this.properties.ContainsKey(property.GetIndex()))
            this.order.Add(property.GetIndex());
        this.properties[property.GetIndex()] = property;
    }

    /// <summary>
    /// Empties both collections without checking the read-only flag, notifying observers or
    /// touching Flags.
    /// </summary>
    protected void ClearEntries()
    {
        this.properties.Clear();
        this.order.Clear();
    }

    /// <summary>
    /// Replaces this declaration's entries with clones of the source's entries.
    /// </summary>
    public void CopyFrom(StyleDeclaration style)
    {
        this.ClearEntries();
        // The order list is rebuilt in the source dictionary's enumeration order rather than from
        // the source's own order list. Each entry passes through Clone instead of the source
        // object being shared.
        foreach (StyleEntry entry in style.properties.Values)
            this.AddEntry(entry.Clone());
        // Flags are not cleared first, and no observer report is sent for the copy.
        this.Flags.Set(style.Flags);
    }

    /// <summary>
    /// Yields the value text of each entry, not the property names that the integer indexer
    /// returns.
    /// </summary>
    public IEnumerator<string> GetEnumerator()
    {
        return new StyleDeclaration.StyleTextEnumerator(this);
    }

    /// <summary>
    /// Reachable only through a cast to IEnumerable&lt;StyleEntry&gt;, and yields the stored entry
    /// objects themselves.
    /// </summary>
    IEnumerator<StyleEntry> IEnumerable<StyleEntry>.GetEnumerator()
    {
        return new StyleDeclaration.DeclarationEnumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        // The non-generic enumerator is the string enumerator, so untyped iteration sees value
        // text.
        return this.GetEnumerator();
    }

    /// <summary>
    /// Reports ICSSStyleDeclaration as the interface type for this object.
    /// </summary>
    public override Type GetInterfaceType() => typeof(ICSSStyleDeclaration);

    /// <summary>
    /// Each named accessor follows this pattern. The getter returns GetPropertyValue for a table
    /// string, or an empty string when no value is stored. The setter calls SetProperty with an
    /// empty priority, so it never sets importance, and assigning null or an empty string removes
    /// the property.
    /// </summary>
    public string Azimuth
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561429864));}
        set
          {this.SetProperty(StringTable3.GetString(561429864), value, string.Empty);}
    }

    public string Background
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561455218));}
        set
          {this.SetProperty(StringTable3.GetString(561455218), value, string.Empty);}
    }

    public string BackgroundAttachment
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561429830));}
        set
          {this.SetProperty(StringTable3.GetString(561429830), value, string.Empty);}
    }

    public string BackgroundColor
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394147));}
        set
          {this.SetProperty(StringTable3.GetString(561394147), value, string.Empty);}
    }

    public string BackgroundImage
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394120));}
        set
          {this.SetProperty(StringTable3.GetString(561394120), value, string.Empty);}
    }

    public string BackgroundPosition
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561429802));}
        set
          {this.SetProperty(StringTable3.GetString(561429802), value, string.Empty);}
    }

    public string BackgroundRepeat
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561429886));}
        set
          {this.SetProperty(StringTable3.GetString(561429886), value, string.Empty);}
    }

    /// <summary>
    /// Reading returns only what is stored at this name's own index. If parsing a written value
    /// stored parts of it at other indexes, those parts are not combined here.
    /// </summary>
    public string Border
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561428258));}
        set
          {this.SetProperty(StringTable3.GetString(561428258), value, string.Empty);}
    }

    public string BorderCollapse
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394129));}
        set
          {this.SetProperty(StringTable3.GetString(561394129), value, string.Empty);}
    }

    public string BorderColor
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394111));}
        set
          {this.SetProperty(StringTable3.GetString(561394111), value, string.Empty);}
    }

    public string BorderSpacing
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561414502));}
        set
          {this.SetProperty(StringTable3.GetString(561414502), value, string.Empty);}
    }

    public string BorderStyle
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394056));}
        set
          {this.SetProperty(StringTable3.GetString(561394056), value, string.Empty);}
    }

    public string BorderTop
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394278));}
        set
          {this.SetProperty(StringTable3.GetString(561394278), value, string.Empty);}
    }

    public string BorderRight
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394289));}
        set
          {this.SetProperty(StringTable3.GetString(561394289), value, string.Empty);}
    }

    public string BorderBottom
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394242));}
        set
          {this.SetProperty(StringTable3.GetString(561394242), value, string.Empty);}
    }

    public string BorderLeft
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394222));}
        set
          {this.SetProperty(StringTable3.GetString(561394222), value, string.Empty);}
    }

    public string BorderTopColor
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561426891));}
        set
          {this.SetProperty(StringTable3.GetString(561426891), value, string.Empty);}
    }

    public string BorderRightColor
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561426713));}
        set
          {this.SetProperty(StringTable3.GetString(561426713), value, string.Empty);}
    }

    public string BorderBottomColor
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561426758));}
        set
          {this.SetProperty(StringTable3.GetString(561426758), value, string.Empty);}
    }

    public string BorderLeftColor
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561426737));}
        set
          {this.SetProperty(StringTable3.GetString(561426737), value, string.Empty);}
    }

    public string BorderTopStyle
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561426950));}
        set
          {this.SetProperty(StringTable3.GetString(561426950), value, string.Empty);}
    }

    public string BorderRightStyle
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561427028));}
        set
          {this.SetProperty(StringTable3.GetString(561427028), value, string.Empty);}
    }

    public string BorderBottomStyle
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561426845));}
        set
          {this.SetProperty(StringTable3.GetString(561426845), value, string.Empty);}
    }

    public string BorderLeftStyle
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561427020));}
        set
          {this.SetProperty(StringTable3.GetString(561427020), value, string.Empty);}
    }

    public string BorderTopWidth
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561427293));}
        set
          {this.SetProperty(StringTable3.GetString(561427293), value, string.Empty);}
    }

    public string BorderRightWidth
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561427091));}
        set
          {this.SetProperty(StringTable3.GetString(561427091), value, string.Empty);}
    }

    public string BorderBottomWidth
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561427160));}
        set
          {this.SetProperty(StringTable3.GetString(561427160), value, string.Empty);}
    }

    public string BorderLeftWidth
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561427083));}
        set
          {this.SetProperty(StringTable3.GetString(561427083), value, string.Empty);}
    }

    public string BorderWidth
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394069));}
        set
          {this.SetProperty(StringTable3.GetString(561394069), value, string.Empty);}
    }

    public string Bottom
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561388097));}
        set
          {this.SetProperty(StringTable3.GetString(561388097), value, string.Empty);}
    }

    public string CaptionSide
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561428177));}
        set
          {this.SetProperty(StringTable3.GetString(561428177), value, string.Empty);}
    }

    /// <summary>
    /// A property accessor like the others, not a way to empty the declaration; that job belongs to
    /// ClearEntries and to the CSSText setter.
    /// </summary>
    public string Clear
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561387852));}
        set
          {this.SetProperty(StringTable3.GetString(561387852), value, string.Empty);}
    }

    public string Clip
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394232));}
        set
          {this.SetProperty(StringTable3.GetString(561394232), value, string.Empty);}
    }

    public string Color
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561398203));}
        set
          {this.SetProperty(StringTable3.GetString(561398203), value, string.Empty);}
    }

    public string Content
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561393723));}
        set
          {this.SetProperty(StringTable3.GetString(561393723), value, string.Empty);}
    }

    public string CounterIncrement
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561156448));}
        set
          {this.SetProperty(StringTable3.GetString(561156448), value, string.Empty);}
    }

    public string CounterReset
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561147400));}
        set
          {this.SetProperty(StringTable3.GetString(561147400), value, string.Empty);}
    }

    public string Cue
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561455474));}
        set
          {this.SetProperty(StringTable3.GetString(561455474), value, string.Empty);}
    }

    public string CueAfter
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561455428));}
        set
          {this.SetProperty(StringTable3.GetString(561455428), value, string.Empty);}
    }

    public string CueBefore
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561455444));}
        set
          {this.SetProperty(StringTable3.GetString(561455444), value, string.Empty);}
    }

    public string Cursor
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394189));}
        set
          {this.SetProperty(StringTable3.GetString(561394189), value, string.Empty);}
    }

    public string Direction
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394176));}
        set
          {this.SetProperty(StringTable3.GetString(561394176), value, string.Empty);}
    }

    /// <summary>
    /// Uses the same table string as the check in SetComputedValue, so entries set through this
    /// accessor are the ones whose first specified value can be captured as OriginalDisplayValue.
    /// </summary>
    public string Display
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394192));}
        set
          {this.SetProperty(StringTable3.GetString(561394192), value, string.Empty);}
    }

    public string Elevation
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561464636));}
        set
          {this.SetProperty(StringTable3.GetString(561464636), value, string.Empty);}
    }

    public string EmptyCells
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561464602));}
        set
          {this.SetProperty(StringTable3.GetString(561464602), value, string.Empty);}
    }

    public string Float
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561427851));}
        set
          {this.SetProperty(StringTable3.GetString(561427851), value, string.Empty);}
    }

    public string Font
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561398646));}
        set
          {this.SetProperty(StringTable3.GetString(561398646), value, string.Empty);}
    }

    public string FontFamily
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394421));}
        set
          {this.SetProperty(StringTable3.GetString(561394421), value, string.Empty);}
    }

    public string FontSize
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394375));}
        set
          {this.SetProperty(StringTable3.GetString(561394375), value, string.Empty);}
    }

    public string FontSizeAdjust
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561426572));}
        set
          {this.SetProperty(StringTable3.GetString(561426572), value, string.Empty);}
    }

    public string FontStretch
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561455590));}
        set
          {this.SetProperty(StringTable3.GetString(561455590), value, string.Empty);}
    }

    public string FontStyle
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394391));}
        set
          {this.SetProperty(StringTable3.GetString(561394391), value, string.Empty);}
    }

    public string FontVariant
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394342));}
        set
          {this.SetProperty(StringTable3.GetString(561394342), value, string.Empty);}
    }

    public string FontWeight
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394355));}
        set
          {this.SetProperty(StringTable3.GetString(561394355), value, string.Empty);}
    }

    public string Height
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394333));}
        set
          {this.SetProperty(StringTable3.GetString(561394333), value, string.Empty);}
    }

    public string Left
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394320));}
        set
          {this.SetProperty(StringTable3.GetString(561394320), value, string.Empty);}
    }

    public string LetterSpacing
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394834));}
        set
          {this.SetProperty(StringTable3.GetString(561394834), value, string.Empty);}
    }

    public string LineHeight
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394533));}
        set
          {this.SetProperty(StringTable3.GetString(561394533), value, string.Empty);}
    }

    public string ListStyle
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561156424));}
        set
          {this.SetProperty(StringTable3.GetString(561156424), value, string.Empty);}
    }

    public string ListStyleImage
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394551));}
        set
          {this.SetProperty(StringTable3.GetString(561394551), value, string.Empty);}
    }

    public string ListStylePosition
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561156443));}
        set
          {this.SetProperty(StringTable3.GetString(561156443), value, string.Empty);}
    }

    public string ListStyleType
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394524));}
        set
          {this.SetProperty(StringTable3.GetString(561394524), value, string.Empty);}
    }

    public string Margin
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394474));}
        set
          {this.SetProperty(StringTable3.GetString(561394474), value, string.Empty);}
    }

    public string MarginTop
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394656));}
        set
          {this.SetProperty(StringTable3.GetString(561394656), value, string.Empty);}
    }

    public string MarginRight
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394455));}
        set
          {this.SetProperty(StringTable3.GetString(561394455), value, string.Empty);}
    }

    public string MarginBottom
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394489));}
        set
          {this.SetProperty(StringTable3.GetString(561394489), value, string.Empty);}
    }

    public string MarginLeft
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394437));}
        set
          {this.SetProperty(StringTable3.GetString(561394437), value, string.Empty);}
    }

    public string MarkerOffset
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561156413));}
        set
          {this.SetProperty(StringTable3.GetString(561156413), value, string.Empty);}
    }

    public string Marks
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561136639));}
        set
          {this.SetProperty(StringTable3.GetString(561136639), value, string.Empty);}
    }

    public string MaxHeight
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561456188));}
        set
          {this.SetProperty(StringTable3.GetString(561456188), value, string.Empty);}
    }

    public string MaxWidth
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394675));}
        set
          {this.SetProperty(StringTable3.GetString(561394675), value, string.Empty);}
    }

    public string MinHeight
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561456280));}
        set
          {this.SetProperty(StringTable3.GetString(561456280), value, string.Empty);}
    }

    public string MinWidth
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561456491));}
        set
          {this.SetProperty(StringTable3.GetString(561456491), value, string.Empty);}
    }

    public string Orphans
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561439214));}
        set
          {this.SetProperty(StringTable3.GetString(561439214), value, string.Empty);}
    }

    public string Outline
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561440769));}
        set
          {this.SetProperty(StringTable3.GetString(561440769), value, string.Empty);}
    }

    public string OutlineColor
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561156361));}
        set
          {this.SetProperty(StringTable3.GetString(561156361), value, string.Empty);}
    }

    public string OutlineStyle
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561156373));}
        set
          {this.SetProperty(StringTable3.GetString(561156373), value, string.Empty);}
    }

    public string OutlineWidth
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561156577));}
        set
          {this.SetProperty(StringTable3.GetString(561156577), value, string.Empty);}
    }

    public string Overflow
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394621));}
        set
          {this.SetProperty(StringTable3.GetString(561394621), value, string.Empty);}
    }

    public string Padding
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394610));}
        set
          {this.SetProperty(StringTable3.GetString(561394610), value, string.Empty);}
    }

    public string PaddingTop
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394756));}
        set
          {this.SetProperty(StringTable3.GetString(561394756), value, string.Empty);}
    }

    public string PaddingRight
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394808));}
        set
          {this.SetProperty(StringTable3.GetString(561394808), value, string.Empty);}
    }

    public string PaddingBottom
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394560));}
        set
          {this.SetProperty(StringTable3.GetString(561394560), value, string.Empty);}
    }

    public string PaddingLeft
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394799));}
        set
          {this.SetProperty(StringTable3.GetString(561394799), value, string.Empty);}
    }

    public string Page
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561387414));}
        set
          {this.SetProperty(StringTable3.GetString(561387414), value, string.Empty);}
    }

    public string PageBreakAfter
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561456639));}
        set
          {this.SetProperty(StringTable3.GetString(561456639), value, string.Empty);}
    }

    public string PageBreakBefore
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561456580));}
        set
          {this.SetProperty(StringTable3.GetString(561456580), value, string.Empty);}
    }

    public string PageBreakInside
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561456556));}
        set
          {this.SetProperty(StringTable3.GetString(561456556), value, string.Empty);}
    }

    public string Pause
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561456767));}
        set
          {this.SetProperty(StringTable3.GetString(561456767), value, string.Empty);}
    }

    public string PauseAfter
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561456755));}
        set
          {this.SetProperty(StringTable3.GetString(561456755), value, string.Empty);}
    }

    public string PauseBefore
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561456733));}
        set
          {this.SetProperty(StringTable3.GetString(561456733), value, string.Empty);}
    }

    public string Pitch
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561388187));}
        set
          {this.SetProperty(StringTable3.GetString(561388187), value, string.Empty);}
    }

    public string PitchRange
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561456686));}
        set
          {this.SetProperty(StringTable3.GetString(561456686), value, string.Empty);}
    }

    public string PlayDuring
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561456696));}
        set
          {this.SetProperty(StringTable3.GetString(561456696), value, string.Empty);}
    }

    public string Position
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394749));}
        set
          {this.SetProperty(StringTable3.GetString(561394749), value, string.Empty);}
    }

    public string Quotes
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561136802));}
        set
          {this.SetProperty(StringTable3.GetString(561136802), value, string.Empty);}
    }

    public string Richness
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561456906));}
        set
          {this.SetProperty(StringTable3.GetString(561456906), value, string.Empty);}
    }

    public string Right
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561388116));}
        set
          {this.SetProperty(StringTable3.GetString(561388116), value, string.Empty);}
    }

    public string Size
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561385620));}
        set
          {this.SetProperty(StringTable3.GetString(561385620), value, string.Empty);}
    }

    public string Speak
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561457030));}
        set
          {this.SetProperty(StringTable3.GetString(561457030), value, string.Empty);}
    }

    public string SpeakHeader
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561457050));}
        set
          {this.SetProperty(StringTable3.GetString(561457050), value, string.Empty);}
    }

    public string SpeakNumeral
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561457255));}
        set
          {this.SetProperty(StringTable3.GetString(561457255), value, string.Empty);}
    }

    public string SpeakPunctuation
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561457267));}
        set
          {this.SetProperty(StringTable3.GetString(561457267), value, string.Empty);}
    }

    public string SpeechRate
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561457243));}
        set
          {this.SetProperty(StringTable3.GetString(561457243), value, string.Empty);}
    }

    public string Stress
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561457200));}
        set
          {this.SetProperty(StringTable3.GetString(561457200), value, string.Empty);}
    }

    public string TableLayout
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561457402));}
        set
          {this.SetProperty(StringTable3.GetString(561457402), value, string.Empty);}
    }

    public string TextAlign
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394738));}
        set
          {this.SetProperty(StringTable3.GetString(561394738), value, string.Empty);}
    }

    public string TextDecoration
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394717));}
        set
          {this.SetProperty(StringTable3.GetString(561394717), value, string.Empty);}
    }

    public string TextIndent
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561388864));}
        set
          {this.SetProperty(StringTable3.GetString(561388864), value, string.Empty);}
    }

    public string TextShadow
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561457414));}
        set
          {this.SetProperty(StringTable3.GetString(561457414), value, string.Empty);}
    }

    public string TextTransform
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561440502));}
        set
          {this.SetProperty(StringTable3.GetString(561440502), value, string.Empty);}
    }

    public string Top
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561400875));}
        set
          {this.SetProperty(StringTable3.GetString(561400875), value, string.Empty);}
    }

    public string UnicodeBidi
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561457658));}
        set
          {this.SetProperty(StringTable3.GetString(561457658), value, string.Empty);}
    }

    public string VerticalAlign
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394935));}
        set
          {this.SetProperty(StringTable3.GetString(561394935), value, string.Empty);}
    }

    public string Visibility
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394882));}
        set
          {this.SetProperty(StringTable3.GetString(561394882), value, string.Empty);}
    }

    public string VoiceFamily
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561457607));}
        set
          {this.SetProperty(StringTable3.GetString(561457607), value, string.Empty);}
    }

    public string Volume
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561457616));}
        set
          {this.SetProperty(StringTable3.GetString(561457616), value, string.Empty);}
    }

    public string WhiteSpace
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394849));}
        set
          {this.SetProperty(StringTable3.GetString(561394849), value, string.Empty);}
    }

    public string Widows
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561439228));}
        set
          {this.SetProperty(StringTable3.GetString(561439228), value, string.Empty);}
    }

    public string Width
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394861));}
        set
          {this.SetProperty(StringTable3.GetString(561394861), value, string.Empty);}
    }

    public string WordSpacing
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394817));}
        set
          {this.SetProperty(StringTable3.GetString(561394817), value, string.Empty);}
    }

    public string ZIndex
    {
        get
          {return this.GetPropertyValue(StringTable3.GetString(561394867));}
        set
          {this.SetProperty(StringTable3.GetString(561394867), value, string.Empty);}
    }

    /// <summary>
    /// Passes the callback to the observer registry and returns its handle. It must be called
    /// before Dispose, since observers is null afterward.
    /// </summary>
    public System.IDisposable Subscribe(IProgressSink<StyleDeclaration> callback)
    {
        return this.observers.Subscribe(callback);
    }

    /// <summary>
    /// With disposing false, nothing happens. Otherwise the registry is disposed once, and the null
    /// check makes a second call skip that step. Both collections are emptied, and Flags is left as
    /// it is.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!disposing)
            return;
        if (this.observers != null)
        {
            this.observers.Dispose();
            this.observers = null;
        }
        this.properties.Clear();
        this.order.Clear();
    }

    public void Dispose()
    {
        // Always takes the disposing path.
        this.Dispose(true);
    }

    /// <summary>
    /// Yields each entry's value text by wrapping the dictionary's value enumerator. The sequence
    /// therefore follows dictionary order, not the order list.
    /// </summary>
    private sealed class StyleTextEnumerator : IEnumerator<string>, IDisposable, IEnumerator
    {
        private readonly IEnumerator<StyleEntry> inner;

        public StyleTextEnumerator(StyleDeclaration owner) {
            // The inner enumerator is created here. Under the standard Dictionary rules, changing
            // the declaration during iteration makes a later MoveNext throw
            // InvalidOperationException.
            this.inner = owner.properties.Values.GetEnumerator();
        }

        public void Dispose() {
            // Disposes the wrapped dictionary enumerator.
            this.inner.Dispose();
        }

        public bool MoveNext() {
            // Advances the wrapped dictionary enumerator.
            return this.inner.MoveNext();
        }

        public void Reset() {
            // Resets the wrapped dictionary enumerator.
            this.inner.Reset();
        }

        /// <summary>
        /// An entry with a null value yields an empty string rather than null.
        /// </summary>
        public string Current {
            get
            {
                CssValue value = this.inner.Current.GetValue();
                if (value != (CssValue)null)
                    return value.CSSText;
                return string.Empty;
            }
        }

        object IEnumerator.Current {
            // Returns the same text as the typed Current.
            get
              {return this.Current;}
        }
    }

    /// <summary>
    /// A FlagSet whose flag identifiers all come from one static table shared by every instance.
    /// </summary>
    internal sealed class ChangeFlags : FlagSet
    {
        /// <summary>
        /// Set only in the static constructor, from the result of registering its name in the
        /// table.
        /// </summary>
        public static readonly int InitialFlag;
        public static readonly int ReadOnlyFlag;
        public static readonly int DirtyFlag;
        public static readonly int SpecifiedFlag;
        /// <summary>
        /// The table that every ChangeFlags instance returns from GetFlagTable.
        /// </summary>
        protected static readonly FlagSet.FlagTable flagTable;

        /// <summary>
        /// Registers four table-string names and keeps whatever identifier Register returns for
        /// each. The table is stored only after all four are registered.
        /// </summary>
        static ChangeFlags()
        {
            FlagSet.FlagTable table = new FlagSet.FlagTable();
            StyleDeclaration.ChangeFlags.ReadOnlyFlag = table.Register(StringTable3.GetString(561156296));
            StyleDeclaration.ChangeFlags.SpecifiedFlag = table.Register(StringTable3.GetString(561156312));
            StyleDeclaration.ChangeFlags.DirtyFlag = table.Register(StringTable3.GetString(561156265));
            StyleDeclaration.ChangeFlags.InitialFlag = table.Register(StringTable3.GetString(561156281));
            StyleDeclaration.ChangeFlags.flagTable = table;
        }

        /// <summary>
        /// Every new flag set starts with InitialFlag, so the CopyFrom merge and the Set calls in
        /// StyleDeclaration add to that state.
        /// </summary>
        public ChangeFlags()
        {
            this.Set(StyleDeclaration.ChangeFlags.InitialFlag);
        }

        protected override FlagSet.FlagTable GetFlagTable() {
            // All instances share the single static table, so a flag identifier means the same
            // thing in every declaration.
            return StyleDeclaration.ChangeFlags.flagTable;
        }
    }

    /// <summary>
    /// Walks the dictionary's values just as StyleTextEnumerator does, but yields the entry
    /// objects. Changes made through them alter the declaration without any read-only check or
    /// notification.
    /// </summary>
    private sealed class DeclarationEnumerator : IEnumerator<StyleEntry>, IDisposable, IEnumerator
    {
        private readonly IEnumerator<StyleEntry> inner;

        public DeclarationEnumerator(StyleDeclaration owner) {
            // Enumeration follows the dictionary's order, not the order list.
            this.inner = owner.properties.Values.GetEnumerator();
        }

        public void Dispose() {
            this.inner.Dispose();
        }

        public bool MoveNext() {
            return this.inner.MoveNext();
        }

        public void Reset() {
            this.inner.Reset();
        }

        public StyleEntry Current {
            // Returns the stored entry object itself, not a copy.
            get
              {return this.inner.Current;}
        }

        object IEnumerator.Current {
            // Returns the same entry as the typed Current.
            get
              {return this.Current;}
        }
    }
}
