using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Represents a single CSS style declaration block. When it belongs to an element it holds the
/// declarations of the STYLE attribute; when it belongs to a CSS rule it holds the rule's declarations.
/// Exposes the CSS2 properties as well as methods for manipulating individual properties by name.
/// </summary>
internal class CssStyleDeclaration : CssObject, ICssStyleDeclaration2, IEnumerable<string>, IEnumerable, ICssStyleDeclaration, IEnumerable<CssEntry>, IDisposable, IObservableSource<CssStyleDeclaration>
{
    /// <summary>
    /// Maps property names and keys to ids and back, and turns declaration text into a temporary
    /// block. Every name lookup in this class goes through it.
    /// </summary>
    internal readonly IStyleEngine Host;

    private CssValue originalDisplayValue;

    /// <summary>
    /// Holds property ids in the order they were first set, and backs the indexer. Every id here
    /// has exactly one entry in entries; PutEntry, RemoveProperty and ClearEntries update both
    /// collections together to keep them in step.
    /// </summary>
    private readonly System.Collections.Generic.List<int> propertyOrder = new System.Collections.Generic.List<int>();

    /// <summary>
    /// Maps a property id to its entry, with at most one entry per id.
    /// </summary>
    private Dictionary<int, CssEntry> entries = new Dictionary<int, CssEntry>();

    private ObserverList<CssStyleDeclaration> observers = new ObserverList<CssStyleDeclaration>();

    public readonly CssFlags Flags = new CssFlags();

    internal CssStyleDeclaration(IStyleEngine context)
    {
        // context must not be null, since it is dereferenced before being stored in Host.
        context.dziu().eagw().Metrics.eiqo();
        Host = context;
    }

    /// <summary>
    /// The value the display property had before it was first overwritten.
    /// </summary>
    public CssValue OriginalDisplayValue
    {
        // Null until SetEntryValue first captures a display value. Clearing, the CSSText setter
        // and CopyFrom never reset it.
        get
        {
            return originalDisplayValue;
        }

        private set
        {
            originalDisplayValue = value;
        }
    }

    /// <summary>
    /// The parsable textual representation of the declaration block (excluding the curly braces).
    /// </summary>
    public string CSSText
    {
        get
        {
            return CssSerializer.arqu((ICssStyleDeclaration2)this);
        }
        set
        {
            if (Flags.cnok(CssFlags.ReadOnlyFlag))
                ReadErrors.enda();
            // Clearing happens before parsing, so null or empty text leaves the block with no
            // properties.
            if (entries != null)
            { 
                entries.Clear();
            }

            if (propertyOrder != null)
                propertyOrder.Clear();

            if (!string.IsNullOrEmpty(value))
            {
                // The text is parsed into a separate block and only its entries are taken over;
                // that block's Flags are not copied.
                CssStyleDeclaration temp = (CssStyleDeclaration)Host.__n34a0e757ec35283d923c53ef(value, null);

                // Entries of the parsed block go through PutEntry, so each id lands in both
                // entries and propertyOrder. The resulting order is the temporary block's
                // dictionary enumeration order, not its propertyOrder.
                foreach (KeyValuePair <int, CssEntry> kvp in temp.entries)
                {
                    PutEntry(kvp.Value);
                }
            }

            // Subscribers are notified even when the new text is empty or yields no entries.
            observers.__n5f85a238ebee0a1f6562c657(this);
        }
    }

    /// <summary>
    /// The number of properties that have been explicitly set in this style declaration. The range of valid indices is 0 to length-1 inclusive.
    /// </summary>
    public virtual int Length
    {
        get
        {
            // Counts every stored entry, including one whose value is null; this matches
            // propertyOrder.Count as long as the two stay in step.
            return entries.Count;
        }
    }

    /// <summary>
    /// Used to retrieve the properties that have been explicitly set in this style declaration.
    /// </summary>
    /// <param name="index">Index of the property name to retrieve.</param>
    /// <returns>
    /// The name of the property at this ordinal position. The empty string if no property exists at this position.
    /// </returns>
    public string this[int index]
    {
        get
        {
            // The bounds come from propertyOrder, not entries. For an empty block Count - 1 is -1,
            // so index 0 already returns the empty string.
            if (index < 0 || (propertyOrder.Count - 1) < index)
                return string.Empty;

            int pid = propertyOrder[index];
            // An id with no entry also gives the empty string rather than an exception.
            CssEntry val = FindByIndex(pid);
            if (val == null)
                return string.Empty;

            // Host maps the stored id back to a property name. Positions reflect first insertion,
            // since PutEntry never moves an id that is already present.
            return Host.dziy(val.dfji());
        }
    }

    /// <summary>
    /// The CSS rule that contains this declaration block or null if this CSSStyleDeclaration is not attached to a CSSRule.
    /// </summary>
    public virtual ICssRule ParentRule
    {
        get
        {
            // Always null in this class.
            return null;
        }
    }

    /// <summary>
    /// Returns if any property equals by id and return its with CssValue object in cssValueObj parameter
    /// </summary>
    /// <param name="propertyID">Id of the property.</param>
    /// <param name="cssValueObj">CssValue object if the property exists in this style declaration, null otherwise</param>
    /// <returns>true if the property exists in this style declaration, false otherwise</returns>
    public bool TryGetValueByIndex(int propertyID, out CssValue cssValueObj)
    {
        CssEntry decl = FindByIndex(propertyID);
        if (decl != null)
        {
            // An entry can exist and still give false here. A value is returned only when dfjq()
            // holds; otherwise the out value is null.
            if (decl.dfjq())
            {
                cssValueObj = decl.dfju();
                return true;
            }
        }

        cssValueObj = null;
        return false;
    }

    public bool IsImportantAt(int id)
    {
        CssEntry decl = FindByIndex(id);
        // False both for a missing entry and for an entry where dfjq() does not hold.
        return decl != null && decl.dfjq();
    }

    /// <summary>
    /// Used to retrieve the value of a CSS property if it has been explicitly set within this declaration block.
    /// </summary>
    /// <param name="input">The name of the property.</param>
    /// <returns>The value of the property if it has been explicitly set for this declaration block. Returns the empty string if the property has not been set.</returns>
    public string GetPropertyValue(string input)
    {
        int id = Host.dziz(input);
        // An unknown name and an entry without a value both give the empty string.
        CssValue val = GetValueByIndex(id);
        if (val == null)
            return string.Empty;

        CssWriter writer = new CssWriter();
        // Indexing directly is sound here, because a non-null value means FindByIndex found the
        // entry. The writer is set up from that entry's dfjo() before the value is serialized.
        writer.__n5a1b2ee6493f500427bbdea3(entries[id].dfjo());
        return CssSerializer.arqu(val, (IRenderOptions)writer);
    }

