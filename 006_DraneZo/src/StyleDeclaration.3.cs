/*
 * Holds one set of CSS property entries keyed by integer id, with a parallel list that records the
 * order in which ids were first added, and exposes them through string-based DOM-style accessors
 * and id-based setters. Text entering through CSSText or SetProperty is parsed by
 * Names.ParseDeclaration into a temporary declaration, whose entries are then merged in with
 * AddEntry; reads go through GetEntry and are rendered back to text by CssValueTranslator. The
 * entries dictionary and the order list must change together so that Length, the indexer and
 * IndexOfProperty agree. String-level edits check the read-only flag and notify subscribers
 * through the change notifier, while the id-level SetValue family does neither.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Observers registered through Subscribe receive this same instance after each string-level
/// change; Dispose tears down the notifier and empties both collections.
/// </summary>
internal class StyleDeclaration : LocationBase, ICssStyleDeclaration, IEnumerable<string>, IEnumerable, ICssStyleDeclaration2, IEnumerable<StyleEntry>, IDisposable, IScope2<StyleDeclaration>
{
    /// <summary>
    /// Resolves names and kinds to the integer ids used as keys, parses declaration text and
    /// supplies shorthand property objects; the name-to-id lookups in this class go through it.
    /// </summary>
    internal readonly CssResolveOptions Names;
    /// <summary>
    /// Captured by SetEntryValue from an assigned entry whose id matches the name the Display
    /// accessor uses; it stays null until then and is only set again while it is still null.
    /// </summary>
    private ConvertedType rootValue;
    /// <summary>
    /// Ids in first-insertion order, backing the indexer and IndexOfProperty. AddEntry appends an
    /// id only when it is new, so replacing an entry keeps its original position.
    /// </summary>
    private readonly List<int> order = new List<int>();
    /// <summary>
    /// Map from property id to its entry; it holds the same ids as order, kept in step by AddEntry,
    /// RemoveProperty and the paired Clear calls.
    /// </summary>
    private Dictionary<int, StyleEntry> entries = new Dictionary<int, StyleEntry>();
    /// <summary>
    /// Broadcasts this declaration to subscribers; set to null by DisposeManaged.
    /// </summary>
    private ChangeNotifier<StyleDeclaration> notifier = new ChangeNotifier<StyleDeclaration>();
    /// <summary>
    /// Per-instance flags, starting from DefaultFlags; ReadOnlyFlag blocks the string-level edits
    /// and SetValueWithPriority raises ModifyFlag.
    /// </summary>
    public readonly StyleFlags Flags = new StyleFlags();
    internal StyleDeclaration(CssResolveOptions names)
    {
        // The settings reached through the resolver's document and context are initialized before
        // the field is stored; a null names argument throws here, before anything is assigned.
        names.GetDocument().GetContext().GetSettings().EnsureInitialized();
        Names = names;
    }
    /// <summary>
    /// Returns the value captured by SetEntryValue, or null if nothing has been captured.
    /// </summary>
    internal ConvertedType GetRootValue()
    {
        return rootValue;
    }
    /// <summary>
    /// SetEntryValue is the only caller.
    /// </summary>
    private void SetRootValue(ConvertedType value)
    {
        rootValue = value;
    }

    /// <summary>
    /// Reading hands the whole declaration to CssValueTranslator; writing replaces every entry with
    /// the parsed result of the new text.
    /// </summary>
    public string CSSText
    {
        get
        {
            return CssValueTranslator.Translate((ICssStyleDeclaration)this);
        }
        set
        {
            // Edits are refused on a declaration marked read-only.
            if (Flags.IsSet(StyleFlags.ReadOnlyFlag))
            {
                ScriptErrors.ThrowNoModificationAllowed();
            }
            // Both collections are cleared before parsing, so a null or empty value, or text that
            // parses to nothing, leaves the declaration empty rather than keeping the old entries.
            entries.Clear();
            order.Clear();

            if (!string.IsNullOrEmpty(value))
            {
                // The text is parsed into a separate declaration and its entry objects are merged
                // in by AddEntry in that dictionary's order; they are taken as they are, not
                // cloned as CopyFrom does.
                foreach (KeyValuePair<int, StyleEntry> pair in
                         ((StyleDeclaration)Names.ParseDeclaration(value, null)).entries)
                    AddEntry(pair.Value);
            }
            // Subscribers are notified even when the new text was empty.
            notifier.Notify(this);
        }
    }
    /// <summary>
    /// Counts the dictionary, which matches order.Count as long as both are changed together.
    /// </summary>
    public virtual int Length
    {
        get { return entries.Count; }
    }

    /// <summary>
    /// Maps a position in insertion order to a property name; an out-of-range index returns an
    /// empty string instead of throwing.
    /// </summary>
    public string this[int index]
    {
        get
        {
            // With order holding 3 ids, index 3 fails because 3 - 1 < 3; with an empty list every
            // non-negative index fails because the upper bound is -1.
            if (index < 0 || order.Count - 1 < index)
            {
                return string.Empty;
            }

            int style = order[index];

            // If the id at that position has no entry the result is empty as well.
            StyleEntry item = GetEntry(style);
            if (item == null)
            {
                return string.Empty;
            }

            // The name is looked up again from the stored id through Names, not kept on the entry.
            return Names.GetName(item.GetId());
        }
    }

    /// <summary>
    /// Returns the property's position in insertion order, or -1 when the name is empty or its id
    /// is not in the order list; an empty name returns before Names is consulted.
    /// </summary>
    internal int IndexOfProperty(string propertyName)
    {
        if (propertyName.Length == 0)
        {
            return -1;
        }
        int id = Names.GetId(propertyName);
        return order.IndexOf(id);
    }

    /// <summary>
    /// Returns null here; the property is virtual, so derived declarations may return something
    /// else.
    /// </summary>
    public virtual SourceLocation ParentRule
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Succeeds only for an entry that exists and is marked assigned; FindValue, by contrast,
    /// returns an entry's value without checking that mark.
    /// </summary>
    public bool TryGetValue(int id, out ConvertedType value)
    {
        if (GetEntry(id) is StyleEntry entry && entry.IsAssigned())
        {
            value = entry.GetValue();
            return true;
        }

        value = null;
        return false;
    }

    /// <summary>
    /// Same existence-and-assigned test as TryGetValue, without returning the value.
    /// </summary>
    public bool HasProperty(int id)
    {
        return GetEntry(id) is StyleEntry entry && entry.IsAssigned();
    }

    /// <summary>
    /// Renders one property as text. Shorthands are assembled by their property object from this
    /// declaration, so no stored shorthand entry is needed; longhands are read from their own
    /// stored entry.
    /// </summary>
    public string GetPropertyValue(string propertyName)
    {
        int id = Names.GetId(propertyName);
        ConvertedType found = null;
        bool compact = false;
        if (Names.IsShorthand(id))
        {
            // The shorthand's value comes from its ClientSideCssProperty reading this declaration;
            // compact stays false on this path.
            found = ((ClientSideCssProperty)Names.GetProperty(id)).GetPropertyValue(this);
        }
        else
        {
            found = FindValue(id);
            // A longhand with no entry returns empty text; FindValue already gave null in that
            // case, and this check exits before the dictionary indexer is used.
            if (!entries.ContainsKey(id))
            {
                return string.Empty;
            }
            // The entry's compact flag is later passed to the translator as its auto-save setting.
            compact = entries[id].IsCompact();

            // A value that counts as initial is hidden and reported as empty text.
            if (ClientSideCssValueUtilities.IsInitial(found))
            {
                return string.Empty;
            }
        }

        // Reached by both branches: a shorthand that could not be assembled, or a longhand entry
        // holding no value, gives empty text.
        if (found == null)
        {
            return string.Empty;
        }

        ConvertedType value = found;
        // A fresh translator is made for each call and configured with the compact flag before
        // translating.
        ClientSideSpecialValueTranslator translator = new ClientSideSpecialValueTranslator();

        translator.SetAutoSave(compact);
        return CssValueTranslator.Translate(value, translator);
    }

    /// <summary>
    /// Returns the stored value object for the name, or null; unlike GetPropertyValue it neither
    /// assembles shorthands nor hides initial values, and it ignores the assigned mark.
    /// </summary>
    public ConvertedType GetPropertyCssValue(string propertyName)
    {
        return FindValue(Names.GetId(propertyName));
    }

    /// <summary>
    /// Resolves the kind to an id through Names; same result rules as the id overload.
    /// </summary>
    public ConvertedType FindValue(CssValueKind kind)
    {
        return FindValue(Names.GetId(kind));
    }

    /// <summary>
    /// Returns the entry's value whether or not the entry is assigned, and null when no entry
    /// exists. Virtual, and the name and kind lookups route through it.
    /// </summary>
    public virtual ConvertedType FindValue(int id)
    {
        StyleEntry entry = GetEntry(id);
        if (entry == null)
        {
            return null;
        }
        return entry.GetValue();
    }

    /// <summary>
    /// Removes a property and returns its previous text. For a shorthand each longhand is removed
    /// through a recursive call, and the returned text is that of a stored shorthand entry, so it
    /// is empty when only longhands were stored.
    /// </summary>
    public string RemoveProperty(string propertyName)
    {
        if (Flags.IsSet(StyleFlags.ReadOnlyFlag))
        {
            ScriptErrors.ThrowNoModificationAllowed();
        }
        int id = Names.GetId(propertyName);
        // The old value is read before anything is removed.
        ConvertedType oldValue = FindValue(id);
        if (Names.IsShorthand(id))
        {
            // The longhand names are copied to an array before the loop; each recursive call
            // repeats the read-only check and notifies subscribers by itself when it removes
            // something.
            string[] longhands = ((ClientSideCssProperty)Names.GetProperty(id)).GetLonghandNames().ToArray();
            for (int i = 0; i < longhands.Length; i++)
            {
                RemoveProperty(longhands[i]);
            }
        }
        else
        {
            // The entry is looked up again by name; a missing longhand returns empty text without
            // notifying.
            StyleEntry entry = GetEntry(propertyName);
            if (entry == null)
            {
                return string.Empty;
            }
            // Both collections drop the id so Length and the indexer stay aligned.
            entries.Remove(entry.GetId());
            order.Remove(entry.GetId());
        }
        // One further notification after the shorthand loop, or the only one for a longhand.
        notifier.Notify(this);
        // A null old value gives empty text; otherwise the value's own CSSText is returned.
        if (oldValue == null)
        {
            return string.Empty;
        }
        return oldValue.CSSText;
    }

    /// <summary>
    /// Returns the table string used as the important marker when the entry exists and is
    /// important, otherwise empty; SetProperty compares incoming priorities against the same table
    /// string.
    /// </summary>
    public string GetPropertyPriority(string propertyName)
    {
        StyleEntry entry = GetEntry(propertyName);
        if (entry == null || !entry.IsImportant())
        {
            return string.Empty;
        }
        return StringTable2.GetString2(-1499982481);
    }

    /// <summary>
    /// Passes an empty priority to the three-argument form.
    /// </summary>
    public void SetProperty(string propertyName, string value)
    {
        SetProperty(propertyName, value, string.Empty);
    }

    /// <summary>
    /// Sets one property from text by building a one-property declaration string and parsing it, so
    /// value checking happens in Names.ParseDeclaration. The steps run in order: read-only check,
    /// name check, removal for empty values, priority check, then format, parse and merge.
    /// </summary>
    public void SetProperty(string propertyName, string value, string priority)
    {
        if (Flags.IsSet(StyleFlags.ReadOnlyFlag))
        {
            ScriptErrors.ThrowNoModificationAllowed();
        }
        // The lower-cased name is used for the id check and for removal; the format call below
        // still receives the caller's original spelling.
        string lowerName = propertyName.ToLower(Cultures.Invariant);
        // Names that resolve to -1 are ignored silently, with no change and no notification.
        if (Names.GetId(lowerName) == -1)
        {
            return;
        }
        // A null or empty value means remove, so assigning empty text through any accessor
        // property clears that property.
        if (string.IsNullOrEmpty(value))
        {
            RemoveProperty(lowerName);
            return;
        }
        // An empty priority is allowed; a case-insensitive match of the string GetPropertyPriority
        // returns gets another table string put in front of it; any other priority makes the whole
        // call a no-op.
        if (string.IsNullOrEmpty(priority))
        {
            priority = string.Empty;
        }
        else if (string.Equals(priority, StringTable2.GetString2(-1499982481), StringComparison.OrdinalIgnoreCase))
        {
            priority = StringTable2.GetString2(-1499982561) + priority;
        }
        else
        {
            return;
        }
        // The format template receives name, value and priority as arguments 0, 1 and 2, and
        // trailing whitespace is trimmed before parsing.
        string text = string.Format(StringTable2.GetString2(-1499982569), propertyName, value, priority);
        // Each parsed entry is merged by id; ids already present keep their position in order and
        // take the new entry object.
        foreach (KeyValuePair<int, StyleEntry> pair in ((StyleDeclaration)Names.ParseDeclaration(text.TrimEnd(), null)).entries)
        {
            AddEntry(pair.Value);
        }
        // Notifies even if parsing produced no entries.
        notifier.Notify(this);
    }

    /// <summary>
    /// Resolves the kind to an id, then looks it up.
    /// </summary>
    internal StyleEntry GetEntry(CssValueKind kind)
    {
        return GetEntry(Names.GetId(kind));
    }

    /// <summary>
    /// Resolves the name to an id, then looks it up.
    /// </summary>
    internal StyleEntry GetEntry(string propertyName)
    {
        return GetEntry(Names.GetId(propertyName));
    }

    /// <summary>
    /// Returns null when no entry exists for the id. Virtual; the accessors, TryGetValue, FindValue
    /// and GetOrCreateEntry go through it, while GetPropertyValue reads the dictionary directly for
    /// its compact flag.
    /// </summary>
    internal virtual StyleEntry GetEntry(int id)
    {
        if (!entries.ContainsKey(id))
        {
            return null;
        }
        return entries[id];
    }

    /// <summary>
    /// Returns the existing entry, or appends a new one to both collections; the new entry gets no
    /// value or flags here, so callers set them.
    /// </summary>
    internal StyleEntry GetOrCreateEntry(int id)
    {
        StyleEntry o = GetEntry(id);
        if (o == null)
        {
            var o1 = new StyleEntry(id);
            o = o1;
            AddEntry(o1);
        }
        return o;
    }

    /// <summary>
    /// Id-level setters run without the read-only check or a notification; this form passes false
    /// for isImplicit.
    /// </summary>
    public void SetValue(int id, ConvertedType value, bool important)
    {
        SetValue(id, value, important, false);
    }

    /// <summary>
    /// Overwrites value, importance and implicit mark on the entry but does not call SetAssigned,
    /// which TryGetValue and HasProperty depend on.
    /// </summary>
    public void SetValue(int id, ConvertedType value, bool important, bool isImplicit)
    {
        StyleEntry prop = GetOrCreateEntry(id);

        prop.SetValue(value);
        prop.SetImportant(important);
        prop.SetImplicit(isImplicit);
    }

    /// <summary>
    /// Resolves the name and defers to the id overload.
    /// </summary>
    public void SetValueWithPriority(string propertyName, ConvertedType value, bool? important)
    {
        SetValueWithPriority(Names.GetId(propertyName), value, important);
    }
    /// <summary>
    /// Raises ModifyFlag on the whole declaration, marks the entry assigned and stores the value;
    /// importance changes only when a value is supplied, so passing null keeps the entry's current
    /// setting.
    /// </summary>
    public void SetValueWithPriority(int id, ConvertedType value, bool? important)
    {
        Flags.Set(StyleFlags.ModifyFlag);
        StyleEntry o = GetOrCreateEntry(id);
        o.SetAssigned(true);
        o.SetValue(value);

        if (important.HasValue)
        {
            o.SetImportant(important.Value);
        }
    }
    /// <summary>
    /// Stores a computed value on the entry, creating it if needed. Before that, if the entry is
    /// the one for the name the Display accessor uses, is assigned, and no root value is held yet,
    /// its current value is captured as the root value.
    /// </summary>
    public void SetEntryValue(int id, ConvertedType value)
    {
        StyleEntry o = GetOrCreateEntry(id);
        // The target id is resolved from the string table on each call, using the same key the
        // Display property reads.
        if (o.GetId() == Names.GetId(StringTable2.GetString2(-1499677361)))
        {
            if ((o.IsAssigned()) && (GetRootValue() == null))
            {
                SetRootValue(o.GetValue());
            }
        }
        o.SetComputedValue(value);
    }

    /// <summary>
    /// Keeps order and entries in step. With order [5, 7], adding id 5 replaces the dictionary
    /// entry and leaves order [5, 7]; adding id 9 makes it [5, 7, 9].
    /// </summary>
    private void AddEntry(StyleEntry p)
    {

        if (!entries.ContainsKey(p.GetId()))
        {
            order.Add(p.GetId());
        }
        entries[p.GetId()] = p;
    }
    /// <summary>
    /// Empties both collections together, without notifying subscribers or checking the read-only
    /// flag.
    /// </summary>
    protected void ClearEntries()
    {
        entries.Clear();
        order.Clear();
    }
    /// <summary>
    /// Replaces this declaration's entries with Clone copies of the other's, so the two do not hold
    /// the same entry objects; the new order follows the other's dictionary enumeration, not its
    /// order list. Flags are then set from the other's flags, and no notification is sent.
    /// </summary>
    public void CopyFrom(StyleDeclaration other)
    {
        ClearEntries();
        foreach (StyleEntry p in other.entries.Values)
            AddEntry(p.Clone());
        Flags.Set(other.Flags);
    }

    /// <summary>
    /// Enumerates the value text of each entry, not property names; see CssTextEnumerator.
    /// </summary>
    public IEnumerator<string> GetEnumerator()
    {
        return new CssTextEnumerator(this);
    }

    /// <summary>
    /// The explicit interface form yields the entries themselves, in dictionary order.
    /// </summary>
    IEnumerator<StyleEntry> IEnumerable<StyleEntry>.GetEnumerator()
    {
        return new EntryEnumerator(this);
    }

    /// <summary>
    /// The non-generic enumerator is the string one.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
    /// <summary>
    /// Reports the interface type as the source type.
    /// </summary>
    public override Type GetSourceType()
    {
        return typeof(ICssStyleDeclaration);
    }
    /// <summary>
    /// Each named accessor below is a thin wrapper: the getter calls GetPropertyValue and the
    /// setter calls SetProperty with an empty priority, both with the same string-table name, so
    /// assigning null or empty removes the property and a read-only declaration refuses the change.
    /// </summary>
    public string Azimuth
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499712800)); }
        set { SetProperty(StringTable2.GetString2(-1499712800), value, string.Empty); }
    }
    public string Background
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499615350)); }
        set { SetProperty(StringTable2.GetString2(-1499615350), value, string.Empty); }
    }
    public string BackgroundAttachment
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499712890)); }
        set { SetProperty(StringTable2.GetString2(-1499712890), value, string.Empty); }
    }
    public string BackgroundColor
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677058)); }
        set { SetProperty(StringTable2.GetString2(-1499677058), value, string.Empty); }
    }
    public string BackgroundImage
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677081)); }
        set { SetProperty(StringTable2.GetString2(-1499677081), value, string.Empty); }
    }
    public string BackgroundPosition
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499712862)); }
        set { SetProperty(StringTable2.GetString2(-1499712862), value, string.Empty); }
    }
    public string BackgroundRepeat
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499712866)); }
        set { SetProperty(StringTable2.GetString2(-1499712866), value, string.Empty); }
    }
    /// <summary>
    /// If Names reports this id as a shorthand, reads and removals take the shorthand branches of
    /// GetPropertyValue and RemoveProperty.
    /// </summary>
    public string Border
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499711398)); }
        set { SetProperty(StringTable2.GetString2(-1499711398), value, string.Empty); }
    }
    public string BorderCollapse
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677172)); }
        set { SetProperty(StringTable2.GetString2(-1499677172), value, string.Empty); }
    }
    public string BorderColor
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677134)); }
        set { SetProperty(StringTable2.GetString2(-1499677134), value, string.Empty); }
    }
    public string BorderSpacing
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499722010)); }
        set { SetProperty(StringTable2.GetString2(-1499722010), value, string.Empty); }
    }
    public string BorderStyle
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677145)); }
        set { SetProperty(StringTable2.GetString2(-1499677145), value, string.Empty); }
    }
    public string BorderTop
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677187)); }
        set { SetProperty(StringTable2.GetString2(-1499677187), value, string.Empty); }
    }
    public string BorderRight
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677204)); }
        set { SetProperty(StringTable2.GetString2(-1499677204), value, string.Empty); }
    }
    public string BorderBottom
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677295)); }
        set { SetProperty(StringTable2.GetString2(-1499677295), value, string.Empty); }
    }
    public string BorderLeft
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677307)); }
        set { SetProperty(StringTable2.GetString2(-1499677307), value, string.Empty); }
    }
    public string BorderTopColor
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499709949)); }
        set { SetProperty(StringTable2.GetString2(-1499709949), value, string.Empty); }
    }
    public string BorderRightColor
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499709839)); }
        set { SetProperty(StringTable2.GetString2(-1499709839), value, string.Empty); }
    }
    public string BorderBottomColor
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499709818)); }
        set { SetProperty(StringTable2.GetString2(-1499709818), value, string.Empty); }
    }
    public string BorderLeftColor
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499709879)); }
        set { SetProperty(StringTable2.GetString2(-1499709879), value, string.Empty); }
    }
    public string BorderTopStyle
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499710138)); }
        set { SetProperty(StringTable2.GetString2(-1499710138), value, string.Empty); }
    }
    public string BorderRightStyle
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499710028)); }
        set { SetProperty(StringTable2.GetString2(-1499710028), value, string.Empty); }
    }
    public string BorderBottomStyle
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499709955)); }
        set { SetProperty(StringTable2.GetString2(-1499709955), value, string.Empty); }
    }
    public string BorderLeftStyle
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499710068)); }
        set { SetProperty(StringTable2.GetString2(-1499710068), value, string.Empty); }
    }
    public string BorderTopWidth
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499710275)); }
        set { SetProperty(StringTable2.GetString2(-1499710275), value, string.Empty); }
    }
    public string BorderRightWidth
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499710229)); }
        set { SetProperty(StringTable2.GetString2(-1499710229), value, string.Empty); }
    }
    public string BorderBottomWidth
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499710160)); }
        set { SetProperty(StringTable2.GetString2(-1499710160), value, string.Empty); }
    }
    public string BorderLeftWidth
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499710269)); }
        set { SetProperty(StringTable2.GetString2(-1499710269), value, string.Empty); }
    }
    public string BorderWidth
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677240)); }
        set { SetProperty(StringTable2.GetString2(-1499677240), value, string.Empty); }
    }
    public string Bottom
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499687524)); }
        set { SetProperty(StringTable2.GetString2(-1499687524), value, string.Empty); }
    }
    public string CaptionSide
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499711191)); }
        set { SetProperty(StringTable2.GetString2(-1499711191), value, string.Empty); }
    }
    public string Clear
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499687197)); }
        set { SetProperty(StringTable2.GetString2(-1499687197), value, string.Empty); }
    }
    public string Clip
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677257)); }
        set { SetProperty(StringTable2.GetString2(-1499677257), value, string.Empty); }
    }
    public string Color
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499673069)); }
        set { SetProperty(StringTable2.GetString2(-1499673069), value, string.Empty); }
    }
    public string Content
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499676746)); }
        set { SetProperty(StringTable2.GetString2(-1499676746), value, string.Empty); }
    }
    public string CounterIncrement
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499982536)); }
        set { SetProperty(StringTable2.GetString2(-1499982536), value, string.Empty); }
    }
    public string CounterReset
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499924160)); }
        set { SetProperty(StringTable2.GetString2(-1499924160), value, string.Empty); }
    }
    public string Cue
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499615606)); }
        set { SetProperty(StringTable2.GetString2(-1499615606), value, string.Empty); }
    }
    public string CueAfter
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499615612)); }
        set { SetProperty(StringTable2.GetString2(-1499615612), value, string.Empty); }
    }
    public string CueBefore
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499615564)); }
        set { SetProperty(StringTable2.GetString2(-1499615564), value, string.Empty); }
    }
    public string Cursor
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677280)); }
        set { SetProperty(StringTable2.GetString2(-1499677280), value, string.Empty); }
    }
    public string Direction
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677345)); }
        set { SetProperty(StringTable2.GetString2(-1499677345), value, string.Empty); }
    }
    /// <summary>
    /// The string read here is the same one SetEntryValue compares against when capturing the root
    /// value.
    /// </summary>
    public string Display
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677361)); }
        set { SetProperty(StringTable2.GetString2(-1499677361), value, string.Empty); }
    }
    public string Elevation
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499608484)); }
        set { SetProperty(StringTable2.GetString2(-1499608484), value, string.Empty); }
    }
    public string EmptyCells
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499608462)); }
        set { SetProperty(StringTable2.GetString2(-1499608462), value, string.Empty); }
    }
    public string Float
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499711037)); }
        set { SetProperty(StringTable2.GetString2(-1499711037), value, string.Empty); }
    }
    public string Font
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499673371)); }
        set { SetProperty(StringTable2.GetString2(-1499673371), value, string.Empty); }
    }
    public string FontFamily
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677336)); }
        set { SetProperty(StringTable2.GetString2(-1499677336), value, string.Empty); }
    }
    public string FontSize
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677414)); }
        set { SetProperty(StringTable2.GetString2(-1499677414), value, string.Empty); }
    }
    public string FontSizeAdjust
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499709748)); }
        set { SetProperty(StringTable2.GetString2(-1499709748), value, string.Empty); }
    }
    public string FontStretch
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499615642)); }
        set { SetProperty(StringTable2.GetString2(-1499615642), value, string.Empty); }
    }
    public string FontStyle
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677430)); }
        set { SetProperty(StringTable2.GetString2(-1499677430), value, string.Empty); }
    }
    public string FontVariant
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677379)); }
        set { SetProperty(StringTable2.GetString2(-1499677379), value, string.Empty); }
    }
    public string FontWeight
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677394)); }
        set { SetProperty(StringTable2.GetString2(-1499677394), value, string.Empty); }
    }
    public string Height
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677488)); }
        set { SetProperty(StringTable2.GetString2(-1499677488), value, string.Empty); }
    }
    public string Left
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677489)); }
        set { SetProperty(StringTable2.GetString2(-1499677489), value, string.Empty); }
    }
    public string LetterSpacing
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499678015)); }
        set { SetProperty(StringTable2.GetString2(-1499678015), value, string.Empty); }
    }
    public string LineHeight
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677448)); }
        set { SetProperty(StringTable2.GetString2(-1499677448), value, string.Empty); }
    }
    public string ListStyle
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499982560)); }
        set { SetProperty(StringTable2.GetString2(-1499982560), value, string.Empty); }
    }
    public string ListStyleImage
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677462)); }
        set { SetProperty(StringTable2.GetString2(-1499677462), value, string.Empty); }
    }
    public string ListStylePosition
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499982637)); }
        set { SetProperty(StringTable2.GetString2(-1499982637), value, string.Empty); }
    }
    public string ListStyleType
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677549)); }
        set { SetProperty(StringTable2.GetString2(-1499677549), value, string.Empty); }
    }
    public string Margin
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677511)); }
        set { SetProperty(StringTable2.GetString2(-1499677511), value, string.Empty); }
    }
    public string MarginTop
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677569)); }
        set { SetProperty(StringTable2.GetString2(-1499677569), value, string.Empty); }
    }
    public string MarginRight
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677622)); }
        set { SetProperty(StringTable2.GetString2(-1499677622), value, string.Empty); }
    }
    public string MarginBottom
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677516)); }
        set { SetProperty(StringTable2.GetString2(-1499677516), value, string.Empty); }
    }
    public string MarginLeft
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677608)); }
        set { SetProperty(StringTable2.GetString2(-1499677608), value, string.Empty); }
    }
    public string MarkerOffset
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499982595)); }
        set { SetProperty(StringTable2.GetString2(-1499982595), value, string.Empty); }
    }
    public string Marks
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499937834)); }
        set { SetProperty(StringTable2.GetString2(-1499937834), value, string.Empty); }
    }
    public string MaxHeight
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499616420)); }
        set { SetProperty(StringTable2.GetString2(-1499616420), value, string.Empty); }
    }
    public string MaxWidth
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677586)); }
        set { SetProperty(StringTable2.GetString2(-1499677586), value, string.Empty); }
    }
    public string MinHeight
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499616528)); }
        set { SetProperty(StringTable2.GetString2(-1499616528), value, string.Empty); }
    }
    public string MinWidth
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499616541)); }
        set { SetProperty(StringTable2.GetString2(-1499616541), value, string.Empty); }
    }
    public string Orphans
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499697595)); }
        set { SetProperty(StringTable2.GetString2(-1499697595), value, string.Empty); }
    }
    public string Outline
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499699364)); }
        set { SetProperty(StringTable2.GetString2(-1499699364), value, string.Empty); }
    }
    public string OutlineColor
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499982623)); }
        set { SetProperty(StringTable2.GetString2(-1499982623), value, string.Empty); }
    }
    public string OutlineStyle
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499982699)); }
        set { SetProperty(StringTable2.GetString2(-1499982699), value, string.Empty); }
    }
    public string OutlineWidth
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499982663)); }
        set { SetProperty(StringTable2.GetString2(-1499982663), value, string.Empty); }
    }
    public string Overflow
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677648)); }
        set { SetProperty(StringTable2.GetString2(-1499677648), value, string.Empty); }
    }
    public string Padding
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677663)); }
        set { SetProperty(StringTable2.GetString2(-1499677663), value, string.Empty); }
    }
    public string PaddingTop
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677797)); }
        set { SetProperty(StringTable2.GetString2(-1499677797), value, string.Empty); }
    }
    public string PaddingRight
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677705)); }
        set { SetProperty(StringTable2.GetString2(-1499677705), value, string.Empty); }
    }
    public string PaddingBottom
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677729)); }
        set { SetProperty(StringTable2.GetString2(-1499677729), value, string.Empty); }
    }
    public string PaddingLeft
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677758)); }
        set { SetProperty(StringTable2.GetString2(-1499677758), value, string.Empty); }
    }
    public string Page
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499686963)); }
        set { SetProperty(StringTable2.GetString2(-1499686963), value, string.Empty); }
    }
    public string PageBreakAfter
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499616737)); }
        set { SetProperty(StringTable2.GetString2(-1499616737), value, string.Empty); }
    }
    public string PageBreakBefore
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499616764)); }
        set { SetProperty(StringTable2.GetString2(-1499616764), value, string.Empty); }
    }
    public string PageBreakInside
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499616724)); }
        set { SetProperty(StringTable2.GetString2(-1499616724), value, string.Empty); }
    }
    public string Pause
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499616865)); }
        set { SetProperty(StringTable2.GetString2(-1499616865), value, string.Empty); }
    }
    public string PauseAfter
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499616885)); }
        set { SetProperty(StringTable2.GetString2(-1499616885), value, string.Empty); }
    }
    public string PauseBefore
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499616835)); }
        set { SetProperty(StringTable2.GetString2(-1499616835), value, string.Empty); }
    }
    public string Pitch
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499687722)); }
        set { SetProperty(StringTable2.GetString2(-1499687722), value, string.Empty); }
    }
    public string PitchRange
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499616850)); }
        set { SetProperty(StringTable2.GetString2(-1499616850), value, string.Empty); }
    }
    public string PlayDuring
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499616944)); }
        set { SetProperty(StringTable2.GetString2(-1499616944), value, string.Empty); }
    }
    public string Position
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677776)); }
        set { SetProperty(StringTable2.GetString2(-1499677776), value, string.Empty); }
    }
    public string Quotes
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499938155)); }
        set { SetProperty(StringTable2.GetString2(-1499938155), value, string.Empty); }
    }
    public string Richness
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499617214)); }
        set { SetProperty(StringTable2.GetString2(-1499617214), value, string.Empty); }
    }
    public string Right
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499687541)); }
        set { SetProperty(StringTable2.GetString2(-1499687541), value, string.Empty); }
    }
    public string Size
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499685173)); }
        set { SetProperty(StringTable2.GetString2(-1499685173), value, string.Empty); }
    }
    public string Speak
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499617338)); }
        set { SetProperty(StringTable2.GetString2(-1499617338), value, string.Empty); }
    }
    public string SpeakHeader
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499617294)); }
        set { SetProperty(StringTable2.GetString2(-1499617294), value, string.Empty); }
    }
    public string SpeakNumeral
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499617305)); }
        set { SetProperty(StringTable2.GetString2(-1499617305), value, string.Empty); }
    }
    public string SpeakPunctuation
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499617397)); }
        set { SetProperty(StringTable2.GetString2(-1499617397), value, string.Empty); }
    }
    public string SpeechRate
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499617357)); }
        set { SetProperty(StringTable2.GetString2(-1499617357), value, string.Empty); }
    }
    public string Stress
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499617464)); }
        set { SetProperty(StringTable2.GetString2(-1499617464), value, string.Empty); }
    }
    public string TableLayout
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499617518)); }
        set { SetProperty(StringTable2.GetString2(-1499617518), value, string.Empty); }
    }
    public string TextAlign
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677791)); }
        set { SetProperty(StringTable2.GetString2(-1499677791), value, string.Empty); }
    }
    public string TextDecoration
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677872)); }
        set { SetProperty(StringTable2.GetString2(-1499677872), value, string.Empty); }
    }
    public string TextIndent
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499688289)); }
        set { SetProperty(StringTable2.GetString2(-1499688289), value, string.Empty); }
    }
    public string TextShadow
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499617722)); }
        set { SetProperty(StringTable2.GetString2(-1499617722), value, string.Empty); }
    }
    public string TextTransform
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499698835)); }
        set { SetProperty(StringTable2.GetString2(-1499698835), value, string.Empty); }
    }
    public string Top
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499675714)); }
        set { SetProperty(StringTable2.GetString2(-1499675714), value, string.Empty); }
    }
    public string UnicodeBidi
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499617774)); }
        set { SetProperty(StringTable2.GetString2(-1499617774), value, string.Empty); }
    }
    public string VerticalAlign
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677846)); }
        set { SetProperty(StringTable2.GetString2(-1499677846), value, string.Empty); }
    }
    public string Visibility
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677935)); }
        set { SetProperty(StringTable2.GetString2(-1499677935), value, string.Empty); }
    }
    public string VoiceFamily
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499617785)); }
        set { SetProperty(StringTable2.GetString2(-1499617785), value, string.Empty); }
    }
    public string Volume
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499617752)); }
        set { SetProperty(StringTable2.GetString2(-1499617752), value, string.Empty); }
    }
    public string WhiteSpace
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677892)); }
        set { SetProperty(StringTable2.GetString2(-1499677892), value, string.Empty); }
    }
    public string Widows
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499697549)); }
        set { SetProperty(StringTable2.GetString2(-1499697549), value, string.Empty); }
    }
    public string Width
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677952)); }
        set { SetProperty(StringTable2.GetString2(-1499677952), value, string.Empty); }
    }
    public string WordSpacing
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677988)); }
        set { SetProperty(StringTable2.GetString2(-1499677988), value, string.Empty); }
    }
    public string ZIndex
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499677906)); }
        set { SetProperty(StringTable2.GetString2(-1499677906), value, string.Empty); }
    }

    /// <summary>
    /// These follow the same pattern; if Names resolves the name to -1, the setter returns without
    /// any change.
    /// </summary>
    public string GridTemplateColumns
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499982675)); }
        set { SetProperty(StringTable2.GetString2(-1499982675), value, string.Empty); }
    }
    public string GridTemplateRows
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499982775)); }
        set { SetProperty(StringTable2.GetString2(-1499982775), value, string.Empty); }
    }
    public string GridTemplateAreas
    {
        get { return GetPropertyValue(StringTable2.GetString2(-1499982736)); }
        set { SetProperty(StringTable2.GetString2(-1499982736), value, string.Empty); }
    }

    /// <summary>
    /// The returned handle comes from the notifier. Observers hear about CSSText assignment,
    /// SetProperty and RemoveProperty, not the id-level setters.
    /// </summary>
    public IDisposable Subscribe
        (IObserver<StyleDeclaration> observer)
    {
        return notifier.Subscribe(observer);
    }
    /// <summary>
    /// When disposing is true, disposes the notifier and nulls it so a second call skips that step,
    /// then empties both collections; when it is false nothing happens.
    /// </summary>
    protected virtual void DisposeManaged(bool disposing)
    {
        if (disposing)
        {
            if (notifier != null)
            {
                notifier.Dispose();
                notifier = null;
            }
            entries.Clear();
            order.Clear();
        }
    }
    /// <summary>
    /// Passes true, so the full cleanup runs.
    /// </summary>
    public void Dispose()
    {
        DisposeManaged(true);
    }

    /// <summary>
    /// Flag set for a declaration; its static table is shared by all instances.
    /// </summary>
    internal sealed class StyleFlags : FlagBase
    {
        public static readonly int DefaultFlags;
        public static readonly int ReadOnlyFlag;
        public static readonly int ChangedFlag;
        public static readonly int ModifyFlag;
        protected static readonly FlagBase.FlagTable FlagTable;
        /// <summary>
        /// Registers four names in a new table and keeps the identifiers it returns in the static
        /// fields, which the instance methods and the read-only checks use.
        /// </summary>
        static StyleFlags()
        {
            FlagBase.FlagTable table = new FlagBase.FlagTable();

            int readOnly = table.Register(StringTable2.GetString2(-1499982432));
            int modify = table.Register(StringTable2.GetString2(-1499982512));
            int changed = table.Register(StringTable2.GetString2(-1499982527));
            DefaultFlags = table.Register(StringTable2.GetString2(-1499982479));
            FlagTable = table;

            ReadOnlyFlag = readOnly;
            ModifyFlag = modify;
            ChangedFlag = changed;
        }
        /// <summary>
        /// Each new instance starts with DefaultFlags set.
        /// </summary>
        public StyleFlags()
        {
            Set(DefaultFlags);
        }
        /// <summary>
        /// Lets FlagBase resolve flags against the shared table.
        /// </summary>
        protected override FlagBase.FlagTable GetFlagTable()
        {
            return FlagTable;
        }
    }

    /// <summary>
    /// Wraps the dictionary's value enumerator, so entries come in dictionary order rather than the
    /// order list; adding or removing entries while enumerating makes the wrapped enumerator throw
    /// on its next move.
    /// </summary>
    private sealed class EntryEnumerator : IEnumerator<StyleEntry>
    {
        private readonly IEnumerator<StyleEntry> source;
        public EntryEnumerator(StyleDeclaration declaration)
        {
            source = declaration.entries.Values.GetEnumerator();
        }

        public void Dispose()
        {
            source.Dispose();
        }
        public bool MoveNext()
        {
            return source.MoveNext();
        }
        public void Reset()
        {
            source.Reset();
        }

        public StyleEntry Current
        {
            get { return source.Current; }
        }
        object IEnumerator.Current
        {
            get { return Current; }
        }
    }
    /// <summary>
    /// Walks the same dictionary values as EntryEnumerator, but yields each entry's value text.
    /// </summary>
    private sealed class CssTextEnumerator : IEnumerator<string>
    {
        private readonly IEnumerator<StyleEntry> source;

        public CssTextEnumerator(StyleDeclaration declaration)
        {
            source = declaration.entries.Values.GetEnumerator();
        }

        public void Dispose()
        {
            source.Dispose();
        }
        public bool MoveNext()
        {
            return source.MoveNext();
        }
        public void Reset()
        {
            source.Reset();
        }
        public string Current
        {
            get
            {
                // An entry without a value yields an empty string rather than null.
                var current_value = source.Current.GetValue();
                if (current_value != null)
                {
                    return current_value.CSSText;
                }
                return string.Empty;
            }
        }
        object IEnumerator.Current
        {
            get { return Current; }
        }
    }
}
