using System;
using System.Collections;
using System.Collections.Generic;

//-----------------------------------------------------
internal class StyleDeclaration : StyleNodeBase, ICssDeclaration, IEnumerable<string>, IEnumerable, ICssStyle, IEnumerable<PropertyEntry>, IDisposable, ISubscriber<StyleDeclaration>
{
    /// <summary>
    /// Every name-to-id lookup and every parse of style text goes through this engine.
    /// </summary>
    internal readonly CssEngine Engine;
    /// <summary>
    /// Filled only by ApplyValue, and at most once while it holds a non-null value.
    /// </summary>
    private CssValue2 originalDisplayValue = null;
    /// <summary>
    /// Holds each stored id exactly once, in first-insertion order. The indexer maps positions to
    /// ids through this list.
    /// </summary>
    private readonly List<int> propertyOrder = new List<int>();
    /// <summary>
    /// Keyed by property id. Must always hold the same ids as propertyOrder.
    /// </summary>
    private Dictionary<int, PropertyEntry> entries = new Dictionary<int, PropertyEntry>();
    /// <summary>
    /// Set to null by ReleaseResources.
    /// </summary>
    private ObserverList<StyleDeclaration> observers = new ObserverList<StyleDeclaration>();
    /// <summary>
    /// The field reference cannot change, but the flags it holds can be set by callers and by
    /// CopyFrom.
    /// </summary>
    public readonly ReadOnlyGuard Flags = new ReadOnlyGuard();

    //---------------------------------------------------------------------
    internal StyleDeclaration(CssEngine engine)
    {
        // The metrics counter is incremented once per instance, before Engine is assigned, so a
        // null engine throws here.
        engine.GetContext().GetConfiguration().Metrics.Increment();

        Engine = engine;
    }

    //---------------------------------------------------------------------
    public CssValue2 OriginalDisplayValue { get => originalDisplayValue; private set => originalDisplayValue = value; }