    public CssValue GetPropertyCssValue(string input)
    {
        // Returns null for an unknown name, for a property that is not set, and for an entry
        // without a value.
        return GetValueByIndex(Host.dziz(input));
    }

    public CssValue GetValueByKey(IPropertyKey key)
    {
        return GetValueByIndex(Host.dziz(key));
    }

    public virtual CssValue GetValueByIndex(int pid)
    {
        // Null when there is no entry for the id, or when the entry holds no value.
        CssEntry decl = FindByIndex(pid);
        if (decl == null)
            return null;

        return decl.dfju();
    }

    /// <summary>
    /// Used to remove a CSS property if it has been explicitly set within this declaration block.
    /// </summary>
    /// <param name="input">The name of the property.</param>
    /// <returns>The value of the property if it has been explicitly set for this declaration block prior to the removal occurring. Returns the empty string if the property has not been set or the property name does not correspond to a known CSS property.</returns>
    public string RemoveProperty(string input)
    {
        if (Flags.cnok(CssFlags.ReadOnlyFlag))
            ReadErrors.enda();
        // A name Host cannot map, or a property that is not set, returns the empty string without
        // notifying anyone.
        CssEntry attr = FindByName(input);
        if (attr == null)
            return string.Empty;

        CssValue val = GetValueByIndex(attr.dfji());
        // The id is removed from both collections together so the indexer and Length stay in step.
        entries.Remove(attr.dfji());
        propertyOrder.Remove(attr.dfji());
        observers.__n5f85a238ebee0a1f6562c657(this);
        return val != null ? val.CSSText : string.Empty;
    }

    /// <summary>
    /// Used to retrieve the priority of a CSS property if it has been explicitly set within this declaration block.
    /// </summary>
    /// <param name="name">The name of the property.</param>
    /// <returns>The priority of the property, or the empty string if no priority has been set.</returns>
    public string GetPropertyPriority(string name)
    {
        CssEntry decl = FindByName(name);
        // Gives the empty string unless the entry exists and dfjk() holds. The returned text is a
        // fixed table string, not something read from the entry.
        if (decl == null || !decl.dfjk())
            return string.Empty;

        return StringTable.gsek(-702064907);
    }
    
    /// <summary>
    /// Sets a CSS property using [propName] in this CSS declaration block.
    /// For example, 'color' represents the color property.
    /// For example, 'font-size' represents the font size property.
    /// </summary>
    /// <param name="propName">The name of the property.</param>
    /// <param name="propVal">The new value of the property. An empty value removes the property.</param>
    public void SetProperty(string propName, string propVal)
    {
        SetProperty(propName, propVal, string.Empty);
    }

    /// <summary>
    /// Sets a CSS property using [propName] in this CSS declaration block.
    /// For example, 'color' represents the color property.
    /// For example, 'font-size' represents the font size property.
    /// </summary>
    /// <param name="propName">The name of the property.</param>
    /// <param name="propVal">The new value of the property. An empty value removes the property.</param>
    /// <param name="compare">The priority of the property, or the empty string.
    /// Any other priority leaves the declaration unchanged.</param>
    public void SetProperty(string propName, string propVal, string compare)
    {
        // The read-only check comes before name validation and before removal.
        if (Flags.cnok(CssFlags.ReadOnlyFlag))
            ReadErrors.enda();

        string name = propName.ToLower(Culture.eedc);
        // A name Host cannot map to an id (-1) is dropped silently: nothing changes and no
        // subscriber is notified. The lookup uses the lowercased name, so "Font-Size" and
        // "font-size" are looked up the same way.
        if (Host.dziz(name) == -1)
            return;

        // A null or empty value means removal, which RemoveProperty carries out. It notifies
        // subscribers only when the property was actually set.
        if (string.IsNullOrEmpty(propVal))
        {
            RemoveProperty(name);
            return;
        }

        // The priority is matched case-insensitively against one table string, and a match is
        // prefixed with another before formatting. An empty priority adds no suffix. Any other
        // priority makes the whole call a no-op, with no change and no notification.
        if (string.IsNullOrEmpty(compare))
            compare = string.Empty;
        else if (string.Equals(compare, StringTable.gsek(-702064907), StringComparison.OrdinalIgnoreCase))
            compare = StringTable.gsek(-702064955) + compare;
        else
            return;

        string input = string.Format(StringTable.gsek(-702064931), propName, propVal, compare);
        CssStyleDeclaration temp = (CssStyleDeclaration)Host.__n34a0e757ec35283d923c53ef(input, null);

        // Entries are merged, not replaced wholesale. An id already present keeps its place in
        // propertyOrder and takes the new entry, a new id is appended, and every other property
        // stays as it was.
        foreach (KeyValuePair<int, CssEntry> kvp in temp.entries)
        {
            PutEntry(kvp.Value);
        }

        observers.__n5f85a238ebee0a1f6562c657(this);
    }

    internal CssEntry FindByKey(IPropertyKey key)
    {
        return FindByIndex(Host.dziz(key));
    }

    internal CssEntry FindByName(string propName)
    {
        return FindByIndex(Host.dziz(propName));
    }

    internal virtual CssEntry FindByIndex(int pid)
    {
        // Any id with no entry, including -1 for an unknown name, gives null.
        if (entries.ContainsKey(pid))
            return entries[pid];

        return null;
    }

    internal CssEntry GetOrCreateEntry(int pid)
    {
        CssEntry decl = FindByIndex(pid);

        // A missing id gets a fresh entry registered through PutEntry. It is appended to
        // propertyOrder and counts toward Length at once, even before any value is written to it.
        if (decl == null)
        {
            CssEntry item = new CssEntry(pid);
            decl = item;
            PutEntry(item);
        }

        return decl;
    }

    public void SetPropertyByIndex(int pid, CssValue value, bool lax)
    {
        SetPropertyByIndexFull(pid, value, lax, false);
    }

    public void SetPropertyByIndexFull(int pid, CssValue value, bool lax, bool nes)
    {
        // Creates the entry if needed and writes the value and both switches directly. Subscribers
        // are not notified on this path.
        CssEntry item = GetOrCreateEntry(pid);
        item.dfjv(value);
        item.dfjl(lax);
        item.dfjt(nes);
    }

    public void AddEntryByName(string propertyName, CssValue cssValue, bool? lax)
    {
        AddEntry(Host.dziz(propertyName), cssValue, lax);
    }

