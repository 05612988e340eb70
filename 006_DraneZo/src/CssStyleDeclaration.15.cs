/*
 * Holds an inline-style-like set of CSS property entries keyed by integer ids from a shared
 * StringPool, and exposes them through the DOM-style declaration API. Text-based mutators
 * (CSSText, SetProperty, RemoveProperty) check the read-only flag, parse text through
 * Pool.ParseDeclaration, merge the parsed entries via AddEntry and then notify subscribed
 * observers. Id-based mutators (SetEntry, SetEntryValue, SetRawValue) write entries directly
 * without notification. The entries dictionary and the propertyOrder list are always changed
 * together so that index lookups follow first-insertion order. Disposal releases the observer list
 * and empties both collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal class CssStyleDeclaration : CssNodeBase, ICssStyleDeclaration, IEnumerable<string>, IEnumerable, IRuleOwner, IEnumerable<CssPropertyEntry>, IDisposable, Subscriber<CssStyleDeclaration>
{
    /// <summary>
    /// Shared pool that maps property names to integer ids and back, and that parses declaration
    /// text; every name-based lookup goes through it.
    /// </summary>
    internal readonly StringPool Pool;
    /// <summary>
    /// Captured at most once by SetRawValue for the "display" property, before that entry's initial
    /// value is overwritten.
    /// </summary>
    private CssValue originalDisplayValue;
    /// <summary>
    /// Property ids in the order they were first added; replacing an existing entry keeps its
    /// position, so the indexer stays stable across updates.
    /// </summary>
    private readonly List<int> propertyOrder = new List<int>();
    /// <summary>
    /// One entry per property id; AddEntry is the only path that inserts here while keeping
    /// propertyOrder in step.
    /// </summary>
    private Dictionary<int, CssPropertyEntry> entries = new Dictionary<int, CssPropertyEntry>();
    private ObserverList<CssStyleDeclaration> observers = new ObserverList<CssStyleDeclaration>();
    /// <summary>
    /// New instances start with InitialFlag set (see the ChangeFlags constructor); ReadOnlyFlag
    /// blocks the text-based mutators and SpecifiedFlag is raised by SetEntryValue.
    /// </summary>
    public readonly ChangeFlags changeFlags = new ChangeFlags();

    internal CssStyleDeclaration(StringPool pool)
    {
        // Registers the new declaration with the pool owner's context metrics before storing the
        // pool; a null pool throws here, before Pool is ever assigned.
        pool.GetOwner().GetContext().Metrics.Track();
        Pool = pool;
    }

    public CssValue OriginalDisplayValue
    {
        get => originalDisplayValue;
        private set => originalDisplayValue = value;
    }

    public string CSSText
    {
        get => CssSerializer.Serialize((ICssStyleDeclaration)this);
        // Replaces the whole declaration: everything is cleared first, so a null or empty string
        // leaves no entries, and observers are notified in both cases.
        set
        {
            if (changeFlags.IsSet(ChangeFlags.ReadOnlyFlag))
            {
                ReadOnlyGuard.Throw();
            }
            entries.Clear();
            propertyOrder.Clear();
            if (!string.IsNullOrEmpty(value))
            {
                // The parser returns a fresh declaration; its entries are copied in via AddEntry
                // so propertyOrder is rebuilt in the parsed declaration's dictionary order.
                foreach (var propValuePair in ((CssStyleDeclaration)Pool.ParseDeclaration(value, null)).entries)
                {
                    AddEntry(propValuePair.Value);
                }
            }
            observers.OnNext(this);
        }
    }

    /// <summary>
    /// Equals propertyOrder.Count, because both collections are only changed together.
    /// </summary>
    public virtual int Length
    {
        get => entries.Count;
    }

    /// <summary>
    /// Maps a position in first-insertion order to a property name; for example, after setting
    /// color then margin, index 1 yields the name for margin's id.
    /// </summary>
    public string this[int index]
    {
        get
        {
            // Any index below zero or at or past the count yields an empty string instead of
            // throwing.
            if (index < 0 || propertyOrder.Count - 1 < index)
            {
                return string.Empty;
            }
            int utfId = propertyOrder[index];
            var property = FindEntry(utfId);
            if (property == null)
            {
                return string.Empty;
            }
            return Pool.GetPropertyName(property.GetId());
        }
    }

    /// <summary>
    /// This base implementation has no owning rule; virtual so a subclass can supply one.
    /// </summary>
    public virtual ICssRule2 ParentRule
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Succeeds only when an entry exists and is flagged as set; an entry created only by
    /// SetRawValue or SetEntry exists but may not count here.
    /// </summary>
    public bool TryGetEntryValue(int id, out CssValue value)
    {
        var property = FindEntry(id);
        if (property != null)
        {
            if (property.IsSet())
            {
                value = property.GetValue();
                return true;
            }
        }
        value = null;
        return false;
    }

    public bool IsEntrySet(int id)
    {
        var property = FindEntry(id);
        return (property != null) && property.IsSet();
    }

    /// <summary>
    /// Returns serialized text for a named property, or an empty string when the name has no entry
    /// or the entry holds a null value.
    /// </summary>
    public string GetPropertyValue(string propertyName)
    {
        int utfId = Pool.GetPropertyId(propertyName);
        var property = GetValue(utfId);
        if (property == null)
        {
            return string.Empty;
        }
        CssTextWriter writer = new CssTextWriter();
        // The entry is known to exist here because GetValue returned non-null; its visibility
        // controls how the writer serializes the value.
        writer.SetVisible(entries[utfId].IsVisible());
        return CssSerializer.Serialize(property, writer);
    }

    public CssValue GetPropertyCssValue(string propertyName)
    {
        return GetValue(Pool.GetPropertyId(propertyName));
    }

    public CssValue GetValue(CssPropertyName propertyName)
    {
        return GetValue(Pool.GetPropertyId(propertyName));
    }

    /// <summary>
    /// Returns the stored value whether or not the entry is flagged as set; use TryGetEntryValue
    /// when the set state matters.
    /// </summary>
    public virtual CssValue GetValue(int id)
    {
        var property = FindEntry(id);
        if (property == null)
        {
            return null;
        }
        return property.GetValue();
    }

    /// <summary>
    /// Removes a property and returns its former CSS text; an unknown or absent name returns an
    /// empty string and does not notify observers.
    /// </summary>
    public string RemoveProperty(string propertyName)
    {
        if (changeFlags.IsSet(ChangeFlags.ReadOnlyFlag))
        {
            ReadOnlyGuard.Throw();
        }
        var property = FindEntry(propertyName);
        if (property == null)
        {
            return String.Empty;
        }
        CssValue value = GetValue(property.GetId());
        entries.Remove(property.GetId());
        // List<int>.Remove removes the first occurrence of this id value, not an item at that
        // index.
        propertyOrder.Remove(property.GetId());
        observers.OnNext(this);
        return value == null ? String.Empty : value.CSSText;
    }

    /// <summary>
    /// Returns "important" without the leading "!", or an empty string for absent or non-important
    /// properties.
    /// </summary>
    public string GetPropertyPriority(string propertyName)
    {
        var property = FindEntry(propertyName);
        if (property == null || !property.IsImportant())
        {
            return string.Empty;
        }
        return "important";
    }

    public void SetProperty(string propertyName, string value)
    {
        SetProperty(propertyName, value, String.Empty);
    }

    /// <summary>
    /// Sets one property by building a "name:value" declaration and parsing it, so the parser
    /// decides which entries result, and they are merged without clearing others.
    /// </summary>
    public void SetProperty(string propertyName, string value, string priority)
    {
        if (changeFlags.IsSet(ChangeFlags.ReadOnlyFlag))
        {
            ReadOnlyGuard.Throw();
        }
        // The lowercased name is used only for the id check and the removal path; the text built
        // below keeps the caller's original spelling.
        string normalizedName = propertyName.ToLower(CultureHelper.Invariant);
        // Names the pool does not know are silently ignored.
        if (Pool.GetPropertyId(normalizedName) == -1)
        {
            return;
        }
        // An empty or null value means removal rather than an empty assignment.
        if (string.IsNullOrEmpty(value))
        {
            RemoveProperty(normalizedName);
            return;
        }
        // Only an empty priority or "important" in any letter case is accepted; any other priority
        // string makes the call a silent no-op.
        if (string.IsNullOrEmpty(priority))
        {
            priority = String.Empty;
        }
        else if (String.Equals(priority, "important", StringComparison.OrdinalIgnoreCase))
        {
            // Keeps the caller's casing, so "IMPORTANT" becomes " !IMPORTANT" in the built text.
            priority = @" !" + priority;
        }
        else
        {
            return;
        }
        // For example, SetProperty("color", "red", "important") produces "color:red !important".
        string rule = $"{propertyName}:{value}{priority}";
        foreach (var propValuePair in ((CssStyleDeclaration)Pool.ParseDeclaration(rule, null)).entries)
        {
            AddEntry(propValuePair.Value);
        }
        observers.OnNext(this);
    }

    internal CssPropertyEntry FindEntry(CssPropertyName name)
    {
        return FindEntry(Pool.GetPropertyId(name));
    }

    internal CssPropertyEntry FindEntry(string name)
    {
        return FindEntry(Pool.GetPropertyId(name));
    }

    /// <summary>
    /// Returns null for ids with no entry, including the -1 the pool yields for unknown names.
    /// </summary>
    internal virtual CssPropertyEntry FindEntry(int id)
    {
        if (!entries.ContainsKey(id))
        {
            return null;
        }
        return entries[id];
    }

    /// <summary>
    /// A newly created entry is appended to propertyOrder through AddEntry, so it becomes the last
    /// indexed property.
    /// </summary>
    internal CssPropertyEntry GetOrCreateEntry(int id)
    {
        CssPropertyEntry property = FindEntry(id);
        if (property == null)
        {
            property = new CssPropertyEntry(id);
            AddEntry(property);
        }
        return property;
    }

    public void SetEntry(int id, CssValue value, bool important)
    {
        SetEntry(id, value, important, false);
    }

    /// <summary>
    /// Writes value, importance and the processed marker directly; unlike SetProperty there is no
    /// read-only check, no set flag and no observer notification.
    /// </summary>
    public void SetEntry(int id, CssValue value, bool important, bool processed)
    {
        CssPropertyEntry property = GetOrCreateEntry(id);
        property.SetValue(value);
        property.SetImportance(important);
        property.SetProcessed(processed);
    }

    public void SetEntryValue(string name, CssValue value, bool? isImportant)
    {
        SetEntryValue(Pool.GetPropertyId(name), value, isImportant);
    }

    /// <summary>
    /// Marks the whole declaration as specified and the entry as set; a null isImportant leaves the
    /// entry's importance as it was (or its default when just created).
    /// </summary>
    public void SetEntryValue(int id, CssValue value, bool? isImportant)
    {
        changeFlags.Set(ChangeFlags.SpecifiedFlag);
        CssPropertyEntry property = GetOrCreateEntry(id);
        property.SetIsSet(true);
        property.SetValue(value);
        if (isImportant != null)
        {
            property.SetImportance(isImportant.Value);
        }
    }

    /// <summary>
    /// Stores a value as the entry's initial value rather than its current one, creating the entry
    /// if needed.
    /// </summary>
    public void SetRawValue(int id, CssValue value)
    {
        CssPropertyEntry property = GetOrCreateEntry(id);
        // For "display" only, the first time an already-set entry is given a raw value, its
        // current value is saved in OriginalDisplayValue; later calls leave that saved value
        // unchanged.
        if (property.GetId() == Pool.GetPropertyId("display"))
        {
            if (property.IsSet() && OriginalDisplayValue == null)
            {
                OriginalDisplayValue = property.GetValue();
            }
        }
        property.SetInitialValue(value);
    }

    /// <summary>
    /// Inserts or replaces an entry; the id is appended to propertyOrder only on first insertion,
    /// which keeps order entries unique.
    /// </summary>
    private void AddEntry(CssPropertyEntry property)
    {
        if (!entries.ContainsKey(property.GetId()))
        {
            propertyOrder.Add(property.GetId());
        }
        entries[property.GetId()] = property;
    }

    protected void ClearEntries()
    {
        entries.Clear();
        propertyOrder.Clear();
    }

    /// <summary>
    /// Replaces this declaration's entries with clones of the source's, so later changes on either
    /// side do not share entry objects through this copy.
    /// </summary>
    public void CopyFrom(CssStyleDeclaration obj)
    {
        ClearEntries();
        // Order follows the source dictionary's enumeration, not its propertyOrder list;
        // OriginalDisplayValue is not copied and observers are not notified.
        foreach (var prop in obj.entries.Values)
        {
            AddEntry(prop.Clone());
        }
        // Passes the source's flags to this instance's flag set.
        changeFlags.Set(obj.changeFlags);
    }

    /// <summary>
    /// Yields each entry's value text in dictionary order (not indexer order); adding or removing
    /// entries while enumerating makes the dictionary enumerator throw.
    /// </summary>
    public IEnumerator<string> GetEnumerator()
    {
        return new CssTextEnumerator(this);
    }

    /// <summary>
    /// Explicit implementation that yields the entry objects themselves, in the same dictionary
    /// order.
    /// </summary>
    IEnumerator<CssPropertyEntry> IEnumerable<CssPropertyEntry>.GetEnumerator()
    {
        return new PropertyEnumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Reports the interface this node is exposed as.
    /// </summary>
    public override Type GetInterfaceType()
    {
        return typeof(ICssStyleDeclaration);
    }

    /// <summary>
    /// The named accessors below each map to a fixed lowercase CSS property name: getters return
    /// serialized text or an empty string, and setters go through SetProperty with no priority, so
    /// an empty value removes the property.
    /// </summary>
    public string Azimuth
    {
        get => GetPropertyValue("azimuth");
        set => SetProperty("azimuth", value, string.Empty);
    }

    public string Background
    {
        get => GetPropertyValue("background");
        set => SetProperty("background", value, string.Empty);
    }

    public string BackgroundAttachment
    {
        get => GetPropertyValue("background-attachment");
        set => SetProperty("background-attachment", value, string.Empty);
    }

    public string BackgroundColor
    {
        get => GetPropertyValue("background-color");
        set => SetProperty("background-color", value, string.Empty);
    }

    public string BackgroundImage
    {
        get => GetPropertyValue("background-image");
        set => SetProperty("background-image", value, string.Empty);
    }

    public string BackgroundPosition
    {
        get => GetPropertyValue("background-position");
        set => SetProperty("background-position", value, string.Empty);
    }

    public string BackgroundRepeat
    {
        get => GetPropertyValue("background-repeat");
        set => SetProperty("background-repeat", value, string.Empty);
    }

    public string Border
    {
        get => GetPropertyValue("border");
        set => SetProperty("border", value, string.Empty);
    }

    public string BorderCollapse
    {
        get => GetPropertyValue("border-collapse");
        set => SetProperty("border-collapse", value, string.Empty);
    }

    public string BorderColor
    {
        get => GetPropertyValue("border-color");
        set => SetProperty("border-color", value, string.Empty);
    }

    public string BorderSpacing
    {
        get => GetPropertyValue("border-spacing");
        set => SetProperty("border-spacing", value, string.Empty);
    }

    public string BorderStyle
    {
        get => GetPropertyValue("border-style");
        set => SetProperty("border-style", value, string.Empty);
    }

    public string BorderTop
    {
        get => GetPropertyValue("border-top");
        set => SetProperty("border-top", value, string.Empty);
    }

    public string BorderRight
    {
        get => GetPropertyValue("border-right");
        set => SetProperty("border-right", value, string.Empty);
    }

    public string BorderBottom
    {
        get => GetPropertyValue("border-bottom");
        set => SetProperty("border-bottom", value, string.Empty);
    }

    public string BorderLeft
    {
        get => GetPropertyValue("border-left");
        set => SetProperty("border-left", value, string.Empty);
    }

    public string BorderTopColor
    {
        get => GetPropertyValue("border-top-color");
        set => SetProperty("border-top-color", value, string.Empty);
    }

    public string BorderRightColor
    {
        get => GetPropertyValue("border-right-color");
        set => SetProperty("border-right-color", value, string.Empty);
    }

    public string BorderBottomColor
    {
        get => GetPropertyValue("border-bottom-color");
        set => SetProperty("border-bottom-color", value, string.Empty);
    }

    public string BorderLeftColor
    {
        get => GetPropertyValue("border-left-color");
        set => SetProperty("border-left-color", value, string.Empty);
    }

    public string BorderTopStyle
    {
        get => GetPropertyValue("border-top-style");
        set => SetProperty("border-top-style", value, string.Empty);
    }

    public string BorderRightStyle
    {
        get => GetPropertyValue("border-right-style");
        set => SetProperty("border-right-style", value, string.Empty);
    }

    public string BorderBottomStyle
    {
        get => GetPropertyValue("border-bottom-style");
        set => SetProperty("border-bottom-style", value, string.Empty);
    }

    public string BorderLeftStyle
    {
        get => GetPropertyValue("border-left-style");
        set => SetProperty("border-left-style", value, string.Empty);
    }

    public string BorderTopWidth
    {
        get => GetPropertyValue("border-top-width");
        set => SetProperty("border-top-width", value, string.Empty);
    }

    public string BorderRightWidth
    {
        get => GetPropertyValue("border-right-width");
        set => SetProperty("border-right-width", value, string.Empty);
    }

    public string BorderBottomWidth
    {
        get => GetPropertyValue("border-bottom-width");
        set => SetProperty("border-bottom-width", value, string.Empty);
    }

    public string BorderLeftWidth
    {
        get => GetPropertyValue("border-left-width");
        set => SetProperty("border-left-width", value, string.Empty);
    }

    public string BorderWidth
    {
        get => GetPropertyValue("border-width");
        set => SetProperty("border-width", value, string.Empty);
    }

    public string Bottom
    {
        get => GetPropertyValue("bottom");
        set => SetProperty("bottom", value, string.Empty);
    }

    public string CaptionSide
    {
        get => GetPropertyValue("caption-side");
        set => SetProperty("caption-side", value, string.Empty);
    }

    public string Clear
    {
        get => GetPropertyValue("clear");
        set => SetProperty("clear", value, string.Empty);
    }

    public string Clip
    {
        get => GetPropertyValue("clip");
        set => SetProperty("clip", value, string.Empty);
    }

    public string Color
    {
        get => GetPropertyValue("color");
        set => SetProperty("color", value, string.Empty);
    }

    public string Content
    {
        get => GetPropertyValue("content");
        set => SetProperty("content", value, string.Empty);
    }

    public string CounterIncrement
    {
        get => GetPropertyValue("counter-increment");
        set => SetProperty("counter-increment", value, string.Empty);
    }

    public string CounterReset
    {
        get => GetPropertyValue("counter-reset");
        set => SetProperty("counter-reset", value, string.Empty);
    }

    public string Cue
    {
        get => GetPropertyValue("cue");
        set => SetProperty("cue", value, string.Empty);
    }

    public string CueAfter
    {
        get => GetPropertyValue("cue-after");
        set => SetProperty("cue-after", value, string.Empty);
    }

    public string CueBefore
    {
        get => GetPropertyValue("cue-before");
        set => SetProperty("cue-before", value, string.Empty);
    }

    public string Cursor
    {
        get => GetPropertyValue("cursor");
        set => SetProperty("cursor", value, string.Empty);
    }

    public string Direction
    {
        get => GetPropertyValue("direction");
        set => SetProperty("direction", value, string.Empty);
    }

    public string Display
    {
        get => GetPropertyValue("display");
        set => SetProperty("display", value, string.Empty);
    }

    public string Elevation
    {
        get => GetPropertyValue("elevation");
        set => SetProperty("elevation", value, string.Empty);
    }

    public string EmptyCells
    {
        get => GetPropertyValue("empty-cells");
        set => SetProperty("empty-cells", value, string.Empty);
    }

    public string Float
    {
        get => GetPropertyValue("float");
        set => SetProperty("float", value, string.Empty);
    }

    public string Font
    {
        get => GetPropertyValue("font");
        set => SetProperty("font", value, string.Empty);
    }

    public string FontFamily
    {
        get => GetPropertyValue("font-family");
        set => SetProperty("font-family", value, string.Empty);
    }

    public string FontSize
    {
        get => GetPropertyValue("font-size");
        set => SetProperty("font-size", value, string.Empty);
    }

    public string FontSizeAdjust
    {
        get => GetPropertyValue("font-size-adjust");
        set => SetProperty("font-size-adjust", value, string.Empty);
    }

    public string FontStretch
    {
        get => GetPropertyValue("font-stretch");
        set => SetProperty("font-stretch", value, string.Empty);
    }

    public string FontStyle
    {
        get => GetPropertyValue("font-style");
        set => SetProperty("font-style", value, string.Empty);
    }

    public string FontVariant
    {
        get => GetPropertyValue("font-variant");
        set => SetProperty("font-variant", value, string.Empty);
    }

    public string FontWeight
    {
        get => GetPropertyValue("font-weight");
        set => SetProperty("font-weight", value, string.Empty);
    }

    public string Height
    {
        get => GetPropertyValue("height");
        set => SetProperty("height", value, string.Empty);
    }

    public string Left
    {
        get => GetPropertyValue("left");
        set => SetProperty("left", value, string.Empty);
    }

    public string LetterSpacing
    {
        get => GetPropertyValue("letter-spacing");
        set => SetProperty("letter-spacing", value, string.Empty);
    }

    public string LineHeight
    {
        get => GetPropertyValue("line-height");
        set => SetProperty("line-height", value, string.Empty);
    }

    public string ListStyle
    {
        get => GetPropertyValue("list-style");
        set => SetProperty("list-style", value, string.Empty);
    }

    public string ListStyleImage
    {
        get => GetPropertyValue("list-style-image");
        set => SetProperty("list-style-image", value, string.Empty);
    }

    public string ListStylePosition
    {
        get => GetPropertyValue("list-style-position");
        set => SetProperty("list-style-position", value, string.Empty);
    }

    public string ListStyleType
    {
        get => GetPropertyValue("list-style-type");
        set => SetProperty("list-style-type", value, string.Empty);
    }

    public string Margin
    {
        get => GetPropertyValue("margin");
        set => SetProperty("margin", value, string.Empty);
    }

    public string MarginTop
    {
        get => GetPropertyValue("margin-top");
        set => SetProperty("margin-top", value, string.Empty);
    }

    public string MarginRight
    {
        get => GetPropertyValue("margin-right");
        set => SetProperty("margin-right", value, string.Empty);
    }

    public string MarginBottom
    {
        get => GetPropertyValue("margin-bottom");
        set => SetProperty("margin-bottom", value, string.Empty);
    }

    public string MarginLeft
    {
        get => GetPropertyValue("margin-left");
        set => SetProperty("margin-left", value, string.Empty);
    }

    public string MarkerOffset
    {
        get => GetPropertyValue("marker-offset");
        set => SetProperty("marker-offset", value, string.Empty);
    }

    public string Marks
    {
        get => GetPropertyValue("marks");
        set => SetProperty("marks", value, string.Empty);
    }

    public string MaxHeight
    {
        get => GetPropertyValue("max-height");
        set => SetProperty("max-height", value, string.Empty);
    }

    public string MaxWidth
    {
        get => GetPropertyValue("max-width");
        set => SetProperty("max-width", value, string.Empty);
    }

    public string MinHeight
    {
        get => GetPropertyValue("min-height");
        set => SetProperty("min-height", value, string.Empty);
    }

    public string MinWidth
    {
        get => GetPropertyValue("min-width");
        set => SetProperty("min-width", value, string.Empty);
    }

    public string Orphans
    {
        get => GetPropertyValue("orphans");
        set => SetProperty("orphans", value, string.Empty);
    }

    public string Outline
    {
        get => GetPropertyValue("outline");
        set => SetProperty("outline", value, string.Empty);
    }

    public string OutlineColor
    {
        get => GetPropertyValue("outline-color");
        set => SetProperty("outline-color", value, string.Empty);
    }

    public string OutlineStyle
    {
        get => GetPropertyValue("outline-style");
        set => SetProperty("outline-style", value, string.Empty);
    }

    public string OutlineWidth
    {
        get => GetPropertyValue("outline-width");
        set => SetProperty("outline-width", value, string.Empty);
    }

    public string Overflow
    {
        get => GetPropertyValue("overflow");
        set => SetProperty("overflow", value, string.Empty);
    }

    public string Padding
    {
        get => GetPropertyValue("padding");
        set => SetProperty("padding", value, string.Empty);
    }

    public string PaddingTop
    {
        get => GetPropertyValue("padding-top");
        set => SetProperty("padding-top", value, string.Empty);
    }

    public string PaddingRight
    {
        get => GetPropertyValue("padding-right");
        set => SetProperty("padding-right", value, string.Empty);
    }

    public string PaddingBottom
    {
        get => GetPropertyValue("padding-bottom");
        set => SetProperty("padding-bottom", value, string.Empty);
    }

    public string PaddingLeft
    {
        get => GetPropertyValue("padding-left");
        set => SetProperty("padding-left", value, string.Empty);
    }

    public string Page
    {
        get => GetPropertyValue("page");
        set => SetProperty("page", value, string.Empty);
    }

    public string PageBreakAfter
    {
        get => GetPropertyValue("page-break-after");
        set => SetProperty("page-break-after", value, string.Empty);
    }

    public string PageBreakBefore
    {
        get => GetPropertyValue("page-break-before");
        set => SetProperty("page-break-before", value, string.Empty);
    }

    public string PageBreakInside
    {
        get => GetPropertyValue("page-break-inside");
        set => SetProperty("page-break-inside", value, string.Empty);
    }

    public string Pause
    {
        get => GetPropertyValue("pause");
        set => SetProperty("pause", value, string.Empty);
    }

    public string PauseAfter
    {
        get => GetPropertyValue("pause-after");
        set => SetProperty("pause-after", value, string.Empty);
    }

    public string PauseBefore
    {
        get => GetPropertyValue("pause-before");
        set => SetProperty("pause-before", value, string.Empty);
    }

    public string Pitch
    {
        get => GetPropertyValue("pitch");
        set => SetProperty("pitch", value, string.Empty);
    }

    public string PitchRange
    {
        get => GetPropertyValue("pitch-range");
        set => SetProperty("pitch-range", value, string.Empty);
    }

    public string PlayDuring
    {
        get => GetPropertyValue("play-during");
        set => SetProperty("play-during", value, string.Empty);
    }

    public string Position
    {
        get => GetPropertyValue("position");
        set => SetProperty("position", value, string.Empty);
    }

    public string Quotes
    {
        get => GetPropertyValue("quotes");
        set => SetProperty("quotes", value, string.Empty);
    }

    public string Richness
    {
        get => GetPropertyValue("richness");
        set => SetProperty("richness", value, string.Empty);
    }

    public string Right
    {
        get => GetPropertyValue("right");
        set => SetProperty("right", value, string.Empty);
    }

    public string Size
    {
        get => GetPropertyValue("size");
        set => SetProperty("size", value, string.Empty);
    }

    public string Speak
    {
        get => GetPropertyValue("speak");
        set => SetProperty("speak", value, string.Empty);
    }

    public string SpeakHeader
    {
        get => GetPropertyValue("speak-header");
        set => SetProperty("speak-header", value, string.Empty);
    }

    public string SpeakNumeral
    {
        get => GetPropertyValue("speak-numeral");
        set => SetProperty("speak-numeral", value, string.Empty);
    }

    public string SpeakPunctuation
    {
        get => GetPropertyValue("speak-punctuation");
        set => SetProperty("speak-punctuation", value, string.Empty);
    }

    public string SpeechRate
    {
        get => GetPropertyValue("speech-rate");
        set => SetProperty("speech-rate", value, string.Empty);
    }

    public string Stress
    {
        get => GetPropertyValue("stress");
        set => SetProperty("stress", value, string.Empty);
    }

    public string TableLayout
    {
        get => GetPropertyValue("table-layout");
        set => SetProperty("table-layout", value, string.Empty);
    }

    public string TextAlign
    {
        get => GetPropertyValue("text-align");
        set => SetProperty("text-align", value, string.Empty);
    }

    public string TextDecoration
    {
        get => GetPropertyValue("text-decoration");
        set => SetProperty("text-decoration", value, string.Empty);
    }

    public string TextIndent
    {
        get => GetPropertyValue("text-indent");
        set => SetProperty("text-indent", value, string.Empty);
    }

    public string TextShadow
    {
        get => GetPropertyValue("text-shadow");
        set => SetProperty("text-shadow", value, string.Empty);
    }

    public string TextTransform
    {
        get => GetPropertyValue("text-transform");
        set => SetProperty("text-transform", value, string.Empty);
    }

    public string Top
    {
        get => GetPropertyValue("top");
        set => SetProperty("top", value, string.Empty);
    }

    public string UnicodeBidi
    {
        get => GetPropertyValue("unicode-bidi");
        set => SetProperty("unicode-bidi", value, string.Empty);
    }

    public string VerticalAlign
    {
        get => GetPropertyValue("vertical-align");
        set => SetProperty("vertical-align", value, string.Empty);
    }

    public string Visibility
    {
        get => GetPropertyValue("visibility");
        set => SetProperty("visibility", value, string.Empty);
    }

    public string VoiceFamily
    {
        get => GetPropertyValue("voice-family");
        set => SetProperty("voice-family", value, string.Empty);
    }

    public string Volume
    {
        get => GetPropertyValue("volume");
        set => SetProperty("volume", value, string.Empty);
    }

    public string WhiteSpace
    {
        get => GetPropertyValue("white-space");
        set => SetProperty("white-space", value, string.Empty);
    }

    public string Widows
    {
        get => GetPropertyValue("widows");
        set => SetProperty("widows", value, string.Empty);
    }

    public string Width
    {
        get => GetPropertyValue("width");
        set => SetProperty("width", value, string.Empty);
    }

    public string WordSpacing
    {
        get => GetPropertyValue("word-spacing");
        set => SetProperty("word-spacing", value, string.Empty);
    }

    public string ZIndex
    {
        get => GetPropertyValue("z-index");
        set => SetProperty("z-index", value, string.Empty);
    }

    /// <summary>
    /// The returned handle ends the subscription; observers receive this declaration after each
    /// text-based change.
    /// </summary>
    public IDisposable Subscribe(IOperationSink<CssStyleDeclaration> h)
    {
        return observers.Subscribe(h);
    }

    /// <summary>
    /// Sets observers to null after disposing it, so Subscribe and every notifying mutator must not
    /// be called afterwards; the null check makes a repeated Dispose harmless.
    /// </summary>
    protected virtual void DisposeResources(bool disposing)
    {
        if (disposing)
        {
            if (observers != null)
            {
                observers.Dispose();
                observers = null;
            }
            entries.Clear();
            propertyOrder.Clear();
        }
    }

    public void Dispose()
    {
        DisposeResources(disposing: true);
    }

    /// <summary>
    /// Adapts the dictionary's value enumerator to strings, mapping entries whose value is null to
    /// an empty string.
    /// </summary>
    private sealed class CssTextEnumerator : IEnumerator<string>, IEnumerator, IDisposable
    {
        private readonly IEnumerator<CssPropertyEntry> inner;
        public CssTextEnumerator(CssStyleDeclaration obj)
        {
            inner = obj.entries.Values.GetEnumerator();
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
                var v = inner.Current.GetValue();
                if (v == null)
                {
                    return string.Empty;
                }
                return v.CSSText;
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

    /// <summary>
    /// Flag indexes are registered once per process in a shared definitions table; each flag field
    /// stores the index Add returned for one registration.
    /// </summary>
    internal sealed class ChangeFlags : FlagSet
    {
        public static readonly int InitialFlag;
        public static readonly int ReadOnlyFlag;
        public static readonly int TransientFlag;
        public static readonly int SpecifiedFlag;
        protected static readonly FlagSet.FlagDefinitions FlagTable;

        static ChangeFlags()
        {
            // The Add calls run in a fixed order and the fields are assigned from their results;
            // reordering these calls changes every flag's index.
            var definitions = new FlagSet.FlagDefinitions();
            int readOnly = definitions.Add("IsDeclarationCreated");
            int specified = definitions.Add("IsSpecifiedCreated");
            int transient = definitions.Add("OriginalDsiplayValue");
            InitialFlag = definitions.Add("CopyCreated");
            // FlagTable must be assigned here because GetDefinitions returns it for every
            // instance.
            FlagTable = definitions;
            ReadOnlyFlag = readOnly;
            SpecifiedFlag = specified;
            TransientFlag = transient;
        }

        public ChangeFlags()
        {
            // Every new flag set starts with InitialFlag on.
            Set(InitialFlag);
        }

        protected override FlagSet.FlagDefinitions GetDefinitions()
        {
            return FlagTable;
        }
    }

    /// <summary>
    /// Exposes the stored entry objects directly, so changes made through them affect this
    /// declaration.
    /// </summary>
    private sealed class PropertyEnumerator : IEnumerator<CssPropertyEntry>, IEnumerator, IDisposable
    {
        private readonly IEnumerator<CssPropertyEntry> inner;
        public PropertyEnumerator(CssStyleDeclaration obj)
        {
            inner = obj.entries.Values.GetEnumerator();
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
        public CssPropertyEntry Current
        {
            get
            {
                return inner.Current;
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
