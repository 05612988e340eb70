/*
 * Stores a CSS style declaration as entries keyed by integer property ids. A separate list records
 * the order in which ids were first added. Text enters through the CSSText setter or SetProperty:
 * the text is parsed by Host, and the parsed declaration's entries are merged in through AddEntry.
 * Reads turn a property name into an id with Host.cwfm and look it up in the dictionary. The
 * SetRule family writes entry values directly and sends no notification, while CSSText,
 * SetProperty and RemoveProperty each notify subscribed observers after they change the entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Enumerating as strings yields each entry's value text, and enumerating as CssPropertyEntry
/// yields the entries themselves; both walk the dictionary's values, not the order list.
/// </summary>
internal class CssStyleDeclaration : ICssObject, ICssStyleDeclaration, IEnumerable<string>, IEnumerable, ICssContainer, IEnumerable<CssPropertyEntry>, IDisposable, IEventSource<CssStyleDeclaration>
{
    /// <summary>
    /// Engine that maps names to ids (cwfm), maps ids back to names (cwfl), parses declaration text
    /// and supplies the ICssReference objects used for ids where cwfo is true.
    /// </summary>
    internal readonly IStyleEngine Host;

    /// <summary>
    /// Holds the first value captured by SetRuleChecked for the id that the Display accessor uses;
    /// nothing in this class clears it once it is set.
    /// </summary>
    private CssValue initialDisplay;
    /// <summary>
    /// Ids in first-insertion order, used by the indexer and IndexOfProperty; AddEntry,
    /// RemoveProperty and ClearEntries keep it in step with entries, so each id appears at most
    /// once.
    /// </summary>
    private readonly List<int> order = new List<int>();
    /// <summary>
    /// Maps a property id to its entry; each id has at most one entry, and a later add replaces the
    /// stored entry.
    /// </summary>
    private Dictionary<int, CssPropertyEntry> entries
        = new Dictionary<int, CssPropertyEntry>();
    /// <summary>
    /// Receives OnItem(this) after CSSText, SetProperty or RemoveProperty changes the entries;
    /// Dispose sets it to null.
    /// </summary>
    private ObserverList<CssStyleDeclaration> observers
        = new ObserverList<CssStyleDeclaration>();
    /// <summary>
    /// Each declaration gets its own flag set; the constructor of StateFlags applies InitialState.
    /// </summary>
    public readonly CssStyleDeclaration.StateFlags State = new
                                       CssStyleDeclaration.StateFlags();

    /// <summary>
    /// The call chain on engine runs before Host is assigned, so a null engine fails here and no
    /// declaration is built.
    /// </summary>
    internal CssStyleDeclaration(IStyleEngine engine)
    {
        engine.cwfh().erbj().cisj().fjjr();
        Host = engine;
    }

    internal CssValue GetInitialDisplay()
    {
        return initialDisplay;
    }
    private void SetInitialDisplay(CssValue value)
    {
        initialDisplay = value;
    }

    public string CSSText
    {
        get { return CssSerializer.fngm(this); }
        // Replaces the whole content: existing entries are dropped first, then the entries parsed
        // from value are merged in.
        set
        {
            // The read-only flag is tested before anything is cleared, and CssErrorReporter.ekfh
            // is called when State.cehf reports it.
            if (State.cehf(StateFlags.ReadOnlyState))
            {
                CssErrorReporter.ekfh();
            }
            // Both collections are cleared together so Length and the indexer stay consistent.
            entries.Clear();
            order.Clear();
            // A null or empty value leaves the declaration empty, but observers are still notified
            // below.
            if (!string.IsNullOrEmpty(value))
            {
                // Host parses the text into a separate declaration, and its entries are copied in
                // one by one; for example, parsed ids 3 and 7 give order [3, 7] if the parser's
                // dictionary yields them in that order.
                foreach (KeyValuePair<int, CssPropertyEntry> pair in
                                ((CssStyleDeclaration)Host.__n72c7e0c289bc0623efda0893(value, null)).entries)
                {
                    AddEntry(pair.Value);
                }
            }
            // One notification is sent per assignment, after every entry has been merged.
            observers.OnItem(this);
        }
    }

    /// <summary>
    /// Counts dictionary entries; this equals order.Count as long as only the methods here change
    /// the two collections.
    /// </summary>
    public virtual int Length
    {
        get
        {
            return entries.Count;
        }
    }

    /// <summary>
    /// Returns the name of the property at a position in first-insertion order, or an empty string
    /// when the index is out of range.
    /// </summary>
    public string this[int index]
    {
        get
        {
            // Covers both ends: with order [5, 9], index -1 and index 2 both return empty, and
            // index 1 resolves to id 9.
            if (index < 0 || order.Count - 1 < index)
            {
                return string.Empty;
            }
            int id = order[index];
            CssPropertyEntry entry = FindEntryById(id);
            if (entry == null)
            {
                return string.Empty;
            }
            // The name is rebuilt from the stored entry's id through Host.cwfl, not kept as a
            // string.
            return Host.cwfl(entry.gcmj());
        }
    }

    /// <summary>
    /// Gives the insertion position of a named property, or -1 when it is absent or unknown to
    /// Host.
    /// </summary>
    internal int IndexOfProperty(string name)
    {
        // An empty name short-circuits to -1 without asking Host; a null name throws on .Length.
        if (name.Length == 0)
        {
            return -1;
        }
        int id = Host.cwfm(name);
        return order.IndexOf(id);
    }

    /// <summary>
    /// Always null here; subclasses may override it.
    /// </summary>
    public virtual ICssParentRule ParentRule
    {
        get { return null; }
    }

    /// <summary>
    /// Succeeds only when an entry exists and its gcmr() is true; otherwise value is set to null
    /// and false is returned.
    /// </summary>
    public bool TryGetRule(int id, out CssValue value)
    {
        CssPropertyEntry entry = FindEntryById(id);
        if (entry != null)
        {
            if (entry.gcmr())
            {
                value = entry.gcmv();
                return true;
            }
        }
        value = null;
        return false;
    }

    /// <summary>
    /// Same test as TryGetRule, without returning the value.
    /// </summary>
    public bool IsSet(int id)
    {
        CssPropertyEntry entry = FindEntryById(id);
        return entry != null && entry.gcmr();
    }

    /// <summary>
    /// Produces the serialized value text for a name, or an empty string when there is nothing to
    /// show.
    /// </summary>
    public string GetPropertyValue(string name)
    {
        int id = Host.cwfm(name);
        CssValue value = null;
        bool enabled = false;
        // Ids for which Host.cwfo is true are not read from this declaration's own entries; an
        // ICssReference from Host.cwfn computes the value from this declaration, and enabled stays
        // false on that path.
        if (Host.cwfo(id))
        {
            value = ((ICssReference)Host.cwfn(id)).__nc107a4e272b5ce582114fc00(this);
        }
        else
        {
            value = GetRule(id);
            // An id with no entry returns empty here, before the validator or the serializer is
            // reached.
            if (!entries.ContainsKey(id))
            {
                return string.Empty;
            }
            // The entry's gcmp() flag is carried into the serializer options below.
            enabled = entries[id].gcmp();
            // A value for which CssRuleValidator.gnzv is true is also reported as empty text.
            if (CssRuleValidator.gnzv(value))
            {
                return string.Empty;
            }
        }
        if (value == null)
        {
            return string.Empty;
        }
        CssValue result = value;
        // Serialization is passed the enabled flag, so the same value can serialize differently
        // depending on the entry.
        CssSerializeOptions options = new CssSerializeOptions();
        options.SetIsEnabled(enabled);
        return CssSerializer.fngm(result, options);
    }

    /// <summary>
    /// Returns the stored CssValue rather than text, or null when the name has no entry.
    /// </summary>
    public CssValue GetPropertyCssValue(string name)
    {
        return GetRule(Host.cwfm(name));
    }
    /// <summary>
    /// Resolves a key object to an id through Host and shares the id-based lookup.
    /// </summary>
    public CssValue GetRule(IPropertyKey key)
    {
        return GetRule(Host.cwfm(key));
    }

    /// <summary>
    /// The value returned is the entry's gcmv(); a missing entry gives null. Virtual, so subclasses
    /// may supply values from elsewhere.
    /// </summary>
    public virtual CssValue GetRule(int id)
    {
        CssPropertyEntry entry = FindEntryById(id);
        if (entry == null)
        {
            return null;
        }
        return entry.gcmv();
    }

    /// <summary>
    /// Removes a property and returns the previous value's CSSText, or an empty string when nothing
    /// was stored under that id.
    /// </summary>
    public string RemoveProperty(string name)
    {
        // The read-only check runs before any lookup or removal.
        if (State.cehf(StateFlags.ReadOnlyState))
        {
            CssErrorReporter.ekfh();
        }
        int id = Host.cwfm(name);
        // The old value is read before removal, since it is needed for the return text.
        CssValue removed = GetRule(id);
        // For ids where Host.cwfo is true, every name listed by the ICssReference is removed by a
        // recursive call; each of those calls notifies observers too, and one more notification
        // follows below.
        if (Host.cwfo(id))
        {
            // The names are copied into an array before the loop starts.
            string[] names = ((ICssReference)Host.cwfn(id)).__n0cc56561922a3445447b66f0().ToArray();
            for (int i = 0; i < names.Length; i++)
            {
                RemoveProperty(names[i]);
            }
        }
        else
        {
            // A direct property that is not present returns empty at once, and in that case
            // observers are not notified.
            CssPropertyEntry entry = FindEntry(name);
            if (entry == null)
            {
                return string.Empty;
            }
            // Removing from both collections keeps Length and the indexer in agreement.
            entries.Remove(entry.gcmj());
            order.Remove(entry.gcmj());
        }
        observers.OnItem(this);
        // For a reference id with no entry of its own, removed is null and the result is empty
        // even when listed names were removed.
        if (removed == null)
        {
            return string.Empty;
        }
        return removed.CSSText;
    }

    /// <summary>
    /// Returns the priority text only when the entry exists and its gcml() is true; otherwise it
    /// returns empty.
    /// </summary>
    public string GetPropertyPriority(string name)
    {
        CssPropertyEntry entry = FindEntry(name);
        if (entry == null || !entry.gcml())
        {
            return string.Empty;
        }
        // This is the same resource string that SetProperty compares an incoming priority against.
        return ResourceStrings.dsku(9222491);
    }

    /// <summary>
    /// Same as the three-argument form with an empty priority.
    /// </summary>
    public void SetProperty(string name, string value)
    {
        SetProperty(name, value, string.Empty);
    }

    /// <summary>
    /// Sets one property by building declaration text from name, value and priority, parsing it
    /// through Host and merging the result.
    /// </summary>
    public void SetProperty(string name, string value, string priority)
    {
        if (State.cehf(StateFlags.ReadOnlyState))
        {
            CssErrorReporter.ekfh();
        }
        // The lowercase form, using CssCulture.fhba, is used only for the id check and for
        // removal; the formatted text below uses name as passed in.
        string text = name.ToLower(CssCulture.fhba);
        // Names that Host cannot map to an id (-1) are ignored with no change and no notification.
        if (Host.cwfm(text) == -1)
        {
            return;
        }
        // Null or empty value means removal, which sends its own notification and returns
        // RemoveProperty's result path.
        if (string.IsNullOrEmpty(value))
        {
            RemoveProperty(text);
            return;
        }
        // Only two priority inputs are accepted: empty (or null), and a case-insensitive match of
        // the resource string at 9222491.
        if (string.IsNullOrEmpty(priority))
        {
            priority = string.Empty;
        }
        else if (string.Equals(priority, ResourceStrings.dsku(9222491), StringComparison.OrdinalIgnoreCase))
        {
            // A matching priority gets another resource string put in front of it before it is
            // formatted.
            priority = ResourceStrings.dsku(9222475) + priority;
        }
        else
        {
            // Any other priority text drops the whole call: nothing is set and no observer is
            // notified.
            return;
        }
        // The format string receives the name, the value and the adjusted priority, in that order.
        string cSSText = string.Format(ResourceStrings.dsku(9222467), name, value, priority);
        // Trailing whitespace is trimmed before parsing; every entry the parser returns is merged,
        // and an existing id keeps its position in order.
        foreach (KeyValuePair<int, CssPropertyEntry> pair in
                        ((CssStyleDeclaration)this.Host.__n72c7e0c289bc0623efda0893(cSSText.TrimEnd(Array.Empty<char>()), null)).entries)
        {
            AddEntry(pair.Value);
        }
        // Observers are notified once, after the merge.
        observers.OnItem(this);
    }

    /// <summary>
    /// Looks up by key object; a key Host cannot map finds nothing unless an entry is stored under
    /// that mapped id.
    /// </summary>
    internal CssPropertyEntry FindEntry(IPropertyKey key)
    {
        return FindEntryById(Host.cwfm(key));
    }

    /// <summary>
    /// Looks up by name through the same id mapping.
    /// </summary>
    internal CssPropertyEntry FindEntry(string name)
    {
        return FindEntryById(Host.cwfm(name));
    }

    /// <summary>
    /// Returns null instead of throwing for a missing id; this is virtual so subclasses can change
    /// how entries are found.
    /// </summary>
    internal virtual CssPropertyEntry FindEntryById(int id)
    {
        if (entries.ContainsKey(id))
        {
            return entries[id];
        }
        return null;
    }

    /// <summary>
    /// Guarantees an entry for the id, appending a new one at the end of order when none exists.
    /// </summary>
    internal CssPropertyEntry GetOrCreateEntry(int id)
    {
        CssPropertyEntry entry = FindEntryById(id);
        if (entry == null)
        {
            CssPropertyEntry created;
            entry = (created = new CssPropertyEntry(id));
            AddEntry(created);
        }
        return entry;
    }

    /// <summary>
    /// Writes the value and importance with the extra flag set to false.
    /// </summary>
    public void SetRule(int id, CssValue value, bool important)
    {
        SetRule(id, value, important, false);
    }

    /// <summary>
    /// Writes the value, importance and extra flag straight into the entry; no read-only check, no
    /// dirty flag and no observer notification.
    /// </summary>
    public void SetRule(int id, CssValue value, bool important, bool flag)
    {
        CssPropertyEntry entry = GetOrCreateEntry(id);
        entry.gcmw(value);
        entry.gcmm(important);
        entry.gcmu(flag);
    }

    /// <summary>
    /// Name-based form of SetRuleById.
    /// </summary>
    public void SetRuleByName(string name, CssValue value, bool? important)
    {
        SetRuleById(Host.cwfm(name), value, important);
    }

    /// <summary>
    /// Marks the declaration dirty and the entry through gcms(true), then stores the value.
    /// </summary>
    public void SetRuleById(int id, CssValue value, bool? important)
    {
        State.cehg(StateFlags.DirtyState);
        CssPropertyEntry entry = GetOrCreateEntry(id);
        entry.gcms(true);
        entry.gcmw(value);
        // A null important leaves the entry's current importance unchanged; for example, an entry
        // stored as important stays important after SetRuleById(id, v, null).
        if (important != null)
        {
            entry.gcmm((bool)important);
        }
    }


    /// <summary>
    /// Stores a value through gcmy rather than gcmw, with one special case for the id that the
    /// Display accessor uses.
    /// </summary>
    public void SetRuleChecked(int id, CssValue value)
    {
        CssPropertyEntry entry = GetOrCreateEntry(id);
        // The id is compared against the id Host gives for the same resource key that the Display
        // property uses.
        if (entry.gcmj() == Host.cwfm(ResourceStrings.dsku(8917485)))
        {
            // The current value is captured only while initialDisplay is still null and gcmr() is
            // true, so only the first such value is kept.
            if (entry.gcmr() && GetInitialDisplay() == null)
            {
                SetInitialDisplay(entry.gcmv());
            }
        }
        // The new value is written after any capture, so the captured value is the previous one.
        entry.gcmy(value);
    }

    /// <summary>
    /// Merges an entry: a new id is appended to order, and an existing id keeps its place while its
    /// entry object is replaced.
    /// </summary>
    private void AddEntry(CssPropertyEntry entry)
    {
        if (!entries.ContainsKey(entry.gcmj()))
        {
            order.Add(entry.gcmj());
        }
        // Indexer assignment both adds and overwrites, so duplicate ids never produce two entries.
        entries[entry.gcmj()] = entry;
    }

    /// <summary>
    /// Empties both collections without any read-only check or notification.
    /// </summary>
    protected void ClearEntries()
    {
        entries.Clear();
        order.Clear();
    }

    /// <summary>
    /// Replaces this declaration's entries with gcmz() results taken from source's entries, then
    /// applies source's state flags.
    /// </summary>
    public void CopyFrom(CssStyleDeclaration source)
    {
        ClearEntries();
        // Entries are added in the order of source's dictionary values, not by walking source's
        // order list.
        foreach (CssPropertyEntry entry in source.entries.Values)
        {
            AddEntry(entry.gcmz());
        }
        // State.cehg is called with source's StateFlags object, not with a single flag value.
        this.State.cehg(source.State);
    }

    /// <summary>
    /// The string enumerator yields each entry's value text and does not yield property names.
    /// </summary>
    public IEnumerator<string> GetEnumerator()
    {
        return new RuleTextEnumerator(this);
    }

    /// <summary>
    /// Explicit implementation, so a caller must use the declaration as
    /// IEnumerable&lt;CssPropertyEntry&gt; to get entries.
    /// </summary>
    IEnumerator<CssPropertyEntry> IEnumerable<CssPropertyEntry>.GetEnumerator()
    {
        return new PropertyValueEnumerator(this);
    }

    /// <summary>
    /// The non-generic enumerator is the string one.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Reports ICssStyleDeclaration as the interface this object presents.
    /// </summary>
    public override Type GetDeclaredInterface()
    {
        return typeof(ICssStyleDeclaration);
    }

    /// <summary>
    /// Each named accessor from here on reads through GetPropertyValue and writes through
    /// SetProperty with an empty priority, using one resource key for both directions.
    /// </summary>
    public string Azimuth
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8954577));
        }
        set
        {
            // A null or empty assignment removes the property instead of storing an empty value.
            SetProperty(ResourceStrings.dsku(8954577), value, string.Empty);
        }
    }

    public string Background
    {
        get
        {
            // Unset or unknown properties read back as an empty string, never null.
            return GetPropertyValue(ResourceStrings.dsku(8980415));
        }
        set
        {
            // Setters cannot mark a value with the priority text; the three-argument SetProperty
            // is needed for that.
            SetProperty(ResourceStrings.dsku(8980415), value, string.Empty);
        }
    }

    public string BackgroundAttachment
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8954539));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8954539), value, string.Empty);
        }
    }

    public string BackgroundColor
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917724));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917724), value, string.Empty);
        }
    }

    public string BackgroundImage
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917701));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917701), value, string.Empty);
        }
    }

    public string BackgroundPosition
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8954519));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8954519), value, string.Empty);
        }
    }

    public string BackgroundRepeat
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8954563));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8954563), value, string.Empty);
        }
    }

    public string Border
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8951951));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8951951), value, string.Empty);
        }
    }

    public string BorderCollapse
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917678));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917678), value, string.Empty);
        }
    }

    public string BorderColor
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917648));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917648), value, string.Empty);
        }
    }

    public string BorderSpacing
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8955595));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8955595), value, string.Empty);
        }
    }

    public string BorderStyle
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917637));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917637), value, string.Empty);
        }
    }

    public string BorderTop
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917343));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917343), value, string.Empty);
        }
    }

    public string BorderRight
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917326));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917326), value, string.Empty);
        }
    }

    public string BorderBottom
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917299));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917299), value, string.Empty);
        }
    }

    public string BorderLeft
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917287));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917287), value, string.Empty);
        }
    }

    public string BorderTopColor
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8951088));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8951088), value, string.Empty);
        }
    }

    public string BorderRightColor
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8951138));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8951138), value, string.Empty);
        }
    }

    public string BorderBottomColor
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8951467));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8951467), value, string.Empty);
        }
    }

    public string BorderLeftColor
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8951162));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8951162), value, string.Empty);
        }
    }

    public string BorderTopStyle
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8950891));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8950891), value, string.Empty);
        }
    }

    public string BorderRightStyle
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8951205));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8951205), value, string.Empty);
        }
    }

    public string BorderBottomStyle
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8951278));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8951278), value, string.Empty);
        }
    }

    public string BorderLeftStyle
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8951229));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8951229), value, string.Empty);
        }
    }

    public string BorderTopWidth
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8950958));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8950958), value, string.Empty);
        }
    }

    public string BorderRightWidth
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8951000));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8951000), value, string.Empty);
        }
    }

    public string BorderBottomWidth
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8950817));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8950817), value, string.Empty);
        }
    }

    public string BorderLeftWidth
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8951024));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8951024), value, string.Empty);
        }
    }

    public string BorderWidth
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917354));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917354), value, string.Empty);
        }
    }

    public string Bottom
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8927550));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8927550), value, string.Empty);
        }
    }

    public string CaptionSide
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8951834));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8951834), value, string.Empty);
        }
    }

    public string Clear
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8927809));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8927809), value, string.Empty);
        }
    }

    public string Clip
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917269));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917269), value, string.Empty);
        }
    }

    public string Color
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8938161));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8938161), value, string.Empty);
        }
    }

    public string Content
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917780));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917780), value, string.Empty);
        }
    }

    public string CounterIncrement
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(9222448));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(9222448), value, string.Empty);
        }
    }

    public string CounterReset
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(9196854));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(9196854), value, string.Empty);
        }
    }

    public string Cue
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8980159));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8980159), value, string.Empty);
        }
    }

    public string CueAfter
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8980149));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8980149), value, string.Empty);
        }
    }

    public string CueBefore
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8980133));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8980133), value, string.Empty);
        }
    }

    public string Cursor
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917250));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917250), value, string.Empty);
        }
    }

    public string Direction
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917501));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917501), value, string.Empty);
        }
    }

    /// <summary>
    /// This accessor uses the same key that SetRuleChecked compares against when it captures the
    /// first display value.
    /// </summary>
    public string Display
    {
        get
        {
            // Reading here goes through GetPropertyValue and is not affected by the value captured
            // in initialDisplay.
            return GetPropertyValue(ResourceStrings.dsku(8917485));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917485), value, string.Empty);
        }
    }

    public string Elevation
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(9005709));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(9005709), value, string.Empty);
        }
    }

    public string EmptyCells
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(9005415));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(9005415), value, string.Empty);
        }
    }

    public string Float
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8952304));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8952304), value, string.Empty);
        }
    }

    public string Font
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8937543));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8937543), value, string.Empty);
        }
    }

    public string FontFamily
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917450));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917450), value, string.Empty);
        }
    }

    public string FontSize
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917432));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917432), value, string.Empty);
        }
    }

    public string FontSizeAdjust
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8951549));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8951549), value, string.Empty);
        }
    }

    public string FontStretch
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8979787));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8979787), value, string.Empty);
        }
    }

    public string FontStyle
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917416));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917416), value, string.Empty);
        }
    }

    public string FontVariant
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917407));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917407), value, string.Empty);
        }
    }

    public string FontWeight
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917388));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917388), value, string.Empty);
        }
    }

    public string Height
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917106));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917106), value, string.Empty);
        }
    }

    public string Left
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917101));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917101), value, string.Empty);
        }
    }

    public string LetterSpacing
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8918627));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8918627), value, string.Empty);
        }
    }

    public string LineHeight
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917082));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917082), value, string.Empty);
        }
    }

    public string ListStyle
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(9222424));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(9222424), value, string.Empty);
        }
    }

    public string ListStyleImage
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917064));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917064), value, string.Empty);
        }
    }

    public string ListStylePosition
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(9222415));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(9222415), value, string.Empty);
        }
    }

    public string ListStyleType
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917041));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917041), value, string.Empty);
        }
    }

    public string Margin
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917019));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917019), value, string.Empty);
        }
    }

    public string MarginTop
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917213));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917213), value, string.Empty);
        }
    }

    public string MarginRight
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917224));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917224), value, string.Empty);
        }
    }

    public string MarginBottom
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917014));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917014), value, string.Empty);
        }
    }

    public string MarginLeft
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917242));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917242), value, string.Empty);
        }
    }

    public string MarkerOffset
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(9222645));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(9222645), value, string.Empty);
        }
    }

    public string Marks
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(9201865));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(9201865), value, string.Empty);
        }
    }

    public string MaxHeight
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8981389));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8981389), value, string.Empty);
        }
    }

    public string MaxWidth
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917196));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917196), value, string.Empty);
        }
    }

    public string MinHeight
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8981217));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8981217), value, string.Empty);
        }
    }

    public string MinWidth
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8981200));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8981200), value, string.Empty);
        }
    }

    public string Orphans
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8962791));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8962791), value, string.Empty);
        }
    }

    public string Outline
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8965118));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8965118), value, string.Empty);
        }
    }

    public string OutlineColor
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(9222617));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(9222617), value, string.Empty);
        }
    }

    public string OutlineStyle
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(9222605));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(9222605), value, string.Empty);
        }
    }

    public string OutlineWidth
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(9222577));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(9222577), value, string.Empty);
        }
    }

    public string Overflow
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917138));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917138), value, string.Empty);
        }
    }

    public string Padding
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8917123));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8917123), value, string.Empty);
        }
    }

    public string PaddingTop
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8918841));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8918841), value, string.Empty);
        }
    }

    public string PaddingRight
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8918869));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8918869), value, string.Empty);
        }
    }

    public string PaddingBottom
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8918909));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8918909), value, string.Empty);
        }
    }

    public string PaddingLeft
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8918880));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8918880), value, string.Empty);
        }
    }

    public string Page
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8928111));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8928111), value, string.Empty);
        }
    }

    public string PageBreakAfter
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8980812));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8980812), value, string.Empty);
        }
    }

    public string PageBreakBefore
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8980789));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8980789), value, string.Empty);
        }
    }

    public string PageBreakInside
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8980765));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8980765), value, string.Empty);
        }
    }

    public string Pause
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8980940));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8980940), value, string.Empty);
        }
    }

    public string PauseAfter
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8980920));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8980920), value, string.Empty);
        }
    }

    public string PauseBefore
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8980910));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8980910), value, string.Empty);
        }
    }

    public string Pitch
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8927348));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8927348), value, string.Empty);
        }
    }

    public string PitchRange
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8980883));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8980883), value, string.Empty);
        }
    }

    public string PlayDuring
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8980865));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8980865), value, string.Empty);
        }
    }

    public string Position
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8918802));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8918802), value, string.Empty);
        }
    }

    public string Quotes
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(9203604));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(9203604), value, string.Empty);
        }
    }

    public string Richness
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8982391));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8982391), value, string.Empty);
        }
    }

    public string Right
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8927529));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8927529), value, string.Empty);
        }
    }

    public string Size
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8925801));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8925801), value, string.Empty);
        }
    }

    public string Speak
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8982507));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8982507), value, string.Empty);
        }
    }

    public string SpeakHeader
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8982503));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8982503), value, string.Empty);
        }
    }

    public string SpeakNumeral
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8982484));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8982484), value, string.Empty);
        }
    }

    public string SpeakPunctuation
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8982456));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8982456), value, string.Empty);
        }
    }

    public string SpeechRate
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8982432));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8982432), value, string.Empty);
        }
    }

    public string Stress
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8982137));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8982137), value, string.Empty);
        }
    }

    public string TableLayout
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8982087));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8982087), value, string.Empty);
        }
    }

    public string TextAlign
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8918787));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8918787), value, string.Empty);
        }
    }

    public string TextDecoration
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8919026));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8919026), value, string.Empty);
        }
    }

    public string TextIndent
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8928829));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8928829), value, string.Empty);
        }
    }

    public string TextShadow
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8981867));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8981867), value, string.Empty);
        }
    }

    public string TextTransform
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8963535));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8963535), value, string.Empty);
        }
    }

    public string Top
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8941340));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8941340), value, string.Empty);
        }
    }

    public string UnicodeBidi
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8981831));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8981831), value, string.Empty);
        }
    }

    public string VerticalAlign
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8918984));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8918984), value, string.Empty);
        }
    }

    public string Visibility
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8918963));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8918963), value, string.Empty);
        }
    }

    public string VoiceFamily
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8981812));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8981812), value, string.Empty);
        }
    }

    public string Volume
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8981785));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8981785), value, string.Empty);
        }
    }

    public string WhiteSpace
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8918942));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8918942), value, string.Empty);
        }
    }

    public string Widows
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8962769));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8962769), value, string.Empty);
        }
    }

    public string Width
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8918946));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8918946), value, string.Empty);
        }
    }

    public string WordSpacing
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8918654));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8918654), value, string.Empty);
        }
    }

    public string ZIndex
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(8918924));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(8918924), value, string.Empty);
        }
    }

    /// <summary>
    /// The grid accessors follow the same pattern; an assignment Host cannot map to an id is
    /// ignored without notification.
    /// </summary>
    public string GridTemplateColumns
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(9222565));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(9222565), value, string.Empty);
        }
    }

    public string GridTemplateRows
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(9222529));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(9222529), value, string.Empty);
        }
    }

    public string GridTemplateAreas
    {
        get
        {
            return GetPropertyValue(ResourceStrings.dsku(9222248));
        }
        set
        {
            SetProperty(ResourceStrings.dsku(9222248), value, string.Empty);
        }
    }

    /// <summary>
    /// Observers are held until the returned handle is disposed or the declaration is disposed.
    /// </summary>
    public IDisposable Subscribe(IEventObserver<CssStyleDeclaration> observer)
    {
        return observers.Subscribe(observer);
    }

    /// <summary>
    /// Managed cleanup runs only when disposing is true.
    /// </summary>
    protected virtual void ReleaseResources(bool disposing)
    {
        if (disposing)
        {
            // The null check makes a second Dispose call harmless for the observer list.
            if (observers != null)
            {
                observers.Dispose();
                // After this, Subscribe and any change that notifies would use a null list, so the
                // declaration must not be used once disposed.
                observers = null;
            }
            // Entries and order are emptied, so Length reads 0 afterwards.
            entries.Clear();
            order.Clear();
        }
    }

    /// <summary>
    /// Runs the managed cleanup path directly.
    /// </summary>
    public void Dispose()
    {
        ReleaseResources(true);
    }

    /// <summary>
    /// Exposes entries in the dictionary's value order by forwarding to its enumerator.
    /// </summary>
    private sealed class PropertyValueEnumerator : IEnumerator<CssPropertyEntry>, IEnumerator, IDisposable
    {
        private readonly IEnumerator<CssPropertyEntry> inner;

        public PropertyValueEnumerator(CssStyleDeclaration declaration)
        {
            // Wraps the live value collection; changing the declaration during enumeration makes
            // the next MoveNext throw InvalidOperationException.
            inner = declaration.entries.Values.GetEnumerator();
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
        object IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }
    }

    /// <summary>
    /// Yields the value text of each entry in dictionary value order.
    /// </summary>
    private sealed class RuleTextEnumerator : IEnumerator<string>, IEnumerator, IDisposable
    {
        private readonly IEnumerator<CssPropertyEntry> inner;

        public RuleTextEnumerator(CssStyleDeclaration declaration)
        {
            inner = declaration.entries.Values.GetEnumerator();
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
                // An entry whose gcmv() is null yields an empty string instead of null.
                CssValue value = inner.Current.gcmv();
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
                return Current;
            }
        }
    }

    /// <summary>
    /// Flag set for declaration state, with four flags registered in one shared table.
    /// </summary>
    internal sealed class StateFlags : FlagSet
    {
        public static readonly int InitialState;
        public static readonly int ReadOnlyState;
        public static readonly int ExtraState;
        public static readonly int DirtyState;
        protected static readonly FlagSet.FlagRegistry StateTable;

        /// <summary>
        /// Registers four flags in a fixed order (read-only, dirty, extra, initial) and keeps the
        /// ints that registry.cehj returns; the registry becomes the table shared by all instances.
        /// </summary>
        static StateFlags()
        {
            FlagSet.FlagRegistry registry = new FlagSet.FlagRegistry();
            int readOnly = registry.cehj(ResourceStrings.dsku(9222808));
            int dirty = registry.cehj(ResourceStrings.dsku(9222792));
            int extra = registry.cehj(ResourceStrings.dsku(9222521));
            InitialState = registry.cehj(ResourceStrings.dsku(9222505));
            StateTable = registry;
            ReadOnlyState = readOnly;
            DirtyState = dirty;
            ExtraState = extra;
        }

        /// <summary>
        /// Each new flag set starts with InitialState applied through cehg.
        /// </summary>
        public StateFlags()
        {
            cehg(InitialState);
        }

        /// <summary>
        /// Every instance uses the static table filled in by the static constructor.
        /// </summary>
        protected override FlagSet.FlagRegistry GetStateTable()
        {
            return StateTable;
        }
    }
}