    //---------------------------------------------------------------------
    //
    public string CSSText
    {
        get
        {
            // Serialization is delegated to CssSerializer with this declaration as its input.
            return CssSerializer.Serialize((ICssDeclaration)this);
        }
        set
        {
            // Only the string-based setters check the read-only flag. SetProperty(int, ...),
            // SetAuthorProperty, ApplyValue and CopyFrom change entries without consulting it.
            if (Flags.IsSet(ReadOnlyGuard.ReadOnlyFlag))
                CssSetterGuard.ThrowReadOnly();

            //-- Empty and rebind to new style.
            entries.Clear();
            propertyOrder.Clear();

            // Clearing happens before parsing, so a null or empty value leaves the declaration
            // empty, and if ParseDeclaration throws, the old properties are already gone. The
            // parse result must be a StyleDeclaration or the cast throws. Its entries are stored
            // as they are, so this declaration and the parsed one hold the same entry objects.
            if (!string.IsNullOrEmpty(value))
            {
                //-- Create a new style from the CSS string
                foreach (var pair in ((StyleDeclaration)Engine.ParseDeclaration(value, null)).entries)
                {
                    //-- Copy into this CSS style
                    StoreEntry(pair.Value);
                }
            }
            // Subscribers are notified once per assignment, also when the value was empty and
            // nothing was parsed.
            observers.OnNext(this);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>Returns the count of properties a.k.a. the item count</summary>
    /// <remarks>Inspect the backing store, not what is effectively in the style.</remarks>
    public virtual int Length { get { return entries.Count; } }

    //---------------------------------------------------------------------
    /// <summary>Returns a CSS property name by index.</summary>
    /// Returns empty string if index is out of range.
    public string this[int index]
    {
        get
        {
            // The test is the same as index >= propertyOrder.Count, so negative and past-the-end
            // positions give an empty string instead of throwing. Positions follow first
            // insertion, not the order of entries.Values that the enumerators use.
            if (index < 0 || (propertyOrder.Count - 1) < index)
                return string.Empty;
            //-- Find the nth property name
            int ii = propertyOrder[index];
            PropertyEntry prop = FindEntry(ii);
            // FindEntry should always succeed for an id taken from propertyOrder, since both
            // stores change together. The null branch returns an empty string rather than a
            // missing name.
            return prop == null
                ? string.Empty
                : Engine.GetPropertyName(prop.GetId());
        }
    }

    //-----------------------------------------------------------------------
    public virtual ICSSRule ParentRule { get => null; }

    //-----------------------------------------------------------------------
    public bool TryGetPropertyValue(int propertyId, out CssValue2 value)
    {
        // Only specified entries count here, whereas GetPropertyValue(int) returns the value of
        // any stored entry. Within this class only SetAuthorProperty calls SetSpecified(true);
        // entries created through SetProperty(int, ...) or ApplyValue are not marked by it.
        PropertyEntry test = FindEntry(propertyId);
        if (test != null && test.IsSpecified())
        {
            value = test.GetValue();
            return true;
        }
        value = null;
        return false;
    }

    //-----------------------------------------------------------------------
    public bool HasPropertyValue(int propertyId)
    {
        // Follows the same rule as TryGetPropertyValue: a stored but unspecified entry reports
        // false.
        PropertyEntry test = FindEntry(propertyId);
        return test != null && test.IsSpecified();
    }

    //---------------------------------------------------------------------
    //
    /// <summary>Returns the value of a CSS property given by its name.</summary>
    public string GetPropertyValueText(string propertyName)
    {
        //-- Takes the name of the property
        //-- returns the value of that property or empty string if no such property
        int ns = Engine.GetPropertyId(propertyName);
        // When no entry holds the id, including for a name the engine does not know, the result is
        // an empty string rather than null.
        CssValue2 cvlist = GetPropertyValue(ns);
        if (cvlist == null)
            return string.Empty;
        CssValue2 dispCssValueList = cvlist;
        ValueHolder options = new ValueHolder();
        // entries[ns] cannot throw here, because a non-null value came from FindEntry(ns), which
        // returns only stored entries. The entry's implicit flag switches the serializer option
        // for this one value.
        options.SetEnabled(entries[ns].IsImplicit());
        return CssSerializer.Serialize(dispCssValueList, (IPresentationOptions)options);
    }

    //---------------------------------------------------------------------
    /// <summary>Returns the value of a CSS property given by its name.</summary>
    public CssValue2 GetPropertyValue(string propertyName)
    {
        return GetPropertyValue(Engine.GetPropertyId(propertyName));
    }

    //---------------------------------------------------------------------
    /// <summary>Returns the value of a CSS property given by its key.</summary>
    public CssValue2 GetPropertyValue(PropertyKey key)
    {
        return GetPropertyValue(Engine.GetPropertyId(key));
    }

    //---------------------------------------------------------------------
    //
    /// <summary>Returns the value of a CSS property given its internal ID.</summary>
    public virtual CssValue2 GetPropertyValue(int prop_)
    {
        // Returns the value whether or not the entry is specified, and null when no entry exists.
        PropertyEntry prop = FindEntry(prop_);
        if (prop == null)
            return null;
        return prop.GetValue();
    }

    //----------------------------------------------------------------------------
    /// <summary>Remove a property by name.</summary>
    /// <remarks>Returns the value it had before and it is deleted.</remarks>
    public string RemoveProperty(string propertyName)
    {
        if (Flags.IsSet(ReadOnlyGuard.ReadOnlyFlag))
            CssSetterGuard.ThrowReadOnly();

        //----
        PropertyEntry prop = FindEntry(propertyName);
        // A name with no entry returns an empty string and sends no notification.
        if (prop == null)
            return string.Empty;
        // The value is read before removal so its text can be returned. An entry without a value
        // gives an empty string.
        CssValue2 oldValue = GetPropertyValue(prop.GetId());
        // Both stores change together, so positions and Length stay in step. propertyOrder holds
        // each id once, because StoreEntry appends only new ids, so List.Remove takes out the only
        // copy.
        entries.Remove(prop.GetId());
        propertyOrder.Remove(prop.GetId());
        // Subscribers are notified only after both stores have been updated.
        observers.OnNext(this);
        return oldValue == null ? string.Empty : oldValue.CSSText;
    }

    //----------------------------------------------------------------------------
    /// <summary>Indicates whether the given property is important or not.</summary>
    public string GetPriority(string parameterValue)
    {
        PropertyEntry prop = FindEntry(parameterValue);
        // Returns the same string table entry that SetProperty(string, string, string) compares
        // the priority argument against, or an empty string when the property is missing or not
        // important.
        return (prop != null && prop.IsImportant())
            ? StringTable.GetString(-1036911750)
            : string.Empty;
    }

    //---------------------------------------------------------------------
    //
    /// <summary>Set the value of "CSS property" given by its name.</summary>
    public void SetProperty(string propertyName, string value)
    {
        SetProperty(propertyName, value, string.Empty);
    }

    //---------------------------------------------------------------------
    //
    /// <summary>Sets the value and priority of given property.</summary>
    public void SetProperty(string parameterValue, string value, string isp_)
    {
        if (Flags.IsSet(ReadOnlyGuard.ReadOnlyFlag))
            CssSetterGuard.ThrowReadOnly();

        // The lowered name is used for the id lookup and for removal, but the declaration text
        // built below uses the name as given, so its case is left to the parser.
        String lowerName = parameterValue.ToLower(CssCulture.Invariant);
        int ns = Engine.GetPropertyId(lowerName);
        // A name the engine does not know is ignored, with no exception and no notification. The
        // priority argument is not examined in that case.
        if (ns == -1)
            return;
        // A null or empty value removes the property instead of parsing. RemoveProperty sends its
        // own notification, so returning here avoids a second one.
        if (string.IsNullOrEmpty(value))
        {
            RemoveProperty(lowerName);
            return;
        }

        //-- Validate isp_ value
        if (string.IsNullOrEmpty(isp_))
            isp_ = String.Empty;
        else if (string.Equals(isp_, StringTable.GetString(-1036911750), StringComparison.OrdinalIgnoreCase))
            isp_ = StringTable.GetString(-1036911862) + isp_;
        else
            return;

        //-- Append into a String
        string cssStr = string.Format(StringTable.GetString(-1036911854), parameterValue, value, isp_);
        // By this point isp_ is either empty or the accepted priority entry with a prefix added;
        // any other priority text already made the method return with nothing changed. The
        // formatted text is parsed as a whole declaration and every entry it yields is stored.
        // Properties not in that text stay untouched, and a parsed id that already exists is
        // replaced in place and keeps its position.
        foreach (var pair in ((StyleDeclaration)Engine.ParseDeclaration(cssStr, null)).entries)
        {
            //-- Copy into this CSS style
            StoreEntry(pair.Value);
        }
        // The notification is sent even when the parse yields no entries.
        observers.OnNext(this);

    }


    //---------------------------------------------------------------------
    /// <summary>Retrieves a property by key.</summary>
    internal PropertyEntry FindEntry(PropertyKey key)
    {
        return FindEntry(Engine.GetPropertyId(key));
    }

    //---------------------------------------------------------------------
    /// <summary>Retrieves a property by name.</summary>
    internal PropertyEntry FindEntry(string propertyName)
    {
        return FindEntry(Engine.GetPropertyId(propertyName));
    }

    //---------------------------------------------------------------------
    /// <summary>Retrieves a property by ID.</summary>
    internal virtual PropertyEntry FindEntry(int prop_)
    {
        if (!entries.ContainsKey(prop_))
            return null;
        return entries[prop_];
    }

    //---------------------------------------------------------------------
    /// <summary>Retrieve or creates a property by ID.</summary>
    internal PropertyEntry GetOrCreateEntry(int prop_)
    {
        // A new entry is stored at once, so it is appended to propertyOrder and counted by Length
        // before it holds any value.
        PropertyEntry prop = FindEntry(prop_);
        if (prop == null)
        {
            //-- Create one because without it cannot assign "important" correctly.
            prop = new PropertyEntry(prop_);
            StoreEntry(prop);
        }
        return prop;
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Sets the value of given property and makes it non-inherited by default.
    /// </summary>
    /// <param name="prop_">The property id.</param>
    /// <param name="value_">The property value.</param>
    /// <param name="priority">The priority (important) flag to be set.</param>
    public void SetProperty(int prop_, CssValue2 value_, bool priority)
    {
        // Passes false for inherit, so this overload always clears the inherited flag on the
        // entry.
        SetProperty(prop_, value_, priority, false);
    }

    //---------------------------------------------------------------------
    /// <summary>Sets the value of given property.</summary>
    /// <param name="prop_">The property id.</param>
    /// <param name="value_">The property value.</param>
    /// <param name="priority">The priority (important) flag to be set.</param>
    /// <param name="inherit">The inherited flag to be set.</param>
    public void SetProperty(int prop_, CssValue2 value_, bool priority, bool inherit)
    {
        // A missing id is created and appended to propertyOrder. This overload checks no read-only
        // flag, sets no Modified flag and notifies no subscriber; callers that need those must
        // handle them.
        PropertyEntry prop = GetOrCreateEntry(prop_);
        prop.SetValue(value_);
        prop.SetImportant(priority);
        prop.SetInherited(inherit);
    }

    //---------------------------------------------------------------------
    /// <summary>Sets the value of a given property by name.</summary>
    public void SetAuthorProperty(string prop_, CssValue2 value_, bool? priority)
    {
        // An unknown name is passed on as whatever id the engine returns. Unlike the string-based
        // SetProperty, there is no check for -1 here.
        SetAuthorProperty(Engine.GetPropertyId(prop_), value_, priority);
    }

    //---------------------------------------------------------------------
    /// <summary>Sets the value of a given property by ID; the priority is only changed when given.</summary>
    public void SetAuthorProperty(int prop_, CssValue2 value_, bool? priority)
    {
        // The Modified flag is set before the entry changes and is never cleared anywhere in this
        // class.
        Flags.Set(ReadOnlyGuard.ModifiedFlag);
        PropertyEntry prop = GetOrCreateEntry(prop_);
        // Marking the entry specified makes its value visible to TryGetPropertyValue and
        // HasPropertyValue.
        prop.SetSpecified(true);
        prop.SetValue(value_);
        // A null priority leaves the important flag as it was, so a newly created entry keeps
        // whatever PropertyEntry starts with.
        if (priority.HasValue)
            prop.SetImportant(priority.Value);
    }

    //---------------------------------------------------------------------
    /// <summary>Sets the value of "CSS display property" given by its ID.</summary>
    public void ApplyValue(int prop_, CssValue2 value_)
    {
        // A missing entry is created before the check, so this call always leaves an entry for the
        // id in the store.
        PropertyEntry prop = GetOrCreateEntry(prop_);
        //-- Backup for restoration later
        if (prop.GetId() == Engine.GetPropertyId(StringTable.GetString(-1036689417)))
        {
            // Only the first specified value is captured. While OriginalDisplayValue is non-null,
            // later calls leave it alone. If the captured value was null, a later call can capture
            // again. An entry just created by GetOrCreateEntry is captured only if it already
            // reports itself as specified.
            if (prop.IsSpecified() && this.OriginalDisplayValue == null)
                this.OriginalDisplayValue = prop.GetValue();
        }
        // AssignValue is used rather than SetValue, and the specified and important flags are left
        // as they were.
        prop.AssignValue(value_);
    }

    //---------------------------------------------------------------------
    private void StoreEntry(PropertyEntry prop)
    {
        // Assigning by key replaces an entry in place, but the id is appended to propertyOrder
        // only when it was absent, so a replaced property keeps its first position. Storing ids 5
        // and 9, then 5 again, leaves propertyOrder as [5, 9] and two items in entries. This
        // pairing keeps Length equal to the number of positions the indexer can return.
        if (!entries.ContainsKey(prop.GetId()))
        {
            propertyOrder.Add(prop.GetId());
        }
        entries[prop.GetId()] = prop;
    }

    //---------------------------------------------------------------------
    /// <summary>Remove all properties; leaving an empty CSS style object. </summary>
    protected void ClearEntries()
    {
        entries.Clear();
        propertyOrder.Clear();
    }

    //---------------------------------------------------------------------
    /// <summary>Replaces all properties with copies of those of
    /// the parameter &lt;CODE&gt;other&lt;/CODE&gt;.
    /// </summary>
    public void CopyFrom(StyleDeclaration other)
    {
        // Clearing first ensures ids absent from other do not survive. Each entry is cloned, so
        // later changes to this declaration's entries go to the clones. Insertion follows
        // other.entries.Values, whose order is the dictionary's and need not match other's
        // propertyOrder.
        ClearEntries();
        //-- Copy to a new CSS style.
        foreach (var prop in other.entries.Values)
        {
            StoreEntry(prop.Clone());
        }
        // The flags of other are applied after the entries are copied. Copying itself checks no
        // read-only flag and sends no notification.
        Flags.Set((FlagSet)other.Flags);
    }

    //---------------------------------------------------------------------
    public string Azimuth
    {
        get
        {
            // Each named property pairs a getter and a setter on the same string table key. The
            // getter returns an empty string when the property is absent. The setter goes through
            // SetProperty with no priority, so an empty value removes the property, a read-only
            // declaration throws, and the parsed entry replaces the whole stored entry.
            return GetPropertyValueText(StringTable.GetString(-1036653429));
        }
        set
        {
            // Passing string.Empty as priority means this setter never marks the property
            // important.
            SetProperty(StringTable.GetString(-1036653429), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>The background of an element.</summary>
    public string Background
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036760667));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036760667), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// How the background image will be attached to the page.
    /// </summary>
    public string BackgroundAttachment
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036653391));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036653391), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>The background color of an element.</summary>
    public string BackgroundColor
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036690296));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036690296), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>The background image of an element.</summary>
    public string BackgroundImage
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036690273));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036690273), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>The background position of an element.</summary>
    public string BackgroundPosition
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036652723));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036652723), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>How the background image will be tiled in both directions.</summary>
    public string BackgroundRepeat
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036653415));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036653415), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>Shorthand property for setting border width, style, 
    /// and color. Individual sides can be changed by setting 
    /// BorderWidth, BorderStyle and BorderColor properties.
    /// </summary>
    public string Border
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036660395));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036660395), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// How the borders on adjacent table cells are drawn.
    /// </summary>
    public string BorderCollapse
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036690250));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036690250), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Border color properties.
    /// </summary>
    public string BorderColor
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689588));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689588), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Spacing between borders of adjacent table cells.
    /// </summary>
    public string BorderSpacing
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036654447));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036654447), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Border style properties.
    /// </summary>
    public string BorderStyle
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689569));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689569), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Shorthand property for setting border width, style, 
    /// and color. Individual sides can be changed by setting 
    /// BorderTopWidth, BorderTopStyle and BorderTopColor properties.
    /// </summary>
    public string BorderTop
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689659));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689659), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Shorthand property for setting border width, style, 
    /// and color. Individual sides can be changed by setting 
    /// BorderRightWidth, BorderRightStyle and BorderRightColor properties.
    /// </summary>
    public string BorderRight
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689642));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689642), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Shorthand property for setting border width, style, 
    /// and color. Individual sides can be changed by setting 
    /// BorderBottomWidth, BorderBottomStyle and BorderBottomColor properties.
    /// </summary>
    public string BorderBottom
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689623));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689623), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Shorthand property for setting border width, style, 
    /// and color. Individual sides can be changed by setting 
    /// BorderLeftWidth, BorderLeftStyle and BorderLeftColor properties.
    /// </summary>
    public string BorderLeft
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689603));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689603), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Top border color.
    /// </summary>
    public string BorderTopColor
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036657876));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036657876), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Right border color.
    /// </summary>
    public string BorderRightColor
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036657798));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036657798), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Bottom border color.
    /// </summary>
    public string BorderBottomColor
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036658511));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036658511), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Left border color.
    /// </summary>
    public string BorderLeftColor
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036657822));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036657822), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Top border style.
    /// </summary>
    public string BorderTopStyle
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036658063));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036658063), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Right border style.
    /// </summary>
    public string BorderRightStyle
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036657729));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036657729), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Bottom border style.
    /// </summary>
    public string BorderBottomStyle
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036657674));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036657674), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Left border style.
    /// </summary>
    public string BorderLeftStyle
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036657753));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036657753), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Top border width.
    /// </summary>
    public string BorderTopWidth
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036657994));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036657994), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Right border width.
    /// </summary>
    public string BorderRightWidth
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036658044));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036658044), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Bottom border width.
    /// </summary>
    public string BorderBottomWidth
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036658117));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036658117), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Left border width.
    /// </summary>
    public string BorderLeftWidth
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036657940));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036657940), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Shorthand property for setting border width, style, and color.
    /// </summary>
    public string BorderWidth
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689550));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689550), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// See top.
    /// Value can be length, percentage or 'auto'.
    /// </summary>
    public string Bottom
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036683482));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036683482), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies where the caption may appear with respect to the table.
    /// </summary>
    public string CaptionSide
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036659006));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036659006), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>Indicates whether floating boxes are allowed on 
    /// the sides of the element.</summary>
    public string Clear
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036684261));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036684261), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>The visible portion of an absolutely positioned element.</summary>
    public string Clip
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689457));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689457), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies font color.
    /// </summary>
    public string Color
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036702557));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036702557), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>Specifies the content generated by an element.</summary>
    public string Content
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689968));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689968), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>Increments one or more counters.</summary>
    public string CounterIncrement
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036911835));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036911835), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>Sets one or more counters.</summary>
    public string CounterReset
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036969663));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036969663), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Shorthand property for settings 'cue-before' and 'cue-after'.
    /// </summary>
    public string Cue
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036760923));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036760923), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies a sound to be played after an element is spoken.
    /// </summary>
    public string CueAfter
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036760913));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036760913), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies a sound to be played before an element is spoken.
    /// </summary>
    public string CueBefore
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036760897));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036760897), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>Specifies the type of cursor to be displayed for 
    /// the pointing device.</summary>
    public string Cursor
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689446));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689446), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// This property specifies the text direction/writing direction.
    /// </summary>
    public string Direction
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689433));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689433), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>Specifies the type of rendering box used for this element.
    /// Value could be block , inline , list-item , none.</summary>
    public string Display
    {
        get
        {
            // The same string table key is the one ApplyValue checks when it saves
            // OriginalDisplayValue.
            return GetPropertyValueText(StringTable.GetString(-1036689417));
        }
        set
        {
            // Writing through this setter does not touch OriginalDisplayValue. Only ApplyValue
            // saves it.
            SetProperty(StringTable.GetString(-1036689417), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>Specifies the elevation (vertical angle) of the sound
    /// origin used to present content.</summary>
    public string Elevation
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036769449));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036769449), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies how to render borders around cells that have 
    /// no visible content
    /// </summary>
    public string EmptyCells
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036769411));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036769411), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies on which side the element will float.
    /// </summary>
    public string Float
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036658708));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036658708), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>Shorthand property for setting 'font-style', 
    /// 'font-variant', 'font-weight', 'font-size',  'font-family'.</summary>
    public string Font
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036702187));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036702187), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// List of font family names or generic family names.
    /// </summary>
    public string FontFamily
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689518));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689518), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Indicates the desired height of glyphs from the 
    /// font.
    /// </summary>
    public string FontSize
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689500));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689500), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>Preserves the readability of text when font fallback occurs.</summary>
    public string FontSizeAdjust
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036658457));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036658457), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>Selects a normal, condensed, or expanded face from a font family.</summary>
    public string FontStretch
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036760303));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036760303), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies whether the text is to be rendered using a 
    /// normal, italic, or oblique face.
    /// </summary>
    public string FontStyle
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689484));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689484), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>Indicates whether the text is to be rendered using the 
    /// normal ('normal') or small-caps ('small-caps') typeface.</summary>
    public string FontVariant
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689851));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689851), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies weight of glyphs in the font.
    /// </summary>
    public string FontWeight
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689832));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689832), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies height of a box.
    /// </summary>
    public string Height
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689814));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689814), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// See top.
    /// Value can be length, percentage or 'auto'.
    /// </summary>
    public string Left
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689801));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689801), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies spacing behavior between text characters.
    /// </summary>
    public string LetterSpacing
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036691335));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036691335), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies the height of lines in a text block.
    /// </summary>
    public string LineHeight
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689918));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689918), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// A shorthand notation for setting the three properties 
    /// ListStyleType, ListStyleImage, and ListStylePosition in one declaration.
    /// </summary>
    public string ListStyle
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036911811));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036911811), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Sets the image that will be used as the list item marker.
    /// </summary>
    public string ListStyleImage
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689900));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689900), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies the position of the marker box in the principal box.
    /// </summary>
    public string ListStylePosition
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036911666));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036911666), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// This property specifies appearance of the list item marker if 
    /// marker-image specifies no image.
    /// </summary>
    public string ListStyleType
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689877));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689877), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Shorthand property for setting 'margin-top', 'margin-right', 
    /// 'margin-bottom', and 'margin-left' at the same place in the style sheet.
    /// </summary>
    public string Margin
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689727));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689727), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Top margin.
    /// </summary>
    public string MarginTop
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689785));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689785), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Right margin.
    /// </summary>
    public string MarginRight
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689676));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689676), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Bottom margin.
    /// </summary>
    public string MarginBottom
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689714));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689714), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Left margin.
    /// </summary>
    public string MarginLeft
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689694));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689694), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Offset distance between a marker box and its principal box.
    /// </summary>
    public string MarkerOffset
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036911640));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036911640), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies how crop marks and registration marks are rendered 
    /// in the formatted page.
    /// </summary>
    public string Marks
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036966819));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036966819), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies the maximum height of an element.
    /// </summary>
    public string MaxHeight
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036762025));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036762025), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies the maximum width of an element.
    /// </summary>
    public string MaxWidth
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036689768));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036689768), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies the minimum height of an element.
    /// </summary>
    public string MinHeight
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036761861));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036761861), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies the minimum width of an element.
    /// </summary>
    public string MinWidth
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036761972));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036761972), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies minimum number of line boxes of a paragraph that 
    /// must be shown at the bottom of a page.
    /// </summary>
    public string Orphans
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036677891));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036677891), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Shorthand property for the outline color, style and width.
    /// </summary>
    public string Outline
    {
        // Same pattern as the other named properties, written on single lines.
        get { return GetPropertyValueText(StringTable.GetString(-1036679706)); }
        set { SetProperty(StringTable.GetString(-1036679706), value, string.Empty); }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Outline color.
    /// </summary>
    public string OutlineColor
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036911620));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036911620), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Outline style.
    /// </summary>
    public string OutlineStyle
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036911728));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036911728), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Outline width.
    /// </summary>
    public string OutlineWidth
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036911708));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036911708), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies whether content of a block container element is 
    /// clipped when it overflows the element's box.
    /// </summary>
    public string Overflow
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036691126));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036691126), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Shorthand property for setting 'padding-top', 'padding-right', 
    /// 'padding-bottom', and 'padding-left' at the same place in the style sheet.
    /// </summary>
    public string Padding
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036691111));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036691111), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Top padding.
    /// </summary>
    public string PaddingTop
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036691165));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036691165), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Right padding.
    /// </summary>
    public string PaddingRight
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036691185));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036691185), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Bottom padding.
    /// </summary>
    public string PaddingBottom
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036691097));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036691097), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Left padding.
    /// </summary>
    public string PaddingLeft
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036691076));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036691076), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Used to specify the page on which a box will be displayed.
    /// </summary>
    public string Page
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036683915));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036683915), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Used to specify page-breaking behavior after the box.
    /// </summary>
    public string PageBreakAfter
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036761320));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036761320), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Used to specify page-breaking behavior before the box.
    /// </summary>
    public string PageBreakBefore
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036761297));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036761297), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Used to specify page-breaking behavior inside the box's page area.
    /// </summary>
    public string PageBreakInside
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036761145));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036761145), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Shorthand property for the 'pause-before' and 'pause-after' properties.
    /// </summary>
    public string Pause
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036761192));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036761192), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies how long to pause after rendering an element.
    /// </summary>
    public string PauseAfter
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036761180));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036761180), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies how long to pause before rendering an element.
    /// </summary>
    public string PauseBefore
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036761162));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036761162), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies pitch of a voice.
    /// </summary>
    public string Pitch
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036683664));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036683664), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies variation in pitch of a voice.
    /// </summary>
    public string PitchRange
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036761527));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036761527), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Allows a specified sound to override the sound that is normally 
    /// played by the aural user agent.
    /// </summary>
    public string PlayDuring
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036761509));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036761509), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies the type of positioning used for an element. Value could be static, 
    /// relative, absolute, fixed, inherit.
    /// </summary>
    public string Position
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036690998));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036690998), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies quotation mark for any number of embedded quotations.
    /// </summary>
    public string Quotes
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036966118));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036966118), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies the richness of the voice.
    /// </summary>
    public string Richness
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036762771));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036762771), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// See top.
    /// Value can be length, percentage or 'auto'.
    /// </summary>
    public string Right
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036683469));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036683469), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies size of the box.
    /// Value can be auto, portrait, landscape or cmbination.
    /// </summary>
    public string Size
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036682125));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036682125), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies how text should be spoken - as normal 
    /// text, or spell out the text character-by-character. 
    /// </summary>
    public string Speak
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036762639));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036762639), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies whether table headers are spoken before every cell or only
    /// when they differ from the previous cell.
    /// </summary>
    public string SpeakHeader
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036762627));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036762627), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies how numerals are spoken.
    /// </summary>
    public string SpeakNumeral
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036762736));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036762736), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies how punctuation is spoken.
    /// </summary>
    public string SpeakPunctuation
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036762716));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036762716), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies speech rate.
    /// </summary>
    public string SpeechRate
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036762692));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036762692), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies the amount of emphasis a voice synthesizer 
    /// should give to a word.
    /// </summary>
    public string Stress
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036763037));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036763037), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies the algorithm used to lay out the table cells. The default 
    /// is 'auto', but if the other values are set to something other than 
    /// 'auto' the table rendering can be accelerated.
    /// </summary>
    public string TableLayout
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036763107));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036763107), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies the horizontal alignment of textual content.
    /// </summary>
    public string TextAlign
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036690983));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036690983), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies text decoration in addition to text-related property 
    /// settings, such as setting the font.
    /// </summary>
    public string TextDecoration
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036690966));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036690966), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies the indentation of the first line of text.
    /// </summary>
    public string TextIndent
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036685273));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036685273), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies application of a shadow effect to text.
    /// </summary>
    public string TextShadow
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036762255));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036762255), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Controls capitalization of text.
    /// </summary>
    public string TextTransform
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036678251));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036678251), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// These properties specify offsets for absolute positioning. 
    /// Values can be length, percentage or 'auto'.
    /// </summary>
    public string Top
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036705344));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036705344), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies directional embedding.
    /// </summary>
    public string UnicodeBidi
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036762339));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036762339), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// This property affects the vertical positioning inside a line box.
    /// </summary>
    public string VerticalAlign
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036691052));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036691052), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies whether the boxes generated by 
    /// an element are rendered.
    /// </summary>
    public string Visibility
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036691031));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036691031), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// A comma-separated list of voice names which can be the exact name 
    /// of a voice, a gender (male | 
    /// female | neutral  | inherit) or both gender and age
    /// </summary>
    public string VoiceFamily
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036762320));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036762320), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Refers to the median volume of the waveform.
    /// </summary>
    public string Volume
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036762173));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036762173), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies how white space should be handled in a text block.
    /// </summary>
    public string WhiteSpace
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036691386));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036691386), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies minimum number of line boxes of a paragraph that 
    /// must be shown at the top of a page.
    /// </summary>
    public string Widows
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036678005));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036678005), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies width of a box.
    /// </summary>
    public string Width
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036691014));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036691014), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies spacing behavior between words.
    /// </summary>
    public string WordSpacing
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036691354));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036691354), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Specifies layering or stacking order for positioned boxes.
    /// </summary>
    public string ZIndex
    {
        get
        {
            return GetPropertyValueText(StringTable.GetString(-1036691368));
        }
        set
        {
            SetProperty(StringTable.GetString(-1036691368), value, string.Empty);
        }
    }

    //---------------------------------------------------------------------
    public IDisposable Subscribe(IObserver<StyleDeclaration> observer)
    {
        // The handle returned by ObserverList is passed through. Ending a subscription is left to
        // whoever disposes it.
        return this.observers.Subscribe(observer);
    }

    //---------------------------------------------------------------------
    protected virtual void ReleaseResources(bool disposing)
    {
        // Subscribers are released first and the field is set to null, so a repeated call skips
        // the observer list. The stores are cleared only when disposing is true.
        if (disposing)
        {
            if (this.observers != null)
            {
                this.observers.Dispose();
                this.observers = null;
            }
            this.entries.Clear();
            this.propertyOrder.Clear();
        }
    }

    //---------------------------------------------------------------------
    public void Dispose()
    {
        // Always passes true. No finalizer in this class calls ReleaseResources with false.
        this.ReleaseResources(true);
    }

    //---------------------------------------------------------------------
    //------------------------------------------------------------------------
    /// <summary>Flags that guard the declaration against modification.</summary>
    internal sealed class ReadOnlyGuard : FlagSet
    {
        public static readonly int DefaultFlag;
        public static readonly int ReadOnlyFlag;
        public static readonly int ReservedFlag;
        public static readonly int ModifiedFlag;

        protected static readonly FlagSet.FlagSetTable FlagTable;
        /// <summary>
        /// The four flags are registered in a fixed order, and their values are whatever Register
        /// returns. The table is published to FlagTable only after all four are registered.
        /// </summary>
        static ReadOnlyGuard()
        {
            FlagSet.FlagSetTable table = new FlagSet.FlagSetTable();
            ReadOnlyFlag = table.Register(StringTable.GetString(-1036912451));
            ModifiedFlag = table.Register(StringTable.GetString(-1036911795));
            ReservedFlag = table.Register(StringTable.GetString(-1036911780));
            DefaultFlag = table.Register(StringTable.GetString(-1036911764));
            FlagTable = table;
        }
        //---------------------------------------------------------------------
        ///<summary>Constructor.</summary>
        public ReadOnlyGuard()
        {
            // Only DefaultFlag is set by this constructor. The read-only and modified flags are
            // not set here.
            Set(DefaultFlag);
        }


        //---------------------------------------------------------------------
        protected override FlagSet.FlagSetTable GetFlagTable() { return FlagTable; }

    }

    //---------
    //  IEnumerable<string> implementation: enumerates the property values.
    //---------
    public IEnumerator<string> GetEnumerator()
    {
        // Yields the text of each value, whereas the indexer yields property names.
        return new StringEnumerator(this);
    }

    //---------
    private sealed class StringEnumerator : IEnumerator<string>, System.Collections.IEnumerator, IDisposable
    {
        private readonly IEnumerator<PropertyEntry> inner;
        public StringEnumerator(StyleDeclaration declaration)
        {
            // Assigning the dictionary's struct enumerator to the interface boxes it once, so
            // MoveNext and Reset act on the same instance. Enumeration follows entries.Values, not
            // propertyOrder. Changing the declaration while enumerating makes the dictionary
            // enumerator throw InvalidOperationException.
            inner = (IEnumerator<PropertyEntry>)declaration.entries.Values.GetEnumerator();
        }
        // IDisposable interface.
        public void Dispose() { inner.Dispose(); }
        // IEnumerator interface.
        public bool MoveNext()
        {
            return inner.MoveNext();
        }
        // IEnumerator interface.
        public void Reset() { inner.Reset(); }
        #region IEnumerator<string> Members
        /// <summary>Return the next value i.e the property value.</summary>
        public string Current
        {
            get
            {
                // A stored entry without a value yields an empty string, so consumers never
                // receive null.
                var item = inner.Current.GetValue();
                if (item == null)
                    return string.Empty;
                return item.CSSText;
            }
        }
        #endregion // IEnumerator<string> Members
        #region IEnumerator Members
        /// <summary>Return the next value i.e the property value.</summary>
        object System.Collections.IEnumerator.Current { get { return Current; } }
        #endregion // IEnumerator Members
    }

    //---------
    //  IEnumerable<PropertyEntry> implementation.
    //---------
    IEnumerator<PropertyEntry> IEnumerable<PropertyEntry>.GetEnumerator()
    {
        // Only reachable through the IEnumerable<PropertyEntry> interface. A plain foreach over
        // the declaration binds to the string enumerator.
        return new EntryEnumerator(this);
    }

    //---------
    private sealed class EntryEnumerator : IEnumerator<PropertyEntry>, System.Collections.IEnumerator, IDisposable
    {
        private readonly IEnumerator<PropertyEntry> inner;
        public EntryEnumerator(StyleDeclaration declaration)
        {
            // Same boxing and ordering as StringEnumerator. The entries are returned as stored,
            // not cloned, so changes made through them reach this declaration.
            inner = (IEnumerator<PropertyEntry>)declaration.entries.Values.GetEnumerator();
        }
        // IDisposable interface.
        public void Dispose() { inner.Dispose(); }
        // IEnumerator interface.
        public bool MoveNext()
        {
            return inner.MoveNext();
        }
        // IEnumerator interface.
        public void Reset() { inner.Reset(); }
        #region IEnumerator<PropertyEntry> Members
        /// <summary>Return the next property value.</summary>
        public PropertyEntry Current { get { return inner.Current; } }
        #endregion // IEnumerator<PropertyEntry> Members
        #region IEnumerator Members
        /// <summary>Return the next value i.e the property value.</summary>
        object System.Collections.IEnumerator.Current { get { return Current; } }
        #endregion // IEnumerator Members
    }

    //---------
    IEnumerator IEnumerable.GetEnumerator()
    {
        //---
        return this.GetEnumerator();
    }

    //---------------------------
    public override System.Type GetPublicType()
    {
        // Reports the interface type rather than this internal class.
        return typeof(ICssDeclaration);
    }
}