    public void AddEntry(int pid, CssValue cssValue, bool? lax)
    {
        Flags.cnol(CssFlags.AddingFlag);
        CssEntry item = GetOrCreateEntry(pid);
        item.dfjr(true);
        item.dfjv(cssValue);
        // A null lax leaves the entry's existing dfjl setting unchanged; a new entry keeps
        // whatever CssEntry starts with. Subscribers are not notified here either.
        if (lax.HasValue)
            item.dfjl(lax.Value);
    }

    public void SetEntryValue(int pid, CssValue value)
    {
        CssEntry attr = GetOrCreateEntry(pid);

        // The id is compared with the one Host gives for the same name the Display accessor uses,
        // so only the display entry is tracked. The old value is captured only when dfjq() holds
        // for it and nothing has been captured yet, so OriginalDisplayValue keeps the first such
        // value for the life of this block.
        if (attr.dfji() == Host.dziz(StringTable.gsek(-702287238)))
        {
            if (attr.dfjq() && OriginalDisplayValue == null)
                OriginalDisplayValue = attr.dfju();
        }

        // This must stay after the capture above; overwriting first would record the new value as
        // the original one.
        attr.dfjx(value);
    }

    /// <summary>
    /// Adds property to hashtable.
    /// If the hashtable already contains property with the same ID, property replaced by new one.
    /// Also property added into the order
    /// </summary>
    /// <param name="prop"></param>
    private void PutEntry(CssEntry prop)
    {
        // Avoid property to be added many times in the order list
        if (entries.ContainsKey(prop.dfji()) == false)
            propertyOrder.Add(prop.dfji());

        entries[prop.dfji()] = prop;
    }

    protected void ClearEntries()
    {
        entries.Clear();
        propertyOrder.Clear();
    }

    public void CopyFrom(CssStyleDeclaration style)
    {
        // Clearing comes first, so copying a block into itself leaves it empty.
        ClearEntries();

        // The order follows the source dictionary's enumeration, not the source's propertyOrder.
        // Each entry is taken through dfjy() before it is stored here.
        foreach (CssEntry decl in style.entries.Values)
        {
            PutEntry(decl.dfjy());
        }

        // OriginalDisplayValue is not copied, and no subscriber is notified of the copy.
        Flags.cnol(style.Flags);
    }

    /// <summary>
    /// Retrieves an enumerator that iterates through the collection
    /// </summary>
    /// <returns>Returns an enumerator to iterate through the collection</returns>
    public IEnumerator<string> GetEnumerator()
    {
        return new CssValueEnumerator(this);
    }

