/*
 * Keeps a set of CSS property entries keyed by the numeric property id that the owning stylesheet
 * maps to and from property names. The string-based setters (CSSText, the string SetProperty
 * overloads and the named accessors) build declaration text, have the stylesheet parse it into a
 * temporary declaration, merge the parsed entries here and then notify subscribers. The id-based
 * setters write entries directly and send no notification. A dictionary holds the entries, and a
 * parallel list records the order in which ids were first added, which the indexer uses. A
 * read-only flag is checked by the string mutators, and Dispose releases the subscribers and
 * empties the store.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Represents a css style declaration.    
/// </summary>
internal class CssStyleDeclaration : CssObject, ICssStyleDeclaration, IEnumerable<string>, ICssStyleProperties, IEnumerable<CSSPropertyItem>, IDisposable, ISubscriber<CssStyleDeclaration>
{
    /// <summary>
    /// Owning stylesheet. Every name-to-id and id-to-name translation goes through it, and so does
    /// every parse of declaration text, so it must be non-null for the instance to work.
    /// </summary>
    internal readonly CSSStyleSheet _stylesheet;

    /// <summary>
    /// Backing store for OriginalDisplayValue. SetRawValue writes it only while it is still null,
    /// so it keeps the first value it captured.
    /// </summary>
    private CSSValue _displayValue;

    /// <summary>
    /// Property ids in first-insertion order. The private SetProperty keeps the invariant that each
    /// key of _properties appears here exactly once, which makes the indexer consistent with
    /// Length.
    /// </summary>
    private readonly List<int> _propertiesOrder = new List<int>();

    /// <summary>
    /// Entries keyed by property id. At most one entry exists per id, so setting a property again
    /// replaces its entry rather than adding another.
    /// </summary>
    private Dictionary<int, CSSPropertyItem> _properties = new Dictionary<int, CSSPropertyItem>();

    /// <summary>
    /// Subscribers told about changes made through CSSText, the string SetProperty overloads and
    /// RemoveProperty. Dispose2 sets this to null.
    /// </summary>
    private SubscriberList<CssStyleDeclaration> _observers = new SubscriberList<CssStyleDeclaration>();

    /// <summary>
    /// Per-instance flags. The read-only bit blocks string mutations, and SetPriorityValue raises
    /// the update bit.
    /// </summary>
    public readonly StyleOptions Flags = new StyleOptions();

    /// <summary>
    /// Initializes a new instance of the <see cref="CssStyleDeclaration"/> class.
    /// </summary>    
    internal CssStyleDeclaration(CSSStyleSheet parentStyleSheet)
    {
        // Records the declaration in the document context's metrics before storing the stylesheet.
        // Because of this, a null parentStyleSheet fails here rather than on a later call.
        parentStyleSheet.GetOwnerDocument().GetContext().Metrics.AddStyleDeclaration();

        _stylesheet = parentStyleSheet;
    }

    /// <summary>
    /// Gets the display value that was set before the first raw display value replaced it.
    /// </summary>
    public CSSValue OriginalDisplayValue
    {
        // Null until SetRawValue first replaces a display entry that already held a value.
        get { return _displayValue; }
        private set { _displayValue = value; }
    }

    /// <summary>
    /// Represents the css text associated with the declaration. This is a read-write property.
    /// </summary>    
    public string CSSText
    {
        get
        {
            // Text is generated from the current entries on every read. Nothing is cached.
            return CSSUtils.GetCSSText((ICssStyleDeclaration)this);
        }
        set
        {
            // The read-only check comes first, so a read-only declaration reports an error before
            // any entry is cleared.
            if (Flags.IsSet(StyleOptions.ReadOnlyFlag))
            {
                ErrorHelper.InternalError();
            }

            // Both collections are emptied together to keep the order list in step with the
            // dictionary. A null or empty value therefore leaves the declaration empty.
            _properties.Clear();
            _propertiesOrder.Clear();

            if (!string.IsNullOrEmpty(value))
            {
                // The stylesheet parses the text into a temporary declaration, and its entries are
                // adopted here directly rather than cloned as CopyFrom does. New ids go to the end
                // of the order in the temporary dictionary's enumeration order.
                foreach (var property in ((CssStyleDeclaration)_stylesheet.CreateCSSStyleDeclaration(value, null))._properties)
                {
                    CSSPropertyItem cssPropertyItem = property.Value;

                    SetProperty(cssPropertyItem);
                }
            }

            // Subscribers are notified even when the new text was empty or produced no entries.
            _observers.OnNext(this);
        }
    }

    /// <summary>
    /// Gets the property count.
    /// </summary>
    /// <value>The property count.</value>
    public virtual int Length
    {
        // Counts dictionary entries. Because of the one-to-one invariant with _propertiesOrder,
        // this equals the number of valid indexer positions.
        get { return _properties.Count; }
    }

    /// <summary>
    /// Gets the name of the property at the given index.
    /// </summary>
    /// <param name="index">The 0-based index of the property.</param>
    public string this[int index]
    {
        get
        {
            // Any index outside 0..Count-1 yields an empty string instead of throwing. For
            // example, with two entries, this[2] and this[-1] both return empty.
            if (index < 0 || (_propertiesOrder.Count - 1) < index)
            {
                return string.Empty;
            }

            // Position follows first insertion. If ids 7 then 3 were added and id 7 was later set
            // again, this[0] is still the name for id 7.
            int cssPropertyID = _propertiesOrder[index];
            CSSPropertyItem cssProperty = FindEntry(cssPropertyID);
            return (cssProperty == null) ? string.Empty : _stylesheet.GetPropertyName(cssProperty.GetPropertyID());
        }
    }

    /// <summary>
    /// Gets the CSS/parent rule.
    /// </summary>
    public virtual ICssRule ParentRule
    {
        // This class never reports a parent rule. The property is virtual, so a derived
        // declaration can supply one.
        get { return null; }
    }

    /// <summary>
    /// Unlike GetValue, an entry whose HasValue is false counts as missing here, and value is set
    /// to null.
    /// </summary>
    public bool TryGetValue(int propertyIndex, out CSSValue value)
    {
        var cssPropertyItem = FindEntry(propertyIndex);
        if (cssPropertyItem != null && cssPropertyItem.HasValue())
        {
            value = cssPropertyItem.GetPropertyValue();
            return true;
        }

        value = null;
        return false;
    }

    /// <summary>
    /// Uses the same test as TryGetValue: an entry must exist and also hold a value.
    /// </summary>
    public bool HasEntry(int propertyIndex)
    {
        var cssPropertyItem = FindEntry(propertyIndex);
        return cssPropertyItem != null && cssPropertyItem.HasValue();
    }

    /// <summary>
    /// Gets the property value.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    /// <returns></returns>
    public string GetPropertyValue(string propertyName)
    {
        // An unknown name yields whatever id the stylesheet returns for it, and FindEntry then
        // finds nothing, so the method returns an empty string.
        int propertyId = _stylesheet.GetPropertyId(propertyName);

        CSSValue propertyValue = GetValue(propertyId);

        if (propertyValue == null)
        {
            return string.Empty;
        }

        // Whether the entry is view-enabled decides how the generator renders the value. The
        // dictionary lookup relies on GetValue having just found an entry for this id.
        CssValueGenerator cssTextGenerator = new CssValueGenerator();
        cssTextGenerator.SetIsEnabled(_properties[propertyId].IsViewEnabled());

        return CSSUtils.GetCSSText(propertyValue, (IViewSettings)cssTextGenerator);
    }

    /// <summary>
    /// Gets the property CSSValue.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    /// <returns></returns>
    public CSSValue GetPropertyCssValue(string propertyName)
    {
        // Returns the stored CSSValue object itself rather than text. The result is null when no
        // entry exists for the name.
        return GetValue(_stylesheet.GetPropertyId(propertyName));
    }

    /// <summary>
    /// Gets the property CSSValue.
    /// </summary>
    /// <param name="propertyId">The property.</param>
    /// <returns></returns>
    public CSSValue GetValue(CssPropertiesEnum propertyId)
    {
        // Translates the enum member to the stylesheet's numeric id and then defers to the int
        // overload.
        return GetValue(_stylesheet.GetPropertyId(propertyId));
    }

    /// <summary>
    /// Gets the property CSSValue.
    /// </summary>
    /// <param name="propertyIndex"></param>
    /// <returns></returns>
    public virtual CSSValue GetValue(int propertyIndex)
    {
        // Returns the entry's value even when HasValue is false. Callers that must tell "absent"
        // apart from "present without value" should use TryGetValue or HasEntry.
        CSSPropertyItem cssPropertyItem = FindEntry(propertyIndex);

        if (cssPropertyItem == null)
        {
            return null;
        }

        return cssPropertyItem.GetPropertyValue();
    }

    /// <summary>
    /// Removes the property with the given property name, if set, and returns the css text of the property.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    /// <returns></returns>
    public string RemoveProperty(string propertyName)
    {
        // The same read-only check as the CSSText setter, placed before the entry is looked up.
        if (Flags.IsSet(StyleOptions.ReadOnlyFlag))
        {
            ErrorHelper.InternalError();
        }

        CSSPropertyItem cssPropertyItem = FindEntry(propertyName);

        if (cssPropertyItem == null)
        {
            return string.Empty;
        }

        // The value is captured before removal so its text can still be returned once the entry is
        // gone.
        CSSValue propertyValue = GetValue(cssPropertyItem.GetPropertyID());

        // The id is removed from both the dictionary and the order list, which keeps them matched.
        // Indexer positions after the removed one shift down by one.
        _properties.Remove(cssPropertyItem.GetPropertyID());
        _propertiesOrder.Remove(cssPropertyItem.GetPropertyID());

        // Subscribers hear about the removal only when an entry was actually found. A missing name
        // returns early, above.
        _observers.OnNext(this);

        return propertyValue == null ? string.Empty : propertyValue.CSSText;
    }

    /// <summary>
    /// Gets the priority of the property. Method return the empty string if no priority is set.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    /// <returns></returns>
    public string GetPropertyPriority(string propertyName)
    {
        // An absent entry and a non-important entry give the same empty result.
        CSSPropertyItem cssPropertyItem = FindEntry(propertyName);

        if (cssPropertyItem == null || !cssPropertyItem.IsImportant())
        {
            return string.Empty;
        }

        // Important entries return this fixed table string. SetProperty compares a caller's
        // priority against the same string.
        return StringTable.GetString(-1696043119);
    }

    /// <summary>
    /// Sets a new CSS property (id=propertyName, value=value) to this style declaration block without a priority.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    /// <param name="value">The new property value. The empty string as value is the same as ::removeProperty().</param>
    public void SetProperty(string propertyName, string value)
    {
        // Passes an empty priority, so the property is stored without the important flag.
        SetProperty(propertyName, value, string.Empty);
    }

    /// <summary>
    /// Sets a new CSS property (id=propertyName, value=value) to this style declaration block and sets the property priority flag to the given priority. 
    /// If the property is already set in the declaration block, its value is overridden by this method. When an invalid priority/name is supplied the method returns without taking effect.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    /// <param name="value">The new property value. The empty string as value is the same as ::removeProperty().</param>
    /// <param name="priority">The new priority flag.</param>
    public void SetProperty(string propertyName, string value, string priority)
    {
        if (Flags.IsSet(StyleOptions.ReadOnlyFlag))
        {
            ErrorHelper.InternalError();
        }

        // The lowercased name is used for the id check and for removal, but the declaration text
        // below is built from the name as the caller passed it.
        string propertyNameLower = propertyName.ToLower(CultureHelper.Culture);

        // Names the stylesheet does not know (id -1) are ignored silently, with no removal and no
        // notification.
        if (_stylesheet.GetPropertyId(propertyNameLower) == -1)
        {
            return;
        }

        // A null or empty value acts as RemoveProperty, which performs its own notification, so
        // the method returns without notifying again.
        if (string.IsNullOrEmpty(value))
        {
            RemoveProperty(propertyNameLower);
            return;
        }

        // Priority handling has three cases. Empty means no priority. A case-insensitive match of
        // the table string gets a prefix from another table entry before formatting. Anything else
        // drops the whole call and leaves the entry unchanged.
        if (string.IsNullOrEmpty(priority))
        {
            priority = string.Empty;
        }
        else if (string.Equals(priority, StringTable.GetString(-1696043119), StringComparison.OrdinalIgnoreCase))
        {
            priority = StringTable.GetString(-1696043135) + priority;
        }
        else
        {
            return;
        }

        // Name, value and priority are combined through a format string from the table, giving
        // text that the stylesheet parser can read.
        string declaration = string.Format(StringTable.GetString(-1696043015), propertyName, value, priority);

        // One parse may yield any number of entries, and each one is merged into this declaration.
        // If the value fails to parse, nothing is merged, but subscribers are still notified.
        foreach (var cssPropertyValue in ((CssStyleDeclaration)_stylesheet.CreateCSSStyleDeclaration(declaration, null))._properties)
        {
            SetProperty(cssPropertyValue.Value);
        }

        _observers.OnNext(this);
    }

    /// <summary>
    /// Converts the enum to the stylesheet's id, then uses the int overload.
    /// </summary>
    internal CSSPropertyItem FindEntry(CssPropertiesEnum ePropID)
    {
        return FindEntry(_stylesheet.GetPropertyId(ePropID));
    }

    /// <summary>
    /// Converts the name to an id through the stylesheet, then uses the int overload. An unknown
    /// name leads to a lookup that finds nothing.
    /// </summary>
    internal CSSPropertyItem FindEntry(string propertyName)
    {
        return FindEntry(_stylesheet.GetPropertyId(propertyName));
    }

    /// <summary>
    /// All FindEntry overloads end here. A missing id returns null rather than throwing. Derived
    /// types may override this to change lookup for every caller.
    /// </summary>
    internal virtual CSSPropertyItem FindEntry(int ePropID)
    {
        return _properties.ContainsKey(ePropID) ? _properties[ePropID] : null;
    }

    /// <summary>
    /// A new entry is registered right away, so it is added to the dictionary and appended to the
    /// order list before the caller fills it in.
    /// </summary>
    internal CSSPropertyItem GetOrCreateEntry(int cssPropertyId)
    {
        CSSPropertyItem cssPropertyItem = FindEntry(cssPropertyId);

        if (cssPropertyItem == null)
        {
            cssPropertyItem = new CSSPropertyItem(cssPropertyId);
            SetProperty(cssPropertyItem);
        }

        return cssPropertyItem;
    }

    /// <summary>
    /// Delegates with shorthand set to false.
    /// </summary>
    public void SetProperty(int cssPropertyId, CSSValue value, bool important)
    {
        SetProperty(cssPropertyId, value, important, false);
    }

    /// <summary>
    /// Value, importance and shorthand are all overwritten on every call, whether or not the entry
    /// already existed. No read-only check is made and no subscriber is notified.
    /// </summary>
    public void SetProperty(int cssPropertyId, CSSValue value, bool important, bool shortHand)
    {
        CSSPropertyItem cssPropertyItem = GetOrCreateEntry(cssPropertyId);
        cssPropertyItem.SetValue(value);
        cssPropertyItem.SetImportant(important);
        cssPropertyItem.SetShorthand(shortHand);
    }

    /// <summary>
    /// Resolves the name through the stylesheet and forwards to the id overload.
    /// </summary>
    public void SetPriorityValue(string propertyName, CSSValue value, bool? important)
    {
        SetPriorityValue(_stylesheet.GetPropertyId(propertyName), value, important);
    }

    /// <summary>
    /// Raises the declaration's update flag before writing, and marks the entry as explicitly set.
    /// </summary>
    public void SetPriorityValue(int cssPropertyId, CSSValue value, bool? important)
    {
        Flags.Set(StyleOptions.UpdateFlag);

        CSSPropertyItem cssPropertyItem = GetOrCreateEntry(cssPropertyId);
        cssPropertyItem.SetExplicit(true);
        cssPropertyItem.SetValue(value);

        // A null important leaves the entry's current importance as it is. For a newly created
        // entry, that is whatever CSSPropertyItem starts with.
        if (important.HasValue)
        {
            cssPropertyItem.SetImportant(important.Value);
        }
    }

    /// <summary>
    /// Replaces an entry's value through the item's raw setter. For the property named like the one
    /// the Display accessor uses, it first keeps the prior value.
    /// </summary>
    public void SetRawValue(int cssPropertyId, CSSValue value)
    {
        CSSPropertyItem cssPropertyItem = GetOrCreateEntry(cssPropertyId);

        // Only an entry for the property id of that name takes part in the OriginalDisplayValue
        // capture.
        if (cssPropertyItem.GetPropertyID() == _stylesheet.GetPropertyId(StringTable.GetString(-1695758325)))
        {
            // The value is captured only once. If the entry holds A and the display value is set
            // raw to B, then to C, OriginalDisplayValue stays A. An entry without a value captures
            // nothing, so a later call can still capture.
            if (cssPropertyItem.HasValue() && OriginalDisplayValue == null)
            {
                OriginalDisplayValue = cssPropertyItem.GetPropertyValue();
            }
        }

        cssPropertyItem.SetRawValue(value);
    }

    private void SetProperty(CSSPropertyItem cssProperty)
    {
        // An id is appended to the order list only the first time it appears. Replacing an
        // existing id keeps its original position.
        if (!_properties.ContainsKey(cssProperty.GetPropertyID()))
        {
            _propertiesOrder.Add(cssProperty.GetPropertyID());
        }

        // Stores or replaces the entry, so at most one item exists per id.
        _properties[cssProperty.GetPropertyID()] = cssProperty;
    }

    protected void ClearEntries()
    {
        // Empties both collections together. Flags and OriginalDisplayValue are left untouched.
        _properties.Clear();
        _propertiesOrder.Clear();
    }

    public void CopyFrom(CssStyleDeclaration other)
    {
        // Existing entries are discarded first, so the result holds only the other declaration's
        // properties.
        ClearEntries();

        // Each entry is cloned, so later changes to one declaration's items do not reach the
        // other's through these objects. The new order follows the other's dictionary enumeration,
        // not its _propertiesOrder.
        foreach (CSSPropertyItem cssPropertyItem in other._properties.Values)
        {
            SetProperty(cssPropertyItem.Clone());
        }

        // Applies the other declaration's flags through Flags.Set. Flags is not cleared first, and
        // no read-only check or notification happens here.
        Flags.Set(other.Flags);
    }

    #region IEnumerable Members

    /// <summary>
    /// The default enumeration yields, for each entry, the CSS text of its value rather than its
    /// name. Entries without a value give an empty string.
    /// </summary>
    public IEnumerator<string> GetEnumerator()
    {
        return new NameEnumerator(this);
    }

    /// <summary>
    /// Yields the stored CSSPropertyItem objects themselves, in dictionary enumeration order.
    /// </summary>
    IEnumerator<CSSPropertyItem> IEnumerable<CSSPropertyItem>.GetEnumerator()
    {
        return new EntryEnumerator(this);
    }

    /// <summary>
    /// The non-generic enumerator is the string-valued NameEnumerator.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    #endregion

    /// <summary>
    /// Tells callers that this declaration exposes the ICssStyleDeclaration interface.
    /// </summary>
    public override Type GetStyleInterface()
    {
        return typeof(ICssStyleDeclaration);
    }

    /// <summary>
    /// Each named accessor follows the same pattern. Reading returns an empty string when the
    /// property is unset. Writing goes through SetProperty(name, value), so an empty string removes
    /// the property, an unknown name is ignored, and a read-only declaration reports an error.
    /// </summary>
    public string Azimuth
    {
        get { return GetPropertyValue(StringTable.GetString(-1695777929)); }
        set { SetProperty(StringTable.GetString(-1695777929), value); }
    }


    /// <summary>
    /// Same pattern as Azimuth. Any number of entries that the parser produces from this one value
    /// are merged.
    /// </summary>
    public string Background
    {
        get { return GetPropertyValue(StringTable.GetString(-1695687079)); }
        set { SetProperty(StringTable.GetString(-1695687079), value); }
    }


    public string BackgroundAttachment
    {
        get { return GetPropertyValue(StringTable.GetString(-1695777971)); }
        set { SetProperty(StringTable.GetString(-1695777971), value); }
    }


    public string BackgroundColor
    {
        get { return GetPropertyValue(StringTable.GetString(-1695757452)); }
        set { SetProperty(StringTable.GetString(-1695757452), value); }
    }


    public string BackgroundImage
    {
        get { return GetPropertyValue(StringTable.GetString(-1695757469)); }
        set { SetProperty(StringTable.GetString(-1695757469), value); }
    }


    public string BackgroundPosition
    {
        get { return GetPropertyValue(StringTable.GetString(-1695778639)); }
        set { SetProperty(StringTable.GetString(-1695778639), value); }
    }


    public string BackgroundRepeat
    {
        get { return GetPropertyValue(StringTable.GetString(-1695777947)); }
        set { SetProperty(StringTable.GetString(-1695777947), value); }
    }


    public string Border
    {
        get { return GetPropertyValue(StringTable.GetString(-1695791447)); }
        set { SetProperty(StringTable.GetString(-1695791447), value); }
    }


    public string BorderCollapse
    {
        get { return GetPropertyValue(StringTable.GetString(-1695757494)); }
        set { SetProperty(StringTable.GetString(-1695757494), value); }
    }


    public string BorderColor
    {
        get { return GetPropertyValue(StringTable.GetString(-1695758160)); }
        set { SetProperty(StringTable.GetString(-1695758160), value); }
    }


    public string BorderSpacing
    {
        get { return GetPropertyValue(StringTable.GetString(-1695776915)); }
        set { SetProperty(StringTable.GetString(-1695776915), value); }
    }


    public string BorderStyle
    {
        get { return GetPropertyValue(StringTable.GetString(-1695758173)); }
        set { SetProperty(StringTable.GetString(-1695758173), value); }
    }


    public string BorderTop
    {
        get { return GetPropertyValue(StringTable.GetString(-1695758087)); }
        set { SetProperty(StringTable.GetString(-1695758087), value); }
    }


    public string BorderRight
    {
        get { return GetPropertyValue(StringTable.GetString(-1695758102)); }
        set { SetProperty(StringTable.GetString(-1695758102), value); }
    }


    public string BorderBottom
    {
        get { return GetPropertyValue(StringTable.GetString(-1695758123)); }
        set { SetProperty(StringTable.GetString(-1695758123), value); }
    }


    public string BorderLeft
    {
        get { return GetPropertyValue(StringTable.GetString(-1695758143)); }
        set { SetProperty(StringTable.GetString(-1695758143), value); }
    }


    public string BorderTopColor
    {
        get { return GetPropertyValue(StringTable.GetString(-1695789872)); }
        set { SetProperty(StringTable.GetString(-1695789872), value); }
    }


    public string BorderRightColor
    {
        get { return GetPropertyValue(StringTable.GetString(-1695789946)); }
        set { SetProperty(StringTable.GetString(-1695789946), value); }
    }


    public string BorderBottomColor
    {
        get { return GetPropertyValue(StringTable.GetString(-1695789235)); }
        set { SetProperty(StringTable.GetString(-1695789235), value); }
    }


    public string BorderLeftColor
    {
        get { return GetPropertyValue(StringTable.GetString(-1695789922)); }
        set { SetProperty(StringTable.GetString(-1695789922), value); }
    }


    public string BorderTopStyle
    {
        get { return GetPropertyValue(StringTable.GetString(-1695789683)); }
        set { SetProperty(StringTable.GetString(-1695789683), value); }
    }


    public string BorderRightStyle
    {
        get { return GetPropertyValue(StringTable.GetString(-1695790013)); }
        set { SetProperty(StringTable.GetString(-1695790013), value); }
    }


    public string BorderBottomStyle
    {
        get { return GetPropertyValue(StringTable.GetString(-1695790070)); }
        set { SetProperty(StringTable.GetString(-1695790070), value); }
    }


    public string BorderLeftStyle
    {
        get { return GetPropertyValue(StringTable.GetString(-1695789989)); }
        set { SetProperty(StringTable.GetString(-1695789989), value); }
    }


    public string BorderTopWidth
    {
        get { return GetPropertyValue(StringTable.GetString(-1695789750)); }
        set { SetProperty(StringTable.GetString(-1695789750), value); }
    }


    public string BorderRightWidth
    {
        get { return GetPropertyValue(StringTable.GetString(-1695789704)); }
        set { SetProperty(StringTable.GetString(-1695789704), value); }
    }


    public string BorderBottomWidth
    {
        get { return GetPropertyValue(StringTable.GetString(-1695789625)); }
        set { SetProperty(StringTable.GetString(-1695789625), value); }
    }


    public string BorderLeftWidth
    {
        get { return GetPropertyValue(StringTable.GetString(-1695789808)); }
        set { SetProperty(StringTable.GetString(-1695789808), value); }
    }


    public string BorderWidth
    {
        get { return GetPropertyValue(StringTable.GetString(-1695758194)); }
        set { SetProperty(StringTable.GetString(-1695758194), value); }
    }


    public string Bottom
    {
        get { return GetPropertyValue(StringTable.GetString(-1695751974)); }
        set { SetProperty(StringTable.GetString(-1695751974), value); }
    }


    public string CaptionSide
    {
        get { return GetPropertyValue(StringTable.GetString(-1695792834)); }
        set { SetProperty(StringTable.GetString(-1695792834), value); }
    }


    public string Clear
    {
        get { return GetPropertyValue(StringTable.GetString(-1695751193)); }
        set { SetProperty(StringTable.GetString(-1695751193), value); }
    }


    public string Clip
    {
        get { return GetPropertyValue(StringTable.GetString(-1695758285)); }
        set { SetProperty(StringTable.GetString(-1695758285), value); }
    }


    public string Color
    {
        get { return GetPropertyValue(StringTable.GetString(-1695761569)); }
        set { SetProperty(StringTable.GetString(-1695761569), value); }
    }


    public string Content
    {
        get { return GetPropertyValue(StringTable.GetString(-1695757780)); }
        set { SetProperty(StringTable.GetString(-1695757780), value); }
    }


    public string CounterIncrement
    {
        get { return GetPropertyValue(StringTable.GetString(-1696043036)); }
        set { SetProperty(StringTable.GetString(-1696043036), value); }
    }


    public string CounterReset
    {
        get { return GetPropertyValue(StringTable.GetString(-1696036512)); }
        set { SetProperty(StringTable.GetString(-1696036512), value); }
    }


    public string Cue
    {
        get { return GetPropertyValue(StringTable.GetString(-1695686823)); }
        set { SetProperty(StringTable.GetString(-1695686823), value); }
    }


    public string CueAfter
    {
        get { return GetPropertyValue(StringTable.GetString(-1695686829)); }
        set { SetProperty(StringTable.GetString(-1695686829), value); }
    }


    public string CueBefore
    {
        get { return GetPropertyValue(StringTable.GetString(-1695686845)); }
        set { SetProperty(StringTable.GetString(-1695686845), value); }
    }


    public string Cursor
    {
        get { return GetPropertyValue(StringTable.GetString(-1695758298)); }
        set { SetProperty(StringTable.GetString(-1695758298), value); }
    }


    public string Direction
    {
        get { return GetPropertyValue(StringTable.GetString(-1695758309)); }
        set { SetProperty(StringTable.GetString(-1695758309), value); }
    }


    /// <summary>
    /// Uses the same table string as the check in SetRawValue, so raw writes to this property feed
    /// OriginalDisplayValue. Writes through this setter do not.
    /// </summary>
    public string Display
    {
        get { return GetPropertyValue(StringTable.GetString(-1695758325)); }
        set { SetProperty(StringTable.GetString(-1695758325), value); }
    }


    public string Elevation
    {
        get { return GetPropertyValue(StringTable.GetString(-1695698773)); }
        set { SetProperty(StringTable.GetString(-1695698773), value); }
    }


    public string EmptyCells
    {
        get { return GetPropertyValue(StringTable.GetString(-1695698815)); }
        set { SetProperty(StringTable.GetString(-1695698815), value); }
    }


    public string Float
    {
        get { return GetPropertyValue(StringTable.GetString(-1695793136)); }
        set { SetProperty(StringTable.GetString(-1695793136), value); }
    }


    public string Font
    {
        get { return GetPropertyValue(StringTable.GetString(-1695761943)); }
        set { SetProperty(StringTable.GetString(-1695761943), value); }
    }


    public string FontFamily
    {
        get { return GetPropertyValue(StringTable.GetString(-1695758226)); }
        set { SetProperty(StringTable.GetString(-1695758226), value); }
    }


    public string FontSize
    {
        get { return GetPropertyValue(StringTable.GetString(-1695758248)); }
        set { SetProperty(StringTable.GetString(-1695758248), value); }
    }


    public string FontSizeAdjust
    {
        get { return GetPropertyValue(StringTable.GetString(-1695789285)); }
        set { SetProperty(StringTable.GetString(-1695789285), value); }
    }


    public string FontStretch
    {
        get { return GetPropertyValue(StringTable.GetString(-1695687443)); }
        set { SetProperty(StringTable.GetString(-1695687443), value); }
    }


    public string FontStyle
    {
        get { return GetPropertyValue(StringTable.GetString(-1695758264)); }
        set { SetProperty(StringTable.GetString(-1695758264), value); }
    }


    public string FontVariant
    {
        get { return GetPropertyValue(StringTable.GetString(-1695757895)); }
        set { SetProperty(StringTable.GetString(-1695757895), value); }
    }


    public string FontWeight
    {
        get { return GetPropertyValue(StringTable.GetString(-1695757916)); }
        set { SetProperty(StringTable.GetString(-1695757916), value); }
    }


    public string Height
    {
        get { return GetPropertyValue(StringTable.GetString(-1695757930)); }
        set { SetProperty(StringTable.GetString(-1695757930), value); }
    }


    public string Left
    {
        get { return GetPropertyValue(StringTable.GetString(-1695757941)); }
        set { SetProperty(StringTable.GetString(-1695757941), value); }
    }


    public string LetterSpacing
    {
        get { return GetPropertyValue(StringTable.GetString(-1695756411)); }
        set { SetProperty(StringTable.GetString(-1695756411), value); }
    }


    public string LineHeight
    {
        get { return GetPropertyValue(StringTable.GetString(-1695757826)); }
        set { SetProperty(StringTable.GetString(-1695757826), value); }
    }


    public string ListStyle
    {
        get { return GetPropertyValue(StringTable.GetString(-1696043060)); }
        set { SetProperty(StringTable.GetString(-1696043060), value); }
    }


    public string ListStyleImage
    {
        get { return GetPropertyValue(StringTable.GetString(-1695757848)); }
        set { SetProperty(StringTable.GetString(-1695757848), value); }
    }


    public string ListStylePosition
    {
        get { return GetPropertyValue(StringTable.GetString(-1696043203)); }
        set { SetProperty(StringTable.GetString(-1696043203), value); }
    }


    public string ListStyleType
    {
        get { return GetPropertyValue(StringTable.GetString(-1695757865)); }
        set { SetProperty(StringTable.GetString(-1695757865), value); }
    }


    public string Margin
    {
        get { return GetPropertyValue(StringTable.GetString(-1695758019)); }
        set { SetProperty(StringTable.GetString(-1695758019), value); }
    }


    public string MarginTop
    {
        get { return GetPropertyValue(StringTable.GetString(-1695757957)); }
        set { SetProperty(StringTable.GetString(-1695757957), value); }
    }


    public string MarginRight
    {
        get { return GetPropertyValue(StringTable.GetString(-1695758072)); }
        set { SetProperty(StringTable.GetString(-1695758072), value); }
    }


    public string MarginBottom
    {
        get { return GetPropertyValue(StringTable.GetString(-1695758030)); }
        set { SetProperty(StringTable.GetString(-1695758030), value); }
    }


    public string MarginLeft
    {
        get { return GetPropertyValue(StringTable.GetString(-1695758050)); }
        set { SetProperty(StringTable.GetString(-1695758050), value); }
    }


    public string MarkerOffset
    {
        get { return GetPropertyValue(StringTable.GetString(-1696043225)); }
        set { SetProperty(StringTable.GetString(-1696043225), value); }
    }


    public string Marks
    {
        get { return GetPropertyValue(StringTable.GetString(-1696026007)); }
        set { SetProperty(StringTable.GetString(-1696026007), value); }
    }


    public string MaxHeight
    {
        get { return GetPropertyValue(StringTable.GetString(-1695689813)); }
        set { SetProperty(StringTable.GetString(-1695689813), value); }
    }


    public string MaxWidth
    {
        get { return GetPropertyValue(StringTable.GetString(-1695757980)); }
        set { SetProperty(StringTable.GetString(-1695757980), value); }
    }


    public string MinHeight
    {
        get { return GetPropertyValue(StringTable.GetString(-1695689977)); }
        set { SetProperty(StringTable.GetString(-1695689977), value); }
    }


    public string MinWidth
    {
        get { return GetPropertyValue(StringTable.GetString(-1695689872)); }
        set { SetProperty(StringTable.GetString(-1695689872), value); }
    }


    public string Orphans
    {
        get { return GetPropertyValue(StringTable.GetString(-1695802623)); }
        set { SetProperty(StringTable.GetString(-1695802623), value); }
    }


    public string Outline
    {
        get { return GetPropertyValue(StringTable.GetString(-1695804902)); }
        set { SetProperty(StringTable.GetString(-1695804902), value); }
    }


    public string OutlineColor
    {
        get { return GetPropertyValue(StringTable.GetString(-1696043245)); }
        set { SetProperty(StringTable.GetString(-1696043245), value); }
    }


    public string OutlineStyle
    {
        get { return GetPropertyValue(StringTable.GetString(-1696043137)); }
        set { SetProperty(StringTable.GetString(-1696043137), value); }
    }


    public string OutlineWidth
    {
        get { return GetPropertyValue(StringTable.GetString(-1696043157)); }
        set { SetProperty(StringTable.GetString(-1696043157), value); }
    }


    public string Overflow
    {
        get { return GetPropertyValue(StringTable.GetString(-1695756618)); }
        set { SetProperty(StringTable.GetString(-1695756618), value); }
    }


    public string Padding
    {
        get { return GetPropertyValue(StringTable.GetString(-1695756635)); }
        set { SetProperty(StringTable.GetString(-1695756635), value); }
    }


    public string PaddingTop
    {
        get { return GetPropertyValue(StringTable.GetString(-1695756577)); }
        set { SetProperty(StringTable.GetString(-1695756577), value); }
    }


    public string PaddingRight
    {
        get { return GetPropertyValue(StringTable.GetString(-1695756557)); }
        set { SetProperty(StringTable.GetString(-1695756557), value); }
    }


    public string PaddingBottom
    {
        get { return GetPropertyValue(StringTable.GetString(-1695756645)); }
        set { SetProperty(StringTable.GetString(-1695756645), value); }
    }


    public string PaddingLeft
    {
        get { return GetPropertyValue(StringTable.GetString(-1695756672)); }
        set { SetProperty(StringTable.GetString(-1695756672), value); }
    }


    public string Page
    {
        get { return GetPropertyValue(StringTable.GetString(-1695751543)); }
        set { SetProperty(StringTable.GetString(-1695751543), value); }
    }


    public string PageBreakAfter
    {
        get { return GetPropertyValue(StringTable.GetString(-1695690524)); }
        set { SetProperty(StringTable.GetString(-1695690524), value); }
    }


    public string PageBreakBefore
    {
        get { return GetPropertyValue(StringTable.GetString(-1695690541)); }
        set { SetProperty(StringTable.GetString(-1695690541), value); }
    }


    public string PageBreakInside
    {
        get { return GetPropertyValue(StringTable.GetString(-1695690693)); }
        set { SetProperty(StringTable.GetString(-1695690693), value); }
    }


    public string Pause
    {
        get { return GetPropertyValue(StringTable.GetString(-1695690652)); }
        set { SetProperty(StringTable.GetString(-1695690652), value); }
    }


    public string PauseAfter
    {
        get { return GetPropertyValue(StringTable.GetString(-1695690664)); }
        set { SetProperty(StringTable.GetString(-1695690664), value); }
    }


    public string PauseBefore
    {
        get { return GetPropertyValue(StringTable.GetString(-1695690678)); }
        set { SetProperty(StringTable.GetString(-1695690678), value); }
    }


    public string Pitch
    {
        get { return GetPropertyValue(StringTable.GetString(-1695751796)); }
        set { SetProperty(StringTable.GetString(-1695751796), value); }
    }


    public string PitchRange
    {
        get { return GetPropertyValue(StringTable.GetString(-1695690315)); }
        set { SetProperty(StringTable.GetString(-1695690315), value); }
    }


    public string PlayDuring
    {
        get { return GetPropertyValue(StringTable.GetString(-1695690329)); }
        set { SetProperty(StringTable.GetString(-1695690329), value); }
    }


    public string Position
    {
        get { return GetPropertyValue(StringTable.GetString(-1695756746)); }
        set { SetProperty(StringTable.GetString(-1695756746), value); }
    }


    public string Quotes
    {
        get { return GetPropertyValue(StringTable.GetString(-1696026450)); }
        set { SetProperty(StringTable.GetString(-1696026450), value); }
    }


    public string Richness
    {
        get { return GetPropertyValue(StringTable.GetString(-1695689071)); }
        set { SetProperty(StringTable.GetString(-1695689071), value); }
    }


    public string Right
    {
        get { return GetPropertyValue(StringTable.GetString(-1695751985)); }
        set { SetProperty(StringTable.GetString(-1695751985), value); }
    }


    public string Size
    {
        get { return GetPropertyValue(StringTable.GetString(-1695749233)); }
        set { SetProperty(StringTable.GetString(-1695749233), value); }
    }


    public string Speak
    {
        get { return GetPropertyValue(StringTable.GetString(-1695689203)); }
        set { SetProperty(StringTable.GetString(-1695689203), value); }
    }


    public string SpeakHeader
    {
        get { return GetPropertyValue(StringTable.GetString(-1695689215)); }
        set { SetProperty(StringTable.GetString(-1695689215), value); }
    }


    public string SpeakNumeral
    {
        get { return GetPropertyValue(StringTable.GetString(-1695689108)); }
        set { SetProperty(StringTable.GetString(-1695689108), value); }
    }


    public string SpeakPunctuation
    {
        get { return GetPropertyValue(StringTable.GetString(-1695689128)); }
        set { SetProperty(StringTable.GetString(-1695689128), value); }
    }


    public string SpeechRate
    {
        get { return GetPropertyValue(StringTable.GetString(-1695689152)); }
        set { SetProperty(StringTable.GetString(-1695689152), value); }
    }


    public string Stress
    {
        get { return GetPropertyValue(StringTable.GetString(-1695688801)); }
        set { SetProperty(StringTable.GetString(-1695688801), value); }
    }


    public string TableLayout
    {
        get { return GetPropertyValue(StringTable.GetString(-1695688735)); }
        set { SetProperty(StringTable.GetString(-1695688735), value); }
    }


    public string TextAlign
    {
        get { return GetPropertyValue(StringTable.GetString(-1695756763)); }
        set { SetProperty(StringTable.GetString(-1695756763), value); }
    }


    public string TextDecoration
    {
        get { return GetPropertyValue(StringTable.GetString(-1695756778)); }
        set { SetProperty(StringTable.GetString(-1695756778), value); }
    }


    public string TextIndent
    {
        get { return GetPropertyValue(StringTable.GetString(-1695750181)); }
        set { SetProperty(StringTable.GetString(-1695750181), value); }
    }


    public string TextShadow
    {
        get { return GetPropertyValue(StringTable.GetString(-1695689587)); }
        set { SetProperty(StringTable.GetString(-1695689587), value); }
    }


    public string TextTransform
    {
        get { return GetPropertyValue(StringTable.GetString(-1695802263)); }
        set { SetProperty(StringTable.GetString(-1695802263), value); }
    }


    public string Top
    {
        get { return GetPropertyValue(StringTable.GetString(-1695762884)); }
        set { SetProperty(StringTable.GetString(-1695762884), value); }
    }


    public string UnicodeBidi
    {
        get { return GetPropertyValue(StringTable.GetString(-1695689503)); }
        set { SetProperty(StringTable.GetString(-1695689503), value); }
    }


    public string VerticalAlign
    {
        get { return GetPropertyValue(StringTable.GetString(-1695756696)); }
        set { SetProperty(StringTable.GetString(-1695756696), value); }
    }


    public string Visibility
    {
        get { return GetPropertyValue(StringTable.GetString(-1695756715)); }
        set { SetProperty(StringTable.GetString(-1695756715), value); }
    }


    public string VoiceFamily
    {
        get { return GetPropertyValue(StringTable.GetString(-1695689524)); }
        set { SetProperty(StringTable.GetString(-1695689524), value); }
    }


    public string Volume
    {
        get { return GetPropertyValue(StringTable.GetString(-1695689665)); }
        set { SetProperty(StringTable.GetString(-1695689665), value); }
    }


    public string WhiteSpace
    {
        get { return GetPropertyValue(StringTable.GetString(-1695756358)); }
        set { SetProperty(StringTable.GetString(-1695756358), value); }
    }


    public string Widows
    {
        get { return GetPropertyValue(StringTable.GetString(-1695802505)); }
        set { SetProperty(StringTable.GetString(-1695802505), value); }
    }


    public string Width
    {
        get { return GetPropertyValue(StringTable.GetString(-1695756730)); }
        set { SetProperty(StringTable.GetString(-1695756730), value); }
    }


    public string WordSpacing
    {
        get { return GetPropertyValue(StringTable.GetString(-1695756390)); }
        set { SetProperty(StringTable.GetString(-1695756390), value); }
    }


    /// <summary>
    /// The last of the named accessors, built the same way as the others. It differs only in the
    /// table string it passes.
    /// </summary>
    public string ZIndex
    {
        get { return GetPropertyValue(StringTable.GetString(-1695756380)); }
        set { SetProperty(StringTable.GetString(-1695756380), value); }
    }

    #region Subscription and disposal

    /// <summary>
    /// Subscription goes to the shared observer list, which receives OnNext after text-based
    /// changes.
    /// </summary>
    public IDisposable Subscribe(IObserver<CssStyleDeclaration> observer)
    {
        return _observers.Subscribe(observer);
    }

    /// <summary>
    /// Only the disposing path does any work. The null check lets a second call pass over the
    /// already released observer list while still clearing entries.
    /// </summary>
    protected virtual void Dispose2(bool disposing)
    {
        if (disposing)
        {
            if (_observers != null)
            {
                _observers.Dispose();
                _observers = null;
            }
            // Entries and order are emptied together, as in ClearEntries.
            _properties.Clear();
            _propertiesOrder.Clear();
        }
    }

    public void Dispose()
    {
        // Always disposes with disposing set to true.
        Dispose2(true);
    }

    #endregion

    #region Nested type: EntryEnumerator

    /// <summary>
    /// Wraps the dictionary's value enumerator. Items come in dictionary enumeration order, not
    /// indexer order.
    /// </summary>
    private sealed class EntryEnumerator : IEnumerator<CSSPropertyItem>
    {
        private readonly IEnumerator<CSSPropertyItem> _internalCollectionEnumerator;

        public EntryEnumerator(CssStyleDeclaration css)
        {
            // The enumerator is taken once at construction, so it sees the live dictionary and
            // follows that collection's rules if it changes during enumeration.
            _internalCollectionEnumerator = css._properties.Values.GetEnumerator();
        }

        public void Dispose()
        {
            _internalCollectionEnumerator.Dispose();
        }

        public bool MoveNext()
        {
            return _internalCollectionEnumerator.MoveNext();
        }

        public void Reset()
        {
            // Reset is forwarded to the dictionary's value enumerator.
            _internalCollectionEnumerator.Reset();
        }

        public CSSPropertyItem Current
        {
            get { return _internalCollectionEnumerator.Current; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }
    }

    #endregion

    #region Nested type: StyleOptions

    /// <summary>
    /// Flag set with four named bits that every declaration shares through one static registry.
    /// </summary>
    internal sealed class StyleOptions : FlagSet
    {
        public static readonly int InitialFlag;
        public static readonly int ReadOnlyFlag;
        public static readonly int ChangedFlag;
        public static readonly int UpdateFlag;
        protected static readonly FlagSet.FlagRegistry OptionTable;

        /// <summary>
        /// The static constructor registers the bits once, in the order ReadOnly, Update, Changed,
        /// Initial. Every instance uses the resulting registry.
        /// </summary>
        static StyleOptions()
        {
            FlagSet.FlagRegistry registry = new FlagSet.FlagRegistry();
            ReadOnlyFlag = registry.Register(StringTable.GetString(-1696043444));
            UpdateFlag = registry.Register(StringTable.GetString(-1696043076));
            ChangedFlag = registry.Register(StringTable.GetString(-1696043085));
            InitialFlag = registry.Register(StringTable.GetString(-1696043101));
            OptionTable = registry;
        }

        public StyleOptions()
        {
            // Each new flag set starts with only the initial bit set, so a fresh declaration is
            // not read-only.
            Set(InitialFlag);
        }

        /// <summary>
        /// The base FlagSet gets the shared registry from here.
        /// </summary>
        protected override FlagSet.FlagRegistry GetOptionTable()
        {
            return OptionTable;
        }
    }

    #endregion

    #region Nested type: NameEnumerator

    /// <summary>
    /// Enumerates the same dictionary values as EntryEnumerator but returns each value's CSS text.
    /// </summary>
    private sealed class NameEnumerator : IEnumerator<string>
    {
        private readonly IEnumerator<CSSPropertyItem> _internalCollectionEnumerator;

        public NameEnumerator(CssStyleDeclaration css)
        {
            _internalCollectionEnumerator = css._properties.Values.GetEnumerator();
        }

        public void Dispose()
        {
            _internalCollectionEnumerator.Dispose();
        }

        public bool MoveNext()
        {
            return _internalCollectionEnumerator.MoveNext();
        }

        public void Reset()
        {
            _internalCollectionEnumerator.Reset();
        }

        public string Current
        {
            get
            {
                // An entry whose value is null gives an empty string rather than throwing.
                CSSValue val = _internalCollectionEnumerator.Current.GetPropertyValue();
                return val == null ? string.Empty : val.CSSText;
            }
        }

        object IEnumerator.Current
        {
            // The untyped Current returns the same text as the typed property.
            get { return Current; }
        }
    }

    #endregion
}
