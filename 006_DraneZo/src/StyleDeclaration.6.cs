/*
 * Holds a set of CSS declarations keyed by integer property id, with a parallel list that records
 * the order in which ids were first added. Text enters through CSSText or SetProperty, which hand
 * a string to the parent member's ParseDeclarations and merge each resulting entry through Set.
 * Internal callers write entries directly by id with SetPropertyById, SetPropertyInternal and
 * SetDisplayValue. Reads map a name to an id through the parent and serialize the stored value.
 * The three public text mutators consult FrozenFlag before changing anything and notify subscribed
 * observers after a change, while the id-based setters and CopyFrom do neither.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// CSS style declaration.
/// Note: Conceptually, it's a list of property entries, but it's represented by a dictionary here for easier manipulation.
/// </summary>
internal class StyleDeclaration : StyleBase, ICssStyleDeclaration, IEnumerable<string>, IEnumerable, ICSSStyleProperties, IEnumerable<Attribute2>, System.IDisposable, IStyleHolder<StyleDeclaration>
{
    /// <summary>
    /// Owning member that supplies every name-to-id lookup, every id-to-name lookup and the
    /// ParseDeclarations parser. The constructor also reaches the engine through it.
    /// </summary>
    internal readonly Member _parent;

    /// <summary>
    /// Property ids in the order they were first stored. Set appends an id only when it is new, so
    /// replacing an entry keeps its position. The integer indexer reads this list, while Length and
    /// both enumerators use dict.
    /// </summary>
    private readonly List<int> ordered = new List<int>();
    /// <summary>
    /// Conceptually, a list of property entries, but it's represented by a dictionary here for easier manipulation.
    /// </summary>
    private Dictionary<int, Attribute2> dict = new Dictionary<int, Attribute2>();
    /// <summary>
    /// Observers registered through Subscribe. The CSSText setter, RemoveProperty and SetProperty
    /// notify them after a change. ReleaseResources disposes the list and sets the field to null.
    /// </summary>
    private ObserverList<StyleDeclaration> owners = new ObserverList<StyleDeclaration>();

    /// <summary>
    /// Per-instance flag set. FrozenFlag blocks the text mutators, SetPropertyInternal raises
    /// ActiveFlag, and construction raises InitialFlag.
    /// </summary>
    public readonly StyleFlags Flags = new StyleFlags();

    /// <summary>
    /// Requires a non-null parent that can reach a document and its engine. Both collections start
    /// empty.
    /// </summary>
    internal StyleDeclaration(Member parent)
    {
        // The engine's metrics counter is incremented once for every declaration constructed.
        parent.GetDocument().GetEngine().Metrics.Increment();

        this._parent = parent;
    }

    /// <summary>
    /// Display value captured by SetDisplayValue the first time it overwrites a result-only display
    /// entry. It stays null until then, and this class never resets it once set.
    /// </summary>
    public CssValueOperand OriginalDisplayValue { get; private set; }

    /// <summary>
    /// The serialized version of the CSS declarations.
    /// </summary>
    public string CSSText
    {
        get
        {
            // Serialization is delegated entirely to CssSerializer, using this declaration through
            // its ICssStyleDeclaration view.
            return CssSerializer.Serialize((ICssStyleDeclaration)this);
        }

        set
        {
            // The write guard is consulted before anything is cleared.
            if (this.Flags.IsSet(StyleFlags.FrozenFlag))
            {
                CssWriteGuard.ThrowModificationNotAllowed();
            }

            // Both collections are cleared before parsing. A null or empty value therefore leaves
            // the declaration empty, and an exception from the parser leaves it empty with no
            // notification sent.
            this.dict.Clear();
            this.ordered.Clear();

            if (!string.IsNullOrEmpty(value))
            {
                // The parser returns a separate declaration. Its entries are merged one by one
                // through Set, in that dictionary's enumeration order, so the order list is
                // rebuilt from scratch.
                foreach (var kvp in ((StyleDeclaration)this._parent.ParseDeclarations(value, null)).dict)
                {
                    this.Set(kvp.Value);
                }
            }

            // Observers are notified once per assignment, including an assignment that only
            // empties the declaration.
            this.owners.NotifyChanged(this);
        }
    }

    /// <summary>
    /// CSS length.
    /// </summary>
    public virtual int Length => this.dict.Count;

    /// <summary>
    /// Returns the property name at a position in first-insertion order, or an empty string when
    /// the position is unusable.
    /// </summary>
    public string this[int index]
    {
        get
        {
            // With three entries, index 3 fails because 3 - 1 < 3 and yields an empty string, as
            // does any negative index.
            if ((index < 0) || ((this.ordered.Count - 1) < index))
            {
                return string.Empty;
            }

            var prop = this.ordered[index];
            var value = this.FindProperty(prop);
            if (value == null)
            {
                return string.Empty;
            }
            // The id is mapped back to a name through the parent rather than taken from the text
            // originally set.
            return this._parent.GetPropertyName(value.GetPropertyId());
        }
    }

    /// <summary>
    /// CSS parent rule.
    /// </summary>
    public virtual CssRule ParentRule => null;

    /// <summary>
    /// Succeeds only for an entry marked result-only. An existing entry without that mark returns
    /// false with a null value, exactly like a missing one. In this class only SetPropertyInternal
    /// sets that mark.
    /// </summary>
    public bool TryGetValueById(int prop, out CssValueOperand value)
    {
        var pv = this.FindProperty(prop);

        if (pv != null)
        {
            if (pv.IsResultOnly())
            {
                value = pv.GetValue();
                return true;
            }
        }

        value = null;
        return false;
    }

    /// <summary>
    /// Tests the same condition as TryGetValueById, without returning the value.
    /// </summary>
    public bool HasSetFlag(int prop)
    {
        var pv = this.FindProperty(prop);

        return (pv != null) && pv.IsResultOnly();
    }

    /// <summary>
    /// Maps the name to an id through the parent, then serializes the stored value. A missing entry
    /// or a null value gives an empty string.
    /// </summary>
    public string GetPropertyValue(string name)
    {
        var prop = this._parent.FindProperty(name);
        var value = this.GetSpecifiedValue(prop);
        if (value == null)
        {
            return string.Empty;
        }

        var writer = new ValueWriter();
        // The entry is known to exist here because GetSpecifiedValue returned non-null. The writer
        // is enabled only for shorthand entries and is passed to CssSerializer as its document
        // options.
        writer.SetEnabled(this.dict[prop].IsShorthand());
        return CssSerializer.Serialize(value, (IDocumentOptions)writer);
    }

    /// <summary>
    /// Returns the stored value object itself rather than text. It is null when the name has no
    /// entry or the entry has no value.
    /// </summary>
    public CssValueOperand GetPropertyCssValue(string name)
    {
        return this.GetSpecifiedValue(this._parent.FindProperty(name));
    }

    public CssValueOperand GetSpecifiedValue(PropertyName name)
    {
        return this.GetSpecifiedValue(this._parent.FindProperty(name));
    }

    /// <summary>
    /// Id lookup that the name-based reads funnel into. Unlike TryGetValueById, it returns the
    /// value whether or not the entry is marked result-only.
    /// </summary>
    public virtual CssValueOperand GetSpecifiedValue(int prop)
    {
        var pv = this.FindProperty(prop);

        return (pv == null) ? null : pv.GetValue();
    }

    /// <summary>
    /// Removes one entry by name and returns the CSSText its value had. It returns an empty string
    /// when nothing matched or the value was null.
    /// </summary>
    public string RemoveProperty(string name)
    {
        if (this.Flags.IsSet(StyleFlags.FrozenFlag))
        {
            CssWriteGuard.ThrowModificationNotAllowed();
        }

        var pv = this.FindProperty(name);
        if (pv == null)
        {
            // Nothing changed, so no observer is notified on this path.
            return string.Empty;
        }

        // The value is read before the entry is dropped, because afterward the lookup would return
        // null.
        var value = this.GetSpecifiedValue(pv.GetPropertyId());
        this.dict.Remove(pv.GetPropertyId());
        // The id is dropped from both collections so that the indexer and Length stay in step.
        this.ordered.Remove(pv.GetPropertyId());
        this.owners.NotifyChanged(this);
        return (value == null) ? string.Empty : value.CSSText;
    }

    /// <summary>
    /// Returns a fixed string from the string table when the entry is marked important. Otherwise
    /// it returns an empty string, including when the name is unknown.
    /// </summary>
    public string GetPropertyPriority(string name)
    {
        var pv = this.FindProperty(name);

        if (pv == null || pv.IsImportant() == false)
            return string.Empty;
        return StringTable.GetString(-566319350);
    }

    /// <summary>
    /// Sets the value of a CSS property.
    /// </summary>
    /// <param name="name">Property name</param>
    /// <param name="value">Property CSSText</param>
    public void SetProperty(string name, string value)
    {
        this.SetProperty(name, value, string.Empty);
    }

    /// <summary>
    /// Builds declaration text from name, value and priority, parses it and merges the result.
    /// Unknown names and unrecognised priorities are ignored without error or notification, and an
    /// empty value removes the property instead.
    /// </summary>
    public void SetProperty(string name, string value, string priority)
    {
        if (this.Flags.IsSet(StyleFlags.FrozenFlag))
        {
            CssWriteGuard.ThrowModificationNotAllowed();
        }

        // Only the lookup uses the lower-cased name. The text built for the parser below keeps the
        // caller's original spelling.
        var prop = name.ToLower(Culture.Invariant);

        // A return of -1 from the parent marks an unknown name, and the call then does nothing.
        if (this._parent.FindProperty(prop) == -1)
        {
            return;
        }

        // Empty string removes the property.
        if (string.IsNullOrEmpty(value))
        {
            // RemoveProperty does its own frozen check and notification, so returning here avoids
            // a second notification.
            this.RemoveProperty(prop);
            return;
        }

        // Priority has three outcomes. An empty priority adds nothing. The table string, matched
        // case-insensitively, gets another table string prefixed. Anything else abandons the call
        // before parsing.
        if (string.IsNullOrEmpty(priority))
        {
            priority = string.Empty;
        }
        else if (string.Equals(priority, StringTable.GetString(-566319350), System.StringComparison.OrdinalIgnoreCase))
        {
            priority = StringTable.GetString(-566319334) + priority;
        }
        else
        {
            return;
        }

        // The three parts are formatted into one string, so validation happens in the parent's
        // parser. Each parsed entry replaces the entry with the same id here, and new ids are
        // appended to the order list.
        var css = string.Format(StringTable.GetString(-566319326), name, value, priority);
        foreach (var workItem in ((StyleDeclaration)this._parent.ParseDeclarations(css, null)).dict)
        {
            this.Set(workItem.Value);
        }

        // Observers are notified once, whether the parser returned one entry, several or none.
        this.owners.NotifyChanged(this);
    }

    /// <summary>
    /// The name-based lookups resolve the id through the parent first and then use the id lookup
    /// below.
    /// </summary>
    internal Attribute2 FindProperty(PropertyName name)
    {
        var prop = this._parent.FindProperty(name);

        return this.FindProperty(prop);
    }

    internal Attribute2 FindProperty(string name)
    {
        var prop = this._parent.FindProperty(name);

        return this.FindProperty(prop);
    }

    /// <summary>
    /// Returns null rather than throwing for an id with no entry, such as the -1 the parent gives
    /// for an unknown name.
    /// </summary>
    internal virtual Attribute2 FindProperty(int prop)
    {
        if (this.dict.ContainsKey(prop))
        {
            return this.dict[prop];
        }

        return null;
    }

    /// <summary>
    /// Returns the existing entry for the id, or inserts a fresh one. A new entry is appended to
    /// the order list, so the first write by id fixes its position.
    /// </summary>
    internal Attribute2 GetOrCreateProperty(int prop)
    {
        var pv = this.FindProperty(prop);

        if (pv == null)
        {
            var value = new Attribute2(prop);

            pv = value;
            // The entry is stored before any value is written to it; callers then fill it in place
            // through the returned reference.
            this.Set(value);
        }

        return pv;
    }

    /// <summary>
    /// Forwards with complete set to false.
    /// </summary>
    public void SetPropertyById(int prop, CssValueOperand value, bool important)
    {
        this.SetPropertyById(prop, value, important, false);
    }

    /// <summary>
    /// Writes value, importance and completeness onto the entry in place. There is no frozen check
    /// and no observer notification.
    /// </summary>
    public void SetPropertyById(int prop, CssValueOperand value, bool important, bool complete)
    {
        var pv = this.GetOrCreateProperty(prop);
        pv.SetValue(value);
        pv.SetImportant(important);
        pv.SetComplete(complete);
    }

    /// <summary>
    /// Resolves the name to an id through the parent and forwards to the id overload.
    /// </summary>
    public void SetPropertyInternal(string name, CssValueOperand propValue, System.Nullable<bool> important)
    {
        this.SetPropertyInternal(this._parent.FindProperty(name), propValue, important);
    }

    public void SetPropertyInternal(int prop, CssValueOperand propValue, System.Nullable<bool> important)
    {
        // Raises ActiveFlag on the whole declaration, whichever property is written.
        this.Flags.Set(StyleFlags.ActiveFlag);

        var pv = this.GetOrCreateProperty(prop);
        // The result-only mark is what makes TryGetValueById and HasSetFlag report this entry.
        pv.SetResultOnly(true);
        pv.SetValue(propValue);

        // A null important leaves the entry's existing importance unchanged, so a fresh entry
        // keeps Attribute2's initial importance.
        if (important.HasValue)
        {
            pv.SetImportant(important.Value);
        }
    }

    /// <summary>
    /// Overwrites the raw value of an entry. For the display property only, it first remembers the
    /// value the entry held.
    /// </summary>
    public void SetDisplayValue(int prop, CssValueOperand propValue)
    {
        var pv = this.GetOrCreateProperty(prop);

        // The name compared here is the same table string that the Display accessor uses.
        if (pv.GetPropertyId() == this._parent.FindProperty(StringTable.GetString(-566623342)))
        {
            // A value is captured only when the entry already holds a result-only value and
            // nothing has been captured yet, so later calls keep the first captured value.
            if (pv.IsResultOnly() && this.OriginalDisplayValue == null)
            {
                this.OriginalDisplayValue = pv.GetValue();
            }
        }

        // The raw value is written after the capture check, so the captured value is the one held
        // before this call.
        pv.SetRawValue(propValue);
    }

    /// <summary>
    /// Single insertion point for entries. The dictionary always keeps the latest entry for an id.
    /// Storing a, b and then a again leaves the order list as a, b, with the second a in the
    /// dictionary.
    /// </summary>
    private void Set(Attribute2 val)
    {
        // Keep the original order.
        if (!this.dict.ContainsKey(val.GetPropertyId()))
        {
            this.ordered.Add(val.GetPropertyId());
        }

        this.dict[val.GetPropertyId()] = val;
    }

    /// <summary>
    /// Empties both collections without a frozen check or a notification.
    /// </summary>
    protected void ClearAll()
    {
        this.dict.Clear();
        this.ordered.Clear();
    }

    /// <summary>
    /// Replaces this declaration's entries with clones of the other's, so the two declarations hold
    /// separate entry objects, then passes the other's flags to Flags.Set.
    /// </summary>
    public void CopyFrom(StyleDeclaration other)
    {
        // Clear existing
        this.ClearAll();

        // Copy over entries
        foreach (var workItem in other.dict.Values)
        {
            // Entries are re-added in the order the source dictionary enumerates them. This path
            // neither checks FrozenFlag nor notifies observers.
            this.Set(workItem.Clone());
        }

        this.Flags.Set(other.Flags);
    }

    /// <summary>
    /// Yields the serialized text of each stored value, in dictionary order rather than the order
    /// list that the indexer uses.
    /// </summary>
    public IEnumerator<string> GetEnumerator()
    {
        return new ValueEnumerator(this);
    }

    /// <summary>
    /// Explicit implementation that yields the stored entry objects themselves.
    /// </summary>
    IEnumerator<Attribute2> IEnumerable<Attribute2>.GetEnumerator()
    {
        return new PropertyEnumerator(this);
    }

    /// <summary>
    /// The non-generic view returns the string enumerator.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }

    /// <summary>
    /// Reports ICssStyleDeclaration as the interface type for this style object.
    /// </summary>
    public override System.Type GetStyleInterfaceType()
    {
        return typeof(ICssStyleDeclaration);
    }

    /// <summary>
    /// Every named accessor follows this pattern. The getter reads through GetPropertyValue, and
    /// the setter calls SetProperty with an empty priority. Each setter therefore gets the frozen
    /// check, case-insensitive lookup, silent ignoring of unknown names, removal on an empty value
    /// and observer notification.
    /// </summary>
    public string Azimuth
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566579026)); }
        set { this.SetProperty(StringTable.GetString(-566579026), value, string.Empty); }
    }
    public string Background
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566553152)); }
        set { this.SetProperty(StringTable.GetString(-566553152), value, string.Empty); }
    }
    public string BackgroundAttachment
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566578988)); }
        set { this.SetProperty(StringTable.GetString(-566578988), value, string.Empty); }
    }
    public string BackgroundColor
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566624093)); }
        set { this.SetProperty(StringTable.GetString(-566624093), value, string.Empty); }
    }
    public string BackgroundImage
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566624070)); }
        set { this.SetProperty(StringTable.GetString(-566624070), value, string.Empty); }
    }
    public string BackgroundPosition
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566578968)); }
        set { this.SetProperty(StringTable.GetString(-566578968), value, string.Empty); }
    }
    public string BackgroundRepeat
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566579012)); }
        set { this.SetProperty(StringTable.GetString(-566579012), value, string.Empty); }
    }
    public string Border
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566588688)); }
        set { this.SetProperty(StringTable.GetString(-566588688), value, string.Empty); }
    }
    public string BorderCollapse
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566624047)); }
        set { this.SetProperty(StringTable.GetString(-566624047), value, string.Empty); }
    }
    public string BorderColor
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566624017)); }
        set { this.SetProperty(StringTable.GetString(-566624017), value, string.Empty); }
    }
    public string BorderSpacing
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566577996)); }
        set { this.SetProperty(StringTable.GetString(-566577996), value, string.Empty); }
    }
    public string BorderStyle
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566624006)); }
        set { this.SetProperty(StringTable.GetString(-566624006), value, string.Empty); }
    }
    public string BorderTop
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623456)); }
        set { this.SetProperty(StringTable.GetString(-566623456), value, string.Empty); }
    }
    public string BorderRight
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623439)); }
        set { this.SetProperty(StringTable.GetString(-566623439), value, string.Empty); }
    }
    public string BorderBottom
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623412)); }
        set { this.SetProperty(StringTable.GetString(-566623412), value, string.Empty); }
    }
    public string BorderLeft
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623400)); }
        set { this.SetProperty(StringTable.GetString(-566623400), value, string.Empty); }
    }
    public string BorderTopColor
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566589617)); }
        set { this.SetProperty(StringTable.GetString(-566589617), value, string.Empty); }
    }
    public string BorderRightColor
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566589667)); }
        set { this.SetProperty(StringTable.GetString(-566589667), value, string.Empty); }
    }
    public string BorderBottomColor
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566590252)); }
        set { this.SetProperty(StringTable.GetString(-566590252), value, string.Empty); }
    }
    public string BorderLeftColor
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566589691)); }
        set { this.SetProperty(StringTable.GetString(-566589691), value, string.Empty); }
    }
    public string BorderTopStyle
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566589932)); }
        set { this.SetProperty(StringTable.GetString(-566589932), value, string.Empty); }
    }
    public string BorderRightStyle
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566589478)); }
        set { this.SetProperty(StringTable.GetString(-566589478), value, string.Empty); }
    }
    public string BorderBottomStyle
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566589551)); }
        set { this.SetProperty(StringTable.GetString(-566589551), value, string.Empty); }
    }
    public string BorderLeftStyle
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566589502)); }
        set { this.SetProperty(StringTable.GetString(-566589502), value, string.Empty); }
    }
    public string BorderTopWidth
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566589743)); }
        set { this.SetProperty(StringTable.GetString(-566589743), value, string.Empty); }
    }
    public string BorderRightWidth
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566589785)); }
        set { this.SetProperty(StringTable.GetString(-566589785), value, string.Empty); }
    }
    public string BorderBottomWidth
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566589858)); }
        set { this.SetProperty(StringTable.GetString(-566589858), value, string.Empty); }
    }
    public string BorderLeftWidth
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566589809)); }
        set { this.SetProperty(StringTable.GetString(-566589809), value, string.Empty); }
    }
    public string BorderWidth
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623467)); }
        set { this.SetProperty(StringTable.GetString(-566623467), value, string.Empty); }
    }
    public string Bottom
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566613183)); }
        set { this.SetProperty(StringTable.GetString(-566613183), value, string.Empty); }
    }
    public string CaptionSide
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566588827)); }
        set { this.SetProperty(StringTable.GetString(-566588827), value, string.Empty); }
    }
    public string Clear
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566613954)); }
        set { this.SetProperty(StringTable.GetString(-566613954), value, string.Empty); }
    }
    public string Clip
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623382)); }
        set { this.SetProperty(StringTable.GetString(-566623382), value, string.Empty); }
    }
    public string Color
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566595378)); }
        set { this.SetProperty(StringTable.GetString(-566595378), value, string.Empty); }
    }
    public string Content
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623893)); }
        set { this.SetProperty(StringTable.GetString(-566623893), value, string.Empty); }
    }
    public string CounterIncrement
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566319299)); }
        set { this.SetProperty(StringTable.GetString(-566319299), value, string.Empty); }
    }
    public string CounterReset
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566345007)); }
        set { this.SetProperty(StringTable.GetString(-566345007), value, string.Empty); }
    }
    public string Cue
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566553408)); }
        set { this.SetProperty(StringTable.GetString(-566553408), value, string.Empty); }
    }
    public string CueAfter
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566553398)); }
        set { this.SetProperty(StringTable.GetString(-566553398), value, string.Empty); }
    }
    public string CueBefore
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566553382)); }
        set { this.SetProperty(StringTable.GetString(-566553382), value, string.Empty); }
    }
    public string Cursor
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623363)); }
        set { this.SetProperty(StringTable.GetString(-566623363), value, string.Empty); }
    }
    public string Direction
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623358)); }
        set { this.SetProperty(StringTable.GetString(-566623358), value, string.Empty); }
    }
    /// <summary>
    /// Shares its table string with SetDisplayValue. Writing here through SetProperty replaces the
    /// display entry but leaves OriginalDisplayValue as it was.
    /// </summary>
    public string Display
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623342)); }
        set { this.SetProperty(StringTable.GetString(-566623342), value, string.Empty); }
    }
    public string Elevation
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566527758)); }
        set { this.SetProperty(StringTable.GetString(-566527758), value, string.Empty); }
    }
    public string EmptyCells
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566527208)); }
        set { this.SetProperty(StringTable.GetString(-566527208), value, string.Empty); }
    }
    public string Float
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566588529)); }
        set { this.SetProperty(StringTable.GetString(-566588529), value, string.Empty); }
    }
    public string Font
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566595016)); }
        set { this.SetProperty(StringTable.GetString(-566595016), value, string.Empty); }
    }
    public string FontFamily
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623307)); }
        set { this.SetProperty(StringTable.GetString(-566623307), value, string.Empty); }
    }
    public string FontSize
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623289)); }
        set { this.SetProperty(StringTable.GetString(-566623289), value, string.Empty); }
    }
    public string FontSizeAdjust
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566590334)); }
        set { this.SetProperty(StringTable.GetString(-566590334), value, string.Empty); }
    }
    public string FontStretch
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566552780)); }
        set { this.SetProperty(StringTable.GetString(-566552780), value, string.Empty); }
    }
    public string FontStyle
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623273)); }
        set { this.SetProperty(StringTable.GetString(-566623273), value, string.Empty); }
    }
    public string FontVariant
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623264)); }
        set { this.SetProperty(StringTable.GetString(-566623264), value, string.Empty); }
    }
    public string FontWeight
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623245)); }
        set { this.SetProperty(StringTable.GetString(-566623245), value, string.Empty); }
    }
    public string Height
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623731)); }
        set { this.SetProperty(StringTable.GetString(-566623731), value, string.Empty); }
    }
    public string Left
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623726)); }
        set { this.SetProperty(StringTable.GetString(-566623726), value, string.Empty); }
    }
    public string LetterSpacing
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623204)); }
        set { this.SetProperty(StringTable.GetString(-566623204), value, string.Empty); }
    }
    public string LineHeight
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623707)); }
        set { this.SetProperty(StringTable.GetString(-566623707), value, string.Empty); }
    }
    public string ListStyle
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566319275)); }
        set { this.SetProperty(StringTable.GetString(-566319275), value, string.Empty); }
    }
    public string ListStyleImage
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623689)); }
        set { this.SetProperty(StringTable.GetString(-566623689), value, string.Empty); }
    }
    public string ListStylePosition
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566319258)); }
        set { this.SetProperty(StringTable.GetString(-566319258), value, string.Empty); }
    }
    public string ListStyleType
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623666)); }
        set { this.SetProperty(StringTable.GetString(-566623666), value, string.Empty); }
    }
    public string Margin
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623644)); }
        set { this.SetProperty(StringTable.GetString(-566623644), value, string.Empty); }
    }
    public string MarginTop
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623582)); }
        set { this.SetProperty(StringTable.GetString(-566623582), value, string.Empty); }
    }
    public string MarginRight
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623593)); }
        set { this.SetProperty(StringTable.GetString(-566623593), value, string.Empty); }
    }
    public string MarginBottom
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623639)); }
        set { this.SetProperty(StringTable.GetString(-566623639), value, string.Empty); }
    }
    public string MarginLeft
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623611)); }
        set { this.SetProperty(StringTable.GetString(-566623611), value, string.Empty); }
    }
    public string MarkerOffset
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566319240)); }
        set { this.SetProperty(StringTable.GetString(-566319240), value, string.Empty); }
    }
    public string Marks
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566330891)); }
        set { this.SetProperty(StringTable.GetString(-566330891), value, string.Empty); }
    }
    public string MaxHeight
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566552078)); }
        set { this.SetProperty(StringTable.GetString(-566552078), value, string.Empty); }
    }
    public string MaxWidth
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623565)); }
        set { this.SetProperty(StringTable.GetString(-566623565), value, string.Empty); }
    }
    public string MinHeight
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566552418)); }
        set { this.SetProperty(StringTable.GetString(-566552418), value, string.Empty); }
    }
    public string MinWidth
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566552401)); }
        set { this.SetProperty(StringTable.GetString(-566552401), value, string.Empty); }
    }
    public string Orphans
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566570856)); }
        set { this.SetProperty(StringTable.GetString(-566570856), value, string.Empty); }
    }
    public string Outline
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566568575)); }
        set { this.SetProperty(StringTable.GetString(-566568575), value, string.Empty); }
    }
    public string OutlineColor
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566319212)); }
        set { this.SetProperty(StringTable.GetString(-566319212), value, string.Empty); }
    }
    public string OutlineStyle
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566319200)); }
        set { this.SetProperty(StringTable.GetString(-566319200), value, string.Empty); }
    }
    public string OutlineWidth
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566319172)); }
        set { this.SetProperty(StringTable.GetString(-566319172), value, string.Empty); }
    }
    public string Overflow
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623507)); }
        set { this.SetProperty(StringTable.GetString(-566623507), value, string.Empty); }
    }
    public string Padding
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623492)); }
        set { this.SetProperty(StringTable.GetString(-566623492), value, string.Empty); }
    }
    public string PaddingTop
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566622906)); }
        set { this.SetProperty(StringTable.GetString(-566622906), value, string.Empty); }
    }
    public string PaddingRight
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566622934)); }
        set { this.SetProperty(StringTable.GetString(-566622934), value, string.Empty); }
    }
    public string PaddingBottom
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566622974)); }
        set { this.SetProperty(StringTable.GetString(-566622974), value, string.Empty); }
    }
    public string PaddingLeft
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566622945)); }
        set { this.SetProperty(StringTable.GetString(-566622945), value, string.Empty); }
    }
    public string Page
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566613744)); }
        set { this.SetProperty(StringTable.GetString(-566613744), value, string.Empty); }
    }
    public string PageBreakAfter
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566551757)); }
        set { this.SetProperty(StringTable.GetString(-566551757), value, string.Empty); }
    }
    public string PageBreakBefore
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566551734)); }
        set { this.SetProperty(StringTable.GetString(-566551734), value, string.Empty); }
    }
    public string PageBreakInside
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566551710)); }
        set { this.SetProperty(StringTable.GetString(-566551710), value, string.Empty); }
    }
    public string Pause
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566551629)); }
        set { this.SetProperty(StringTable.GetString(-566551629), value, string.Empty); }
    }
    public string PauseAfter
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566551609)); }
        set { this.SetProperty(StringTable.GetString(-566551609), value, string.Empty); }
    }
    public string PauseBefore
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566551599)); }
        set { this.SetProperty(StringTable.GetString(-566551599), value, string.Empty); }
    }
    public string Pitch
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566613493)); }
        set { this.SetProperty(StringTable.GetString(-566613493), value, string.Empty); }
    }
    public string PitchRange
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566551572)); }
        set { this.SetProperty(StringTable.GetString(-566551572), value, string.Empty); }
    }
    public string PlayDuring
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566551554)); }
        set { this.SetProperty(StringTable.GetString(-566551554), value, string.Empty); }
    }
    public string Position
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566622867)); }
        set { this.SetProperty(StringTable.GetString(-566622867), value, string.Empty); }
    }
    public string Quotes
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566330582)); }
        set { this.SetProperty(StringTable.GetString(-566330582), value, string.Empty); }
    }
    public string Richness
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566551288)); }
        set { this.SetProperty(StringTable.GetString(-566551288), value, string.Empty); }
    }
    public string Right
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566613162)); }
        set { this.SetProperty(StringTable.GetString(-566613162), value, string.Empty); }
    }
    public string Size
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566616042)); }
        set { this.SetProperty(StringTable.GetString(-566616042), value, string.Empty); }
    }
    public string Speak
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566551148)); }
        set { this.SetProperty(StringTable.GetString(-566551148), value, string.Empty); }
    }
    public string SpeakHeader
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566551144)); }
        set { this.SetProperty(StringTable.GetString(-566551144), value, string.Empty); }
    }
    public string SpeakNumeral
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566551125)); }
        set { this.SetProperty(StringTable.GetString(-566551125), value, string.Empty); }
    }
    public string SpeakPunctuation
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566551097)); }
        set { this.SetProperty(StringTable.GetString(-566551097), value, string.Empty); }
    }
    public string SpeechRate
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566551073)); }
        set { this.SetProperty(StringTable.GetString(-566551073), value, string.Empty); }
    }
    public string Stress
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566551546)); }
        set { this.SetProperty(StringTable.GetString(-566551546), value, string.Empty); }
    }
    public string TableLayout
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566551496)); }
        set { this.SetProperty(StringTable.GetString(-566551496), value, string.Empty); }
    }
    public string TextAlign
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566622852)); }
        set { this.SetProperty(StringTable.GetString(-566622852), value, string.Empty); }
    }
    public string TextDecoration
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566622835)); }
        set { this.SetProperty(StringTable.GetString(-566622835), value, string.Empty); }
    }
    public string TextIndent
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566612926)); }
        set { this.SetProperty(StringTable.GetString(-566612926), value, string.Empty); }
    }
    public string TextShadow
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566550764)); }
        set { this.SetProperty(StringTable.GetString(-566550764), value, string.Empty); }
    }
    public string TextTransform
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566569040)); }
        set { this.SetProperty(StringTable.GetString(-566569040), value, string.Empty); }
    }
    public string Top
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566592157)); }
        set { this.SetProperty(StringTable.GetString(-566592157), value, string.Empty); }
    }
    public string UnicodeBidi
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566550728)); }
        set { this.SetProperty(StringTable.GetString(-566550728), value, string.Empty); }
    }
    public string VerticalAlign
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566622793)); }
        set { this.SetProperty(StringTable.GetString(-566622793), value, string.Empty); }
    }
    public string Visibility
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566622772)); }
        set { this.SetProperty(StringTable.GetString(-566622772), value, string.Empty); }
    }
    public string VoiceFamily
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566550709)); }
        set { this.SetProperty(StringTable.GetString(-566550709), value, string.Empty); }
    }
    public string Volume
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566550682)); }
        set { this.SetProperty(StringTable.GetString(-566550682), value, string.Empty); }
    }
    public string WhiteSpace
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566622751)); }
        set { this.SetProperty(StringTable.GetString(-566622751), value, string.Empty); }
    }
    public string Widows
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566570834)); }
        set { this.SetProperty(StringTable.GetString(-566570834), value, string.Empty); }
    }
    public string Width
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566622755)); }
        set { this.SetProperty(StringTable.GetString(-566622755), value, string.Empty); }
    }
    public string WordSpacing
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566623231)); }
        set { this.SetProperty(StringTable.GetString(-566623231), value, string.Empty); }
    }
    public string ZIndex
    {
        get { return this.GetPropertyValue(StringTable.GetString(-566622733)); }
        set { this.SetProperty(StringTable.GetString(-566622733), value, string.Empty); }
    }

    /// <summary>
    /// Register an observer that gets informed when a property value of
    /// this object gets modified. Returned object can be used to unregister the
    /// observer.
    /// </summary>
    /// <param name="observer">Observer</param>
    /// <returns>IDisposable that can be used to unregister the observer</returns>
    public System.IDisposable Subscribe(IObserver<StyleDeclaration> observer)
    {
        // Must be called before Dispose, which sets the observer list to null.
        return this.owners.Subscribe(observer);
    }

    /// <summary>
    /// Releases nothing when disposing is false.
    /// </summary>
    protected virtual void ReleaseResources(bool disposing)
    {
        if (disposing)
        {
            // The null check and reset let Dispose run more than once; later calls only clear the
            // already empty collections.
            if (this.owners != null)
            {
                this.owners.Dispose();
                this.owners = null;
            }

            this.dict.Clear();
            this.ordered.Clear();
        }
    }

    public void Dispose()
    {
        // Always passes true, so observers and entries are released.
        this.ReleaseResources(true);
    }

    /// <summary>
    /// Flag ids shared by every declaration. The ids come from one static FlagTable, and each
    /// instance records its own set of them.
    /// </summary>
    internal sealed class StyleFlags : FlagsBase
    {
        public static readonly int InitialFlag;
        public static readonly int FrozenFlag;
        public static readonly int ReadOnlyFlag;
        public static readonly int ActiveFlag;
        protected static readonly FlagTable FlagRegistry;

        /// <summary>
        /// Registers four names in a fixed order. The first three ids go to FrozenFlag, ActiveFlag
        /// and ReadOnlyFlag in that order, and the fourth goes to InitialFlag. Changing the
        /// registration order changes which id each field holds.
        /// </summary>
        static StyleFlags()
        {
            var names = new FlagTable();
            var id1 = names.Register(StringTable.GetString(-566319915));
            var id2 = names.Register(StringTable.GetString(-566319899));
            var id3 = names.Register(StringTable.GetString(-566319884));
            InitialFlag = names.Register(StringTable.GetString(-566319356));
            FlagRegistry = names;
            FrozenFlag = id1;
            ActiveFlag = id2;
            ReadOnlyFlag = id3;
        }

        public StyleFlags()
        {
            // Every new flag set starts with InitialFlag raised.
            this.Set(InitialFlag);
        }

        protected override FlagTable GetFlagTable()
        {
            // All instances resolve flag ids against the one static registry.
            return FlagRegistry;
        }
    }

    /// <summary>
    /// Adapts the dictionary's value enumerator to strings. It reads the live dictionary, so
    /// changing the declaration while enumerating fails, as it does for any Dictionary enumerator.
    /// </summary>
    private sealed class ValueEnumerator : IEnumerator<string>, IEnumerator, System.IDisposable
    {
        private readonly IEnumerator<Attribute2> enumerable;

        public ValueEnumerator(StyleDeclaration property)
        {
            this.enumerable = property.dict.Values.GetEnumerator();
        }

        public void Dispose()
        {
            this.enumerable.Dispose();
        }

        public bool MoveNext()
        {
            return this.enumerable.MoveNext();
        }

        public void Reset()
        {
            this.enumerable.Reset();
        }

        public string Current
        {
            get
            {
                // A null value yields an empty string instead of null.
                var value = this.enumerable.Current.GetValue();

                if (value != null)
                {
                    return value.CSSText;
                }

                return string.Empty;
            }
        }

        object IEnumerator.Current
        {
            get
            {
                return this.Current;
            }
        }
    }

    /// <summary>
    /// Same adaptation as ValueEnumerator, but it hands out the stored entries themselves. Changes
    /// made to them therefore affect this declaration directly.
    /// </summary>
    private sealed class PropertyEnumerator : IEnumerator<Attribute2>, IEnumerator, System.IDisposable
    {
        private readonly IEnumerator<Attribute2> _enumerable;

        public PropertyEnumerator(StyleDeclaration property)
        {
            this._enumerable = property.dict.Values.GetEnumerator();
        }

        public void Dispose()
        {
            this._enumerable.Dispose();
        }

        public bool MoveNext()
        {
            return this._enumerable.MoveNext();
        }

        public void Reset()
        {
            this._enumerable.Reset();
        }

        public Attribute2 Current
        {
            get
            {
                return this._enumerable.Current;
            }
        }

        object IEnumerator.Current
        {
            get
            {
                return this.Current;
            }
        }
    }
}