    IEnumerator<CssEntry> IEnumerable<CssEntry>.GetEnumerator()
    {
        return new CssEntryEnumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public override Type GetInterfaceType()
    {
        return typeof(ICssStyleDeclaration2);
    }

    /// <summary>
    /// Specifies the direction (behind, far-left, left, center-left, center, center-right, right, far-right, behind, leftwards or rightwards) from which sounds will seem to emanate.
    /// </summary>
    public string Azimuth
    {
        get
        {
            // Every style accessor below has this shape. The getter returns the empty string when
            // the property is not set. The setter goes through SetProperty with no priority, so an
            // empty value removes the property, the read-only check applies and subscribers are
            // notified.
            return GetPropertyValue(StringTable.gsek(-702332602));
        }

        set
        {
            SetProperty(StringTable.gsek(-702332602), value, string.Empty);
        }
    }

    /// <summary>
    /// Shorthand property for setting the background properties.
    /// Possible values: [[ <uri> || <color> ] <background-repeat> || <background-attachment> || <background-position>] | inherit
    /// </summary>
    public string Background
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702356440));
        }

        set
        {
            SetProperty(StringTable.gsek(-702356440), value, string.Empty);
        }
    }

    /// <summary>
    /// If an image is specified, this attribute specifies whether the image is fixed with regard to the viewport (fixed) or scrolls along with the document (scroll).
    /// </summary>
    public string BackgroundAttachment
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702332612));
        }

        set
        {
            SetProperty(StringTable.gsek(-702332612), value, string.Empty);
        }
    }

    /// <summary>
    /// The background color of an element.
    /// Possible values: <color> | transparent
    /// </summary>
    public string BackgroundColor
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287541));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287541), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <uri> | none
    ///                  The value of this property specifies one or more background images which occurs on an element.
    /// </summary>
    public string BackgroundImage
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287534));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287534), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies the initial position of the background image.
    /// Possible values: [ [ <percentage> | <length> ]{1,2} | [ [top | center | bottom] || [left | center | right] ] ] | inherit
    /// </summary>
    public string BackgroundPosition
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702332672));
        }

        set
        {
            SetProperty(StringTable.gsek(-702332672), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies whether the background image (if any) is repeated and how.
    /// Possible values: repeat | repeat-x | repeat-y | no-repeat | inherit
    /// </summary>
    public string BackgroundRepeat
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702332588));
        }

        set
        {
            SetProperty(StringTable.gsek(-702332588), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: [ 'border-top-width' || 'border-right-width' || 'border-bottom-width' || 'border-left-width' ] [ 'border-top-style' || 'border-right-style' || 'border-bottom-style' || 'border-left-style' ] [ 'border-top-color' || 'border-right-color' || 'border-bottom-color' || 'border-left-color' ] | inherit
    /// Shorthand property for setting border width, style, and color.
    /// </summary>
    public string Border
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702317800));
        }

        set
        {
            SetProperty(StringTable.gsek(-702317800), value, string.Empty);
        }
    }
    /// <summary>
    /// Possible values: collapse | separate | inherit
    /// Table border model.
    /// </summary>
    public string BorderCollapse
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287559));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287559), value, string.Empty);
        }
    }

    /// <summary>
    /// This shorthand property sets the color of the four borders. It can have from one to four values, and the values are set on the different sides as for border-width.
    /// Possible values: <color>{1,4} | transparent | inherit
    /// </summary>
    public string BorderColor
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287609));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287609), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies the amount of space between borders surrounding table cells (if separate borders are used).
    /// Possible values: <length> <length>? | inherit
    /// </summary>
    public string BorderSpacing
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702331556));
        }

        set
        {
            SetProperty(StringTable.gsek(-702331556), value, string.Empty);
        }
    }

    /// <summary>
    /// This shorthand property sets the style of the four borders. It can have from one to four values, and the values are set on the different sides as for border-width.
    /// Possible values: <border-style>{1,4} | inherit
    /// </summary>
    public string BorderStyle
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287598));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287598), value, string.Empty);
        }
    }

    /// <summary>
    /// Shorthand property for setting border width, style, and color on top of border.
    /// Possible values: [ 'border-top-width' || 'border-style' || <'border-top-color'> ] | inherit
    /// </summary>
    public string BorderTop
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287160));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287160), value, string.Empty);
        }
    }

    /// <summary>
    /// Shorthand property for setting border width, style, and color on right of border.
    /// Possible values: [ 'border-right-width' || 'border-style' || <'border-right-color'> ] | inherit
    /// </summary>
    public string BorderRight
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287143));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287143), value, string.Empty);
        }
    }

    /// <summary>
    /// Shorthand property for setting border width, style, and color on bottom of border.
    /// Possible values: [ 'border-bottom-width' || 'border-style' || <'border-bottom-color'> ] | inherit
    /// </summary>
    public string BorderBottom
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287196));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287196), value, string.Empty);
        }
    }

    /// <summary>
    /// Shorthand property for setting border width, style, and color on left of border.
    /// Possible values: [ 'border-left-width' || 'border-style' || <'border-left-color'> ] | inherit
    /// </summary>
    public string BorderLeft
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287184));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287184), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <color> | inherit
    /// The color of the top border.
    /// </summary>
    public string BorderTopColor
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702318937));
        }

        set
        {
            SetProperty(StringTable.gsek(-702318937), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <color> | inherit
    /// Possible values same as border-top-color | inherit
    /// </summary>
    public string BorderRightColor
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702318859));
        }

        set
        {
            SetProperty(StringTable.gsek(-702318859), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <color> | inherit
    /// Possible values same as border-top-color | inherit
    /// </summary>
    public string BorderBottomColor
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702319300));
        }

        set
        {
            SetProperty(StringTable.gsek(-702319300), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <color> | inherit
    /// Possible values same as border-top-color | inherit
    /// </summary>
    public string BorderLeftColor
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702318867));
        }

        set
        {
            SetProperty(StringTable.gsek(-702318867), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: dashed | dotted | double | groove | hidden | inherit | inset | none | outset | ridge | solid
    /// The style of the top border.
    /// </summary>
    public string BorderTopStyle
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702318596));
        }

        set
        {
            SetProperty(StringTable.gsek(-702318596), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: dashed | dotted | double | groove | hidden | inherit | inset | none | outset | ridge | solid
    /// Possible values same as border-top-style | inherit
    /// </summary>
    public string BorderRightStyle
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702319054));
        }

        set
        {
            SetProperty(StringTable.gsek(-702319054), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: dashed | dotted | double | groove | hidden | inherit | inset | none | outset | ridge | solid
    /// Possible values same as border-top-style | inherit
    /// </summary>
    public string BorderBottomStyle
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702318983));
        }

        set
        {
            SetProperty(StringTable.gsek(-702318983), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: dashed | dotted | double | groove | hidden | inherit | inset | none | outset | ridge | solid
    /// Possible values same as border-top-style | inherit
    /// </summary>
    public string BorderLeftStyle
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702319062));
        }

        set
        {
            SetProperty(StringTable.gsek(-702319062), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: thin | medium | thick | <length> | inherit
    /// The width of the top border.
    /// </summary>
    public string BorderTopWidth
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702318791));
        }

        set
        {
            SetProperty(StringTable.gsek(-702318791), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: thin | medium | thick | <length> | inherit
    /// Possible values same as border-top-width.
    /// </summary>
    public string BorderRightWidth
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702318769));
        }

        set
        {
            SetProperty(StringTable.gsek(-702318769), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: thin | medium | thick | <length> | inherit
    /// Possible values same as border-top-width.
    /// </summary>
    public string BorderBottomWidth
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702318666));
        }

        set
        {
            SetProperty(StringTable.gsek(-702318666), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: thin | medium | thick | <length> | inherit
    /// Possible values same as border-top-width.
    /// </summary>
    public string BorderLeftWidth
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702318745));
        }

        set
        {
            SetProperty(StringTable.gsek(-702318745), value, string.Empty);
        }
    }

    /// <summary>
    /// This shorthand property sets the thickness of the four borders. They are ordered like the four edges: top, right, bottom, and left. If there is only one value, it applies to all edges; if there are two values, the top and bottom borders are set to the first value and the right and left are set to the second.
    /// Possible values: <border-width>{1,4} | inherit
    /// </summary>
    public string BorderWidth
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287107));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287107), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies how far an absolutely positioned box's bottom margin edge is offset above the bottom of the box's 'containing block'. For relatively positioned boxes, the offset is with respect to the bottom edge of the box itself.
    /// Possible values: <length> | <percentage> | auto | inherit
    /// </summary>
    public string Bottom
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702293335));
        }

        set
        {
            SetProperty(StringTable.gsek(-702293335), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies the placement of a table's caption.
    /// Possible values: top | bottom | inherit
    /// </summary>
    public string CaptionSide
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702317683));
        }

        set
        {
            SetProperty(StringTable.gsek(-702317683), value, string.Empty);
        }
    }

    /// <summary>
    /// Indicates which sides of an element's box(es) may not be adjacent to an earlier floating box.
    /// Possible values: none | left | right | both | inherit
    /// </summary>
    public string Clear
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702293546));
        }

        set
        {
            SetProperty(StringTable.gsek(-702293546), value, string.Empty);
        }
    }

    /// <summary>
    /// Defines the clipping region.
    /// Possible values: <shape> | auto | inherit
    /// </summary>
    public string Clip
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287230));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287230), value, string.Empty);
        }
    }

    /// <summary>
    /// Describes the foreground color of an element's text content.
    /// Possible values: <color> | inherit
    /// </summary>
    public string Color
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702316250));
        }

        set
        {
            SetProperty(StringTable.gsek(-702316250), value, string.Empty);
        }
    }

    /// <summary>
    /// Generated content, used with the :before and :after pseudo-elements.
    /// Possible values: [ <string> | <uri> | <counter> | attr(X) | open-quote | close-quote | no-open-quote | no-close-quote ]+ | inherit
    /// </summary>
    public string Content
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287741));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287741), value, string.Empty);
        }
    }

    /// <summary>
    /// This property manages counters. Specifies which counters are incremented when an element is rendered.
    /// Possible values: [ <identifier> <integer>? ]+ | none | inherit
    /// </summary>
    public string CounterIncrement
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702064984));
        }

        set
        {
            SetProperty(StringTable.gsek(-702064984), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies which counters are reset when an element is rendered.
    /// Possible values: [ <identifier> <integer>? ]+ | none | inherit
    /// </summary>
    public string CounterReset
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702041332));
        }

        set
        {
            SetProperty(StringTable.gsek(-702041332), value, string.Empty);
        }
    }

    /// <summary>
    /// Shorthand property for setting 'cue-before' and 'cue-after'.
    /// Possible values: [ <cue-after> || <cue-before> ] | inherit
    /// </summary>
    public string Cue
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702356184));
        }

        set
        {
            SetProperty(StringTable.gsek(-702356184), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies a sound to be played immediately after an element's content is spoken.
    /// Possible values: <uri> | none | inherit
    /// </summary>
    public string CueAfter
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702356190));
        }

        set
        {
            SetProperty(StringTable.gsek(-702356190), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies a sound to be played immediately before an element's content is spoken.
    /// Possible values: <uri> | none | inherit
    /// </summary>
    public string CueBefore
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702356174));
        }

        set
        {
            SetProperty(StringTable.gsek(-702356174), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies the type of cursor to be displayed when pointing
    /// Possible values: [ [<uri> ,]* [auto | crosshair | default | pointer | move | e-resize | ne-resize | nw-resize | n-resize | se-resize | sw-resize | s-resize | w-resize | text | wait | help | progress] ] | inherit
    /// </summary>
    public string Cursor
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287211));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287211), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies the direction of content i.e. the direction of text, table layout, the direction of embeddings and override for the Unicode bidirectional algorithm, the relative block progression, and the alignment of text in tables.
    /// Possible values: ltr | rtl | inherit
    /// </summary>
    public string Direction
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287254));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287254), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies the type of rendering box used for an element.
    /// Possible values: [ block | compact | inline | inline-block | inline-table | list-item | marker | none | run-in | table | table-caption | table-cell | table-column | table-column-group | table-footer-group | table-header-group | table-row | table-row-group ] | inherit
    /// </summary>
    public string Display
    {
        get
        {
            // SetEntryValue compares ids against this same name when it captures
            // OriginalDisplayValue.
            return GetPropertyValue(StringTable.gsek(-702287238));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287238), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies the elevation, the vertical angle, from which sounds emanate. Elevations above the listener are positive, and elevations below are negative.
    /// Possible values: [-90deg-90deg] | below | level | above | higher | lower | inherit
    /// </summary>
    public string Elevation
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702379750));
        }

        set
        {
            SetProperty(StringTable.gsek(-702379750), value, string.Empty);
        }
    }

    /// <summary>
    /// Controls whether borders and backgrounds are drawn around and behind empty cells.
    /// Possible values: show | hide | inherit
    /// </summary>
    public string EmptyCells
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702379280));
        }

        set
        {
            SetProperty(StringTable.gsek(-702379280), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies whether a box should float to the left or right, or not at all.
    /// Possible values: left | right | none | inherit
    /// </summary>
    public string Float
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702317977));
        }

        set
        {
            SetProperty(StringTable.gsek(-702317977), value, string.Empty);
        }
    }

    /// <summary>
    /// Shorthand property for setting the style, variant, weight, size, line height and family of an element's font.
    /// Possible values: [ [ <font-style> || <font-variant> || <font-weight> ]? <font-size> [ / <line-height> ]? <font-family> ] | caption | icon | menu | message-box | small-caption | status-bar | inherit
    /// </summary>
    public string Font
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702315568));
        }

        set
        {
            SetProperty(StringTable.gsek(-702315568), value, string.Empty);
        }
    }

    /// <summary>
    /// Indicates which font family is used to display the text in an element.
    /// Possible values: [[ <family-name> | <generic-family> ] [, <family-name> | <generic-family>]* ] | inherit
    /// A list of family names or a generic family name.
    /// </summary>
    public string FontFamily
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287267));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287267), value, string.Empty);
        }
    }

    /// <summary>
    /// Indicates the font size of the text in an element.
    /// Possible values: <absolute-size> | <relative-size> | <length> | <percentage> | inherit
    /// </summary>
    public string FontSize
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287313));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287313), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies that font size should be adjusted based on the lowercase (x-height) letter of the font.
    /// Possible values: none | <number> | inherit
    /// </summary>
    public string FontSizeAdjust
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702319254));
        }

        set
        {
            SetProperty(StringTable.gsek(-702319254), value, string.Empty);
        }
    }

    /// <summary>
    /// Indicates a desired horizontal stretch for glyphs used to render the text.
    /// Possible values: normal | wider | narrower | ultra-condensed | extra-condensed | condensed | semi-condensed | semi-expanded | expanded | extra-expanded | ultra-expanded | inherit
    /// </summary>
    public string FontStretch
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702355748));
        }

        set
        {
            SetProperty(StringTable.gsek(-702355748), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies whether the font style should be italic or oblique.
    /// Possible values: normal | italic | oblique | inherit
    /// </summary>
    public string FontStyle
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287297));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287297), value, string.Empty);
        }
    }

    /// <summary>
    /// This property indicates whether a font should be displayed using small-caps form.
    /// Possible values: normal | small-caps | inherit
    /// </summary>
    public string FontVariant
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287352));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287352), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies weight of the font.
    /// Possible values: normal | bold | bolder | lighter | 100 | 200 | 300 | 400 | 500 | 600 | 700 | 800 | 900 | inherit
    /// </summary>
    public string FontWeight
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287333));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287333), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies the content height of boxes generated by block-level and replaced elements.
    /// Possible values: <length> | <percentage> | auto | inherit
    /// </summary>
    public string Height
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286875));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286875), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies how far an absolutely positioned box's left margin edge is offset to the right of the left edge of the box's 'containing block'.  For relatively positioned boxes, the offset is with respect to the left edge of the box itself.
    /// Possible values: <length> | <percentage> | auto | inherit
    /// </summary>
    public string Left
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286854));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286854), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies extra spacing around text characters, beyond that usually allowed by the font.
    /// Possible values: normal | <length> | inherit
    /// </summary>
    public string LetterSpacing
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286348));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286348), value, string.Empty);
        }
    }

    /// <summary>
    /// This property describes how much space is used for a line. A too small line height will result in text that overlaps.
    /// Possible values: normal | <length> | <number> | <percentage> | inherit
    /// </summary>
    public string LineHeight
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286899));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286899), value, string.Empty);
        }
    }

    /// <summary>
    /// Shorthand property for setting 'list-style-type', 'list-style-image', and 'list-style-position'.
    /// Possible values: [ <'list-style-type'> || <'list-style-position'> || <'list-style-image'> ] | inherit
    /// </summary>
    public string ListStyle
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702064976));
        }

        set
        {
            SetProperty(StringTable.gsek(-702064976), value, string.Empty);
        }
    }

    /// <summary>
    /// Sets the image that will be used as the list item marker.
    /// Possible values: <uri> | none | inherit
    /// </summary>
    public string ListStyleImage
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286881));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286881), value, string.Empty);
        }
    }

    /// <summary>
    /// Indicates how the list item marker is drawn with regard to the content.
    /// Possible values: inside | outside | inherit
    /// </summary>
    public string ListStylePosition
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702065023));
        }

        set
        {
            SetProperty(StringTable.gsek(-702065023), value, string.Empty);
        }
    }

    /// <summary>
    /// Describes how the list item marker is rendered.
    /// Possible values: armenian | circle | decimal | decimal-leading-zero | disc | georgian | lower-alpha | lower-greek | lower-latin | lower-roman | none | square | upper-alpha | upper-latin | upper-roman | inherit
    /// </summary>
    public string ListStyleType
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286938));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286938), value, string.Empty);
        }
    }

    /// <summary>
    /// This is a shorthand property for setting 'margin-top', 'margin-right', 'margin-bottom', and 'margin-left' at the same place in the style sheet.
    /// Possible values: <margin-width>{1,4} | inherit
    /// </summary>
    public string Margin
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286964));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286964), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <margin-width> | inherit
    /// Sets the top margin of a box.
    /// </summary>
    public string MarginTop
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287030));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287030), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <margin-width> | inherit
    /// Sets the right margin of a box.
    /// </summary>
    public string MarginRight
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286977));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286977), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <margin-width> | inherit
    /// Sets the bottom margin of a box.
    /// </summary>
    public string MarginBottom
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286975));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286975), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <margin-width> | inherit
    /// Sets the left margin of a box.
    /// </summary>
    public string MarginLeft
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286995));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286995), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies how far a marker box is offset from the principal block box.
    /// Possible values: <length> | auto | inherit
    /// </summary>
    public string MarkerOffset
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702065045));
        }

        set
        {
            SetProperty(StringTable.gsek(-702065045), value, string.Empty);
        }
    }

    /// <summary>
    /// Used for crop marks and cross marks
    /// Possible values: [ crop || cross ] | none | inherit
    /// </summary>
    public string Marks
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702052336));
        }

        set
        {
            SetProperty(StringTable.gsek(-702052336), value, string.Empty);
        }
    }

    /// <summary>
    /// This value is a length or a percentage. Negative values are not allowed. The maximum height is used to make the values smaller only if the used value would be larger than this value.
    /// Possible values: <length> | <percentage> | inherit
    /// </summary>
    public string MaxHeight
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702355430));
        }

        set
        {
            SetProperty(StringTable.gsek(-702355430), value, string.Empty);
        }
    }

    /// <summary>
    /// This value is a length or percentage. Negative values are not allowed.The maximum width is used to make the values smaller only if the used value would be larger than this value.
    /// Possible values: <length> | <percentage> | inherit
    /// </summary>
    public string MaxWidth
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287013));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287013), value, string.Empty);
        }
    }

    /// <summary>
    /// This value is a length or percentage. Negative values are not allowed. The minimum height is used to make the values larger only if the used value would be smaller than this value.
    /// Possible values: <length> | <percentage> | inherit
    /// </summary>
    public string MinHeight
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702355082));
        }

        set
        {
            SetProperty(StringTable.gsek(-702355082), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <length> | <percentage> | inherit
    /// The minimum width is used to make the values larger only if the used value would be smaller than this value.
    /// </summary>
    public string MinWidth
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702355129));
        }

        set
        {
            SetProperty(StringTable.gsek(-702355129), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies the minimum number of lines of a paragraph that must be left at the bottom of a page.
    /// Possible values: <integer> | inherit
    /// </summary>
    public string Orphans
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702340752));
        }

        set
        {
            SetProperty(StringTable.gsek(-702340752), value, string.Empty);
        }
    }

    /// <summary>
    /// Shorthand property for setting 'outline-color', 'outline-style', and 'outline-width'.
    /// Possible values: [ <'outline-color'> || <'outline-style'> || <'outline-width'> ] | inherit
    /// </summary>
    public string Outline
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702338967));
        }

        set
        {
            SetProperty(StringTable.gsek(-702338967), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <color> | invert | inherit
    /// Sets the color of the outline around a box, which is the same in form as a border.
    /// </summary>
    public string OutlineColor
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702065033));
        }

        set
        {
            SetProperty(StringTable.gsek(-702065033), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: 'dashed' | 'dotted' | 'double' | 'groove' | 'hidden' | 'inherit' | 'inset' | 'none' | 'outset' | 'ridge' | 'solid'
    /// Sets the style of the outline around a box, which is the same in form as a border.
    /// </summary>
    public string OutlineStyle
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702065085));
        }

        set
        {
            SetProperty(StringTable.gsek(-702065085), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: 'medium' | 'thick' | 'thin' | <length> | inherit
    /// Sets the width of the outline around a box, which is the same in form as a border.
    /// </summary>
    public string OutlineWidth
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702065105));
        }

        set
        {
            SetProperty(StringTable.gsek(-702065105), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies what happens if content overflows an element's box.
    /// Possible values: visible | hidden | scroll | auto
    /// </summary>
    public string Overflow
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287099));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287099), value, string.Empty);
        }
    }

    /// <summary>
    /// This property is a shorthand for setting 'padding-top', 'padding-right', 'padding-bottom', and 'padding-left' at the same place in the style sheet. If there is only one value, it applies to all sides, if there are two or three, the missing values are taken from the opposite side.
    /// Possible values: <padding-width>{1,4} | inherit
    /// </summary>
    public string Padding
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702287084));
        }

        set
        {
            SetProperty(StringTable.gsek(-702287084), value, string.Empty);
        }
    }

    /// <summary>
    /// Sets the top padding of a box.
    /// Possible values: <padding-width> | inherit
    /// </summary>
    public string PaddingTop
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286674));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286674), value, string.Empty);
        }
    }

    /// <summary>
    /// Sets the right padding of a box.
    /// Possible values: <padding-width> | inherit
    /// </summary>
    public string PaddingRight
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286654));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286654), value, string.Empty);
        }
    }

    /// <summary>
    /// Sets the bottom padding of a box.
    /// Possible values: <padding-width> | inherit
    /// </summary>
    public string PaddingBottom
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286614));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286614), value, string.Empty);
        }
    }

    /// <summary>
    /// Sets the left padding of a box.
    /// Possible values: <padding-width> | inherit
    /// </summary>
    public string PaddingLeft
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286601));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286601), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies a particular type of page on which an element should be displayed.
    /// Possible values: <identifier> | auto
    /// </summary>
    public string Page
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702293768));
        }

        set
        {
            SetProperty(StringTable.gsek(-702293768), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies the page-breaking behavior after the generated box.
    ///  Possible values: [ auto | always | avoid | left | right ] | inherit
    /// </summary>
    public string PageBreakAfter
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702354725));
        }

        set
        {
            SetProperty(StringTable.gsek(-702354725), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies the page-breaking behavior before the generated box.
    /// Possible values: [ auto | always | avoid | left | right ] | inherit
    /// </summary>
    public string PageBreakBefore
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702354782));
        }

        set
        {
            SetProperty(StringTable.gsek(-702354782), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies the page-breaking behavior inside the generated box.
    /// Possible values: auto | avoid | inherit
    /// </summary>
    public string PageBreakInside
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702354806));
        }

        set
        {
            SetProperty(StringTable.gsek(-702354806), value, string.Empty);
        }
    }

    /// <summary>
    /// Shorthand property for setting 'pause-before' and 'pause-after'.
    /// Possible values: [ <time> | <percentage> ]{1,2} | inherit
    /// </summary>
    public string Pause
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702354853));
        }

        set
        {
            SetProperty(StringTable.gsek(-702354853), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <time> | <percentage> | inherit
    /// </summary>
    public string PauseAfter
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702354897));
        }

        set
        {
            SetProperty(StringTable.gsek(-702354897), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <time> | <percentage> | inherit
    /// </summary>
    public string PauseBefore
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702354887));
        }

        set
        {
            SetProperty(StringTable.gsek(-702354887), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <frequency> | x-low | low | medium | high | x-high | inherit
    /// Specifies the average pitch of the generated voice.
    /// </summary>
    public string Pitch
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702293021));
        }

        set
        {
            SetProperty(StringTable.gsek(-702293021), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <number> | inherit
    /// Specifies variation in average pitch.
    /// </summary>
    public string PitchRange
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702354940));
        }

        set
        {
            SetProperty(StringTable.gsek(-702354940), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <uri> | mix || repeat | auto | none | inherit
    /// Specifies what sound to play as an element's background sound.
    /// </summary>
    public string PlayDuring
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702354922));
        }

        set
        {
            SetProperty(StringTable.gsek(-702354922), value, string.Empty);
        }
    }

    /// <summary>
    /// This attribute specifies the type of positioning method used for an element (static, relative, absolute or fixed).
    /// Possible values: static | relative | absolute | fixed | inherit
    /// </summary>
    public string Position
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286715));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286715), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies quotation marks for any number of embedded quotations.
    /// Possible values: [ <string> <string> ]+ | none | inherit
    /// </summary>
    public string Quotes
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702051627));
        }

        set
        {
            SetProperty(StringTable.gsek(-702051627), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies the richness, or brightness, of the voice (also known as timbre and quality) used for speaking an element's text.
    /// Possible values: <number> | inherit
    /// </summary>
    public string Richness
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702354208));
        }

        set
        {
            SetProperty(StringTable.gsek(-702354208), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies how far an absolutely positioned box's right margin edge is offset to the left of the right edge of the box's 'containing block'.For relatively positioned boxes, the offset is with respect to the right edge of the box itself.
    /// Possible values: <length> | <percentage> | auto | inherit
    /// </summary>
    public string Right
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702293314));
        }

        set
        {
            SetProperty(StringTable.gsek(-702293314), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies the size and orientation of the containing box for page content for printed material.
    /// Possible values: <length>{1,2} | auto | [ landscape || portrait ]
    /// </summary>
    public string Size
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702295554));
        }

        set
        {
            SetProperty(StringTable.gsek(-702295554), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: normal | none | spell-out | inherit
    /// Specifies whether text will be rendered aurally.
    /// </summary>
    public string Speak
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702354308));
        }

        set
        {
            SetProperty(StringTable.gsek(-702354308), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: always | once | inherit
    /// </summary>
    public string SpeakHeader
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702354320));
        }

        set
        {
            SetProperty(StringTable.gsek(-702354320), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: digits | continuous | inherit
    /// Specifies how to speak numerals.
    /// </summary>
    public string SpeakNumeral
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702354365));
        }

        set
        {
            SetProperty(StringTable.gsek(-702354365), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: code | none | inherit
    /// Specifies how to speak punctuation.
    /// </summary>
    public string SpeakPunctuation
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702354385));
        }

        set
        {
            SetProperty(StringTable.gsek(-702354385), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <number> | x-slow | slow | medium | fast | x-fast | faster | slower | inherit
    /// Specifies the speaking rate.
    /// </summary>
    public string SpeechRate
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702354377));
        }

        set
        {
            SetProperty(StringTable.gsek(-702354377), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <number> | inherit
    /// Describes the prominence, or level of stress, for the spoken content (often called accent, emphasis, or emotional tone.)
    /// </summary>
    public string Stress
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702353938));
        }

        set
        {
            SetProperty(StringTable.gsek(-702353938), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: auto | fixed | inherit
    /// Controls the algorithm used to layout the table.
    /// </summary>
    public string TableLayout
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702353968));
        }

        set
        {
            SetProperty(StringTable.gsek(-702353968), value, string.Empty);
        }
    }

    /// <summary>
    /// Describes how the inline content of a block is horizontally aligned if the contents do not completely fill the line box.
    /// Possible values: left | right | center | justify | inherit
    /// </summary>
    public string TextAlign
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286700));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286700), value, string.Empty);
        }
    }

    /// <summary>
    /// Describes decorations that are added to the text of an element.
    /// Possible values: [ underline | overline | line-through | blink ] | none | inherit
    /// </summary>
    public string TextDecoration
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286747));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286747), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies indentation that appears before the first formatted line.
    /// Possible values: <length> | <percentage> | inherit
    /// </summary>
    public string TextIndent
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702292566));
        }

        set
        {
            SetProperty(StringTable.gsek(-702292566), value, string.Empty);
        }
    }

    /// <summary>
    /// This property accepts a comma-separated list of shadow effects to be applied to the text of the element.
    /// Possible values: none | [ <color> || <length> <length> <length>? ,]* [ <color> || <length> <length> <length>? ] | inherit
    /// </summary>
    public string TextShadow
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702353668));
        }

        set
        {
            SetProperty(StringTable.gsek(-702353668), value, string.Empty);
        }
    }

    /// <summary>
    /// Controls capitalization effects of an element's text.
    /// Possible values: capitalize | uppercase | lowercase | none | inherit
    /// </summary>
    public string TextTransform
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702339496));
        }

        set
        {
            SetProperty(StringTable.gsek(-702339496), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <length> | <percentage> | auto | inherit
    /// Specifies how far an absolutely positioned box's top margin edge is offset below the top edge of the box's 'containing block'. For relatively positioned boxes, the offset is with respect to the top edge of the box itself.
    /// </summary>
    public string Top
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702313333));
        }

        set
        {
            SetProperty(StringTable.gsek(-702313333), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: normal | embed | bidi-override | inherit
    /// Specifies how the element takes part in the Unicode bidirectional algorithm.
    /// </summary>
    public string UnicodeBidi
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702353712));
        }

        set
        {
            SetProperty(StringTable.gsek(-702353712), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies how content should be positioned on the baseline. Possible values: baseline | sub | super | top | text-top | middle | bottom | text-bottom | <percentage> | <length> | inherit
    /// </summary>
    public string VerticalAlign
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286753));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286753), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies an element's visibility.
    /// Possible values: visible | hidden | collapse | inherit
    /// </summary>
    public string Visibility
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286812));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286812), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <specific-voice> | <generic-voice>  [ , <specific-voice> | <generic-voice> ]* | inherit
    /// Specifies which speaking voice to use when speaking an element's content.
    /// </summary>
    public string VoiceFamily
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702353757));
        }

        set
        {
            SetProperty(StringTable.gsek(-702353757), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: silent | x-soft | soft | medium | loud | x-loud | <number> | <percentage> | inherit
    /// Specifies the median volume of the voice speaking the content.
    /// </summary>
    public string Volume
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702353778));
        }

        set
        {
            SetProperty(StringTable.gsek(-702353778), value, string.Empty);
        }
    }

    /// <summary>
    /// Declares whether and how newlines and spaces (sequences of spaces) should be handled.
    /// Possible values: normal | pre | nowrap | inherit
    /// </summary>
    public string WhiteSpace
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286839));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286839), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies the minimum number of lines of a paragraph that must be left at the top of a page.
    /// Possible values: <integer> | inherit
    /// </summary>
    public string Widows
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702340794));
        }

        set
        {
            SetProperty(StringTable.gsek(-702340794), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <length> | <percentage> | auto | inherit.
    /// Specifies the content width of boxes generated by block-level and replaced elements.
    /// </summary>
    public string Width
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286795));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286795), value, string.Empty);
        }
    }

    /// <summary>
    /// Specifies spacing behavior between words.
    /// Possible values: normal | <length> | inherit.
    /// </summary>
    public string WordSpacing
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286359));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286359), value, string.Empty);
        }
    }

    /// <summary>
    /// Possible values: <integer> | auto | inherit
    /// Specifies the stack order of an element.
    /// </summary>
    public string ZIndex
    {
        get
        {
            return GetPropertyValue(StringTable.gsek(-702286821));
        }

        set
        {
            SetProperty(StringTable.gsek(-702286821), value, string.Empty);
        }
    }

    #region INotifierBase Members

    /// <summary>
    /// Subscribers hear about changes made by the CSSText setter, SetProperty and RemoveProperty.
    /// They hear nothing from the index-based setters, AddEntry, SetEntryValue or CopyFrom.
    /// </summary>
    public IDisposable Subscribe(IProgressObserver<CssStyleDeclaration> changeListener)
    {
        return observers.Subscribe(changeListener);
    }
    #endregion

    #region IDisposable Members

    protected virtual void Dispose2(bool isDisposing)
    {
        if (isDisposing)
        {
            // observers is set to null here, so after Dispose no call that notifies (the CSSText
            // setter, SetProperty, RemoveProperty) and no Subscribe may be made. The null checks
            // let Dispose run more than once.
            if (observers != null)
            {
                observers.Dispose();
                observers = null;
            }

            if (entries != null)
                entries.Clear();

            if (propertyOrder != null)
                propertyOrder.Clear();
        }
    }

    public void Dispose()
    {
        Dispose2(true);
    }
    #endregion

    private sealed class CssValueEnumerator : IEnumerator<string>
    {
        private readonly IEnumerator<CssEntry> inner;
        public CssValueEnumerator(CssStyleDeclaration target)
        {
            // Walks the dictionary values, so the order can differ from the indexer's
            // propertyOrder. Adding a new property while enumerating makes the enumerator throw
            // InvalidOperationException.
            inner = target.entries.Values.GetEnumerator();
        }
        public void Dispose()
        {
            inner.Dispose();
        }
        public bool MoveNext()
        {
            return inner.MoveNext();
        }
        public void Reset()
        {
            inner.Reset();
        }
        public string Current
        {
            get 
            { 
                CssValue val = inner.Current.dfju();
                // An entry without a value yields the empty string rather than null.
                return val != null ? val.CSSText : string.Empty;
            }
        }
        object IEnumerator.Current
        {
            get { return Current; }
        }
    }

    private sealed class CssEntryEnumerator : IEnumerator<CssEntry>
    {
        private readonly IEnumerator<CssEntry> inner;
        public CssEntryEnumerator(CssStyleDeclaration target)
        {
            // Same dictionary walk as the string enumerator, yielding the entries themselves; the
            // same ordering and modification rules apply.
            inner = target.entries.Values.GetEnumerator();
        }
        public void Dispose()
        {
            inner.Dispose();
        }
        public bool MoveNext()
        {
            return inner.MoveNext();
        }
        public void Reset()
        {
            inner.Reset();
        }
        public CssEntry Current
        {
            get { return inner.Current; }
        }
        object IEnumerator.Current
        {
            get { return Current; }
        }
    }

    internal sealed class CssFlags : CssFlagBase
    {
        public static readonly int DefaultFlag;
        public static readonly int ReadOnlyFlag;
        public static readonly int ReservedFlag;
        public static readonly int AddingFlag;
        protected static readonly CssFlagBase.CssKeyTable KeyTable;

        static CssFlags()
        {
            // Each flag's id comes from registering its name in one shared table. KeyTable is
            // published only after all four names are registered.
            CssFlagBase.CssKeyTable keyTableInitializer = new CssFlagBase.CssKeyTable();
            ReadOnlyFlag = keyTableInitializer.cnoo(StringTable.gsek(-702065360));
            AddingFlag = keyTableInitializer.cnoo(StringTable.gsek(-702065408));
            ReservedFlag = keyTableInitializer.cnoo(StringTable.gsek(-702065385));
            DefaultFlag = keyTableInitializer.cnoo(StringTable.gsek(-702064921));
            KeyTable = keyTableInitializer;
        }

        public CssFlags()
        {
            // Every new Flags instance starts with DefaultFlag applied.
            cnol(DefaultFlag);
        }

        protected override CssFlagBase.CssKeyTable GetKeyTable()
        {
            return KeyTable;
        }
    }
}
