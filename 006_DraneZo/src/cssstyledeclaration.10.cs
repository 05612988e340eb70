/*
 * Holds one CSS declaration block as a map from numeric property ids to CssPropertyEntry objects,
 * plus a parallel list recording the order in which each id first arrived. String-level writes
 * (CSSText, SetPropertyWithPriority, RemoveProperty and the named property setters) check the
 * read-only flag, turn names into ids through StyleContext, parse text with
 * StyleContext.ParseDeclaration, copy the parsed entries in and then notify subscribed observers.
 * Value-level writes (SetValueById, SetEntryWithFlags, SetCascadedValue) put CssValue objects
 * straight into entries and do not notify. Reads go through FindEntryById and are turned back into
 * text with CssSerializer. Dispose releases the observer list and empties both collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A declaration can be walked three ways: the int indexer follows propertyOrder and yields
/// property names, foreach over strings yields each entry's value text, and foreach over
/// CssPropertyEntry yields the entries themselves; both enumerators read entries.Values rather than
/// propertyOrder.
/// </summary>
internal class CssStyleDeclaration : CssNodeBase, CssStyleDeclaration2, IEnumerable<string>, ICssStyleDeclaration, IEnumerable<CssPropertyEntry>, IDisposable, IDisposableProvider<CssStyleDeclaration> {
    /// <summary>
    /// Supplies every name-to-id and id-to-name mapping and the parser used by CSSText and
    /// SetPropertyWithPriority, so ids stored here are only meaningful against this same context.
    /// </summary>
    internal readonly StyleSheetContext StyleContext;
    /// <summary>
    /// Written only by SetCascadedValue, and only while still null, so it keeps the first specified
    /// value seen for the property whose name the Display accessor uses.
    /// </summary>
    private CssValue originalDisplayValue;
    /// <summary>
    /// Ids in first-insertion order; StoreEntry appends an id only when entries lacks it, so each
    /// id appears at most once and the list stays the same size as entries.
    /// </summary>
    private readonly List<int> propertyOrder = new List<int>();
    /// <summary>
    /// Keyed by property id; replacing an entry for an existing id keeps that id's original
    /// position in propertyOrder.
    /// </summary>
    private Dictionary<int, CssPropertyEntry> entries = new Dictionary<int, CssPropertyEntry>();
    /// <summary>
    /// Receives OnNext(this) after CSSText is set, after SetPropertyWithPriority stores parsed
    /// entries and after RemoveProperty removes one; set to null by DisposeCore.
    /// </summary>
    private ObserverList<CssStyleDeclaration> observers = new ObserverList<CssStyleDeclaration>();
    /// <summary>
    /// Starts with DefaultFlag set by the MutationFlags constructor; ReadOnlyFlag is what the
    /// string-level writers test, and SetValueById sets MutatingFlag.
    /// </summary>
    public readonly MutationFlags Flags = new MutationFlags();

    internal CssStyleDeclaration(StyleSheetContext context) {
        StyleContext = context;
    }

    /// <summary>
    /// Read-only from outside; see SetCascadedValue for the one place that assigns it.
    /// </summary>
    public CssValue OriginalDisplayValue {
        get {
            return originalDisplayValue;
        }
        private set {
            originalDisplayValue = value;
        }
    }

    /// <summary>
    /// Getting serializes the whole declaration through CssSerializer; setting replaces the whole
    /// content with whatever the parser produces from the new text.
    /// </summary>
    public string CSSText {
        get {
            return CssSerializer.Serialize((CssStyleDeclaration2)this);
        }
        set {
            // Checked before anything is cleared, so the read-only case reaches
            // ErrorHelper.ThrowNoModificationAllowed with the existing entries still intact.
            if (Flags.HasFlag(MutationFlags.ReadOnlyFlag)) {
                ErrorHelper.ThrowNoModificationAllowed();
            }

            // Both collections are emptied first, so a null or empty string leaves the declaration
            // with no properties, yet observers are still notified below.
            entries.Clear();
            propertyOrder.Clear();

            if (!string.IsNullOrEmpty(value)) {
                // The parser returns a separate declaration; its entry objects are stored here as
                // they are, not cloned as CopyFrom does.
                var parsed = (CssStyleDeclaration)StyleContext.ParseDeclaration(value, null);

                foreach (var pair in parsed.entries) {
                    StoreEntry(pair.Value);
                }
            }

            observers.OnNext(this);
        }
    }

    /// <summary>
    /// Counts entries; because StoreEntry and the removal paths update both collections together,
    /// this also equals propertyOrder.Count.
    /// </summary>
    public virtual int Length {
        get {
            return entries.Count;
        }
    }

    /// <summary>
    /// Maps a position to a property name through propertyOrder; for example with three stored ids,
    /// indexes 0 to 2 return names and index 3 or -1 returns an empty string.
    /// </summary>
    public string this[int index] {
        get {
            // Written as Count - 1 < index so an empty list (Count 0) rejects index 0 too.
            if (index < 0 || propertyOrder.Count - 1 < index) {
                return string.Empty;
            }

            int id = propertyOrder[index];
            var entry = FindEntryById(id);

            // Guards the case where propertyOrder holds an id that entries no longer has,
            // returning an empty string instead of a name.
            if (entry == null) {
                return string.Empty;
            }

            return StyleContext.GetPropertyName(entry.GetPropertyId());
        }
    }

    /// <summary>
    /// Always null in this class; the member is virtual so a subclass can report a rule.
    /// </summary>
    public virtual ICssRule2 ParentRule {
        get {
            return null;
        }
    }

    /// <summary>
    /// Unlike GetValueById, succeeds only when the entry exists and IsSpecified is true, so an
    /// entry created purely to hold a cascaded value can still report false here.
    /// </summary>
    public bool TryGetValue(int id, out CssValue value) {
        var entry = FindEntryById(id);

        if (entry != null && entry.IsSpecified()) {
            value = entry.GetValue();
            return true;
        }

        value = null;
        return false;
    }

    /// <summary>
    /// A missing entry counts as not important.
    /// </summary>
    public bool IsImportant(int id) {
        var entry = FindEntryById(id);
        return entry != null && entry.IsImportant();
    }

    /// <summary>
    /// Returns an empty string both for an unknown name and for a known property with no entry or a
    /// null value.
    /// </summary>
    public string GetPropertyValue(string name) {
        int id = StyleContext.GetPropertyId(name);
        var value = GetValueById(id);

        if (value == null) {
            return string.Empty;
        }

        var writer = new StyleWriter();
        // Safe to index directly because GetValueById returned non-null, which requires entries to
        // contain id; the entry's own writer settings shape how its value is serialized.
        writer.Apply(entries[id].GetWriterSettings());
        return CssSerializer.Serialize(value, writer);
    }

    public CssValue GetValueByName(string name) {
        return GetValueById(StyleContext.GetPropertyId(name));
    }

    /// <summary>
    /// Resolves the key to an id through StyleContext, then behaves exactly like GetValueById.
    /// </summary>
    public CssValue GetValueByKey(PropertyKey key) {
        return GetValueById(StyleContext.GetPropertyId(key));
    }

    /// <summary>
    /// Returns the entry's value whether or not it is specified; TryGetValue is the variant that
    /// filters on IsSpecified.
    /// </summary>
    public virtual CssValue GetValueById(int id) {
        var entry = FindEntryById(id);

        if (entry == null) {
            return null;
        }

        return entry.GetValue();
    }

    /// <summary>
    /// Looks the name up as given, without lowering it; SetPropertyWithPriority passes a lowered
    /// name when it calls this.
    /// </summary>
    public string RemoveProperty(string name) {
        if (Flags.HasFlag(MutationFlags.ReadOnlyFlag)) {
            ErrorHelper.ThrowNoModificationAllowed();
        }

        var entry = FindEntryByName(name);

        if (entry == null) {
            return string.Empty;
        }

        // Captured before removal so the removed value's text can still be returned.
        var value = GetValueById(entry.GetPropertyId());
        entries.Remove(entry.GetPropertyId());
        // List<int>.Remove takes the id as a value, not an index, removing its single occurrence
        // from the order list.
        propertyOrder.Remove(entry.GetPropertyId());
        observers.OnNext(this);
        // A removed entry whose value was null yields an empty string, the same result as a name
        // that was never present.
        return value == null ? string.Empty : value.CSSText;
    }

    /// <summary>
    /// Returns the same decoded constant that SetPropertyWithPriority accepts as a priority, or an
    /// empty string when the property is missing or not important.
    /// </summary>
    public string GetPriority(string name) {
        var entry = FindEntryByName(name);

        if (entry == null || !entry.IsImportant()) {
            return string.Empty;
        }

        return StringDecoder.Decode(-1298039548);
    }

    /// <summary>
    /// Always uses an empty priority, so a property set this way is not marked important by the
    /// priority path.
    /// </summary>
    public void SetProperty(string name, string value) {
        SetPropertyWithPriority(name, value, string.Empty);
    }

    /// <summary>
    /// Builds declaration text from name, value and priority and feeds it through the parser, so
    /// the parser decides how the value is split into entries and what ends up stored.
    /// </summary>
    public void SetPropertyWithPriority(string name, string value, string priority) {
        if (Flags.HasFlag(MutationFlags.ReadOnlyFlag)) {
            ErrorHelper.ThrowNoModificationAllowed();
        }

        // The lowered name is used only for the id check and for removal; the text handed to the
        // parser below still uses name as passed in.
        string lowered = name.ToLower(CultureProvider.InvariantCulture);

        // An unrecognised name returns silently without changing anything or notifying observers.
        if (StyleContext.GetPropertyId(lowered) == -1) {
            return;
        }

        // A null or empty value means removal, which does its own notification through
        // RemoveProperty.
        if (string.IsNullOrEmpty(value)) {
            RemoveProperty(lowered);
            return;
        }

        // Three cases: no priority stays empty; a priority equal to GetPriority's constant,
        // ignoring case, gets another decoded constant prefixed; any other priority returns with
        // nothing set.
        if (string.IsNullOrEmpty(priority)) {
            priority = string.Empty;
        } else if (string.Equals(priority, StringDecoder.Decode(-1298039548), StringComparison.OrdinalIgnoreCase)) {
            priority = StringDecoder.Decode(-1298039532) + priority;
        } else {
            return;
        }

        string text = string.Format(StringDecoder.Decode(-1298039524), name, value, priority);
        // Each parsed entry goes through StoreEntry, so an existing id is overwritten in place and
        // a new id is appended to the order list.
        var parsed = (CssStyleDeclaration)StyleContext.ParseDeclaration(text, null);

        foreach (var pair in parsed.entries) {
            StoreEntry(pair.Value);
        }

        observers.OnNext(this);
    }

    internal CssPropertyEntry FindEntryByKey(PropertyKey key) {
        return FindEntryById(StyleContext.GetPropertyId(key));
    }

    internal CssPropertyEntry FindEntryByName(string name) {
        return FindEntryById(StyleContext.GetPropertyId(name));
    }

    /// <summary>
    /// Returns null for any id not present, including the -1 that StyleContext returns for
    /// unrecognised names in SetPropertyWithPriority's check.
    /// </summary>
    internal virtual CssPropertyEntry FindEntryById(int id) {
        if (!entries.ContainsKey(id)) {
            return null;
        }

        return entries[id];
    }

    /// <summary>
    /// A newly created entry is stored immediately, so it counts in Length and appears in the
    /// indexer even before a value is set on it.
    /// </summary>
    internal CssPropertyEntry GetOrCreateEntry(int id) {
        var entry = FindEntryById(id);

        if (entry == null) {
            entry = new CssPropertyEntry(id);
            StoreEntry(entry);
        }

        return entry;
    }

    /// <summary>
    /// Shorthand for SetEntryWithFlags with isImplicit false.
    /// </summary>
    public void SetEntry(int id, CssValue value, bool important) {
        SetEntryWithFlags(id, value, important, false);
    }

    /// <summary>
    /// Overwrites value, importance and the implicit marker unconditionally, and does not check the
    /// read-only flag or notify observers.
    /// </summary>
    public void SetEntryWithFlags(int id, CssValue value, bool important, bool isImplicit) {
        var entry = GetOrCreateEntry(id);
        entry.SetValue(value);
        entry.SetImportant(important);
        entry.SetImplicit(isImplicit);
    }

    public void SetValueByName(string name, CssValue value, bool? important) {
        SetValueById(StyleContext.GetPropertyId(name), value, important);
    }

    /// <summary>
    /// Marks the declaration as mutating and the entry as explicit; a null important leaves the
    /// entry's existing importance as it was, while true or false replaces it.
    /// </summary>
    public void SetValueById(int id, CssValue value, bool? important) {
        Flags.SetFlag(MutationFlags.MutatingFlag);
        var entry = GetOrCreateEntry(id);
        entry.SetExplicit(true);
        entry.SetValue(value);

        if (important.HasValue) {
            entry.SetImportant(important.Value);
        }
    }

    /// <summary>
    /// Creates the entry if needed, so storing a cascaded value for an absent property adds that
    /// property to the declaration.
    /// </summary>
    public void SetCascadedValue(int id, CssValue value) {
        var entry = GetOrCreateEntry(id);

        // The name looked up here is decoded from the same constant the Display accessor uses, so
        // only that one property takes this branch.
        if (entry.GetPropertyId() == StyleContext.GetPropertyId(StringDecoder.Decode(-1297752386))) {
            // Runs before the cascaded value is applied and only while OriginalDisplayValue is
            // still null, so the first specified value is kept and later calls cannot replace it.
            if (entry.IsSpecified() && OriginalDisplayValue == null) {
                OriginalDisplayValue = entry.GetValue();
            }
        }

        entry.SetCascadedValue(value);
    }

    /// <summary>
    /// The single place that adds to propertyOrder; the ContainsKey check must come before the
    /// dictionary write, or a new id would never be appended.
    /// </summary>
    private void StoreEntry(CssPropertyEntry entry) {
        if (!entries.ContainsKey(entry.GetPropertyId())) {
            propertyOrder.Add(entry.GetPropertyId());
        }

        entries[entry.GetPropertyId()] = entry;
    }

    /// <summary>
    /// Clears both collections together so the invariant between them holds; observers are not
    /// notified here.
    /// </summary>
    protected void ClearEntries() {
        entries.Clear();
        propertyOrder.Clear();
    }

    /// <summary>
    /// Entries are cloned, so later edits to either declaration do not reach the other's entry
    /// objects; the new order follows other.entries.Values, not other's propertyOrder.
    /// </summary>
    public void CopyFrom(CssStyleDeclaration other) {
        ClearEntries();

        foreach (var entry in other.entries.Values) {
            StoreEntry(entry.Clone());
        }

        // Flags already set on this declaration are not cleared first in this method.
        Flags.SetFlag(other.Flags);
    }

    /// <summary>
    /// Yields value text, one string per entry, not property names as the int indexer does.
    /// </summary>
    public IEnumerator<string> GetEnumerator() {
        return new CssTextEnumerator(this);
    }

    /// <summary>
    /// Yields the live entry objects, so changes made to them through this enumerator act on this
    /// declaration.
    /// </summary>
    IEnumerator<CssPropertyEntry> IEnumerable<CssPropertyEntry>.GetEnumerator() {
        return new EntryEnumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }

    /// <summary>
    /// Reports CssStyleDeclaration2 as the interface type for this node.
    /// </summary>
    public override Type GetInterfaceType() {
        return typeof(CssStyleDeclaration2);
    }

    /// <summary>
    /// Each named accessor below follows this pattern: the getter calls GetPropertyValue and the
    /// setter calls SetPropertyWithPriority with the same decoded name and an empty priority, so
    /// named setters never mark a property important and an empty value removes it.
    /// </summary>
    public string Azimuth {
        get { return GetPropertyValue(StringDecoder.Decode(-1297788922)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297788922), value, string.Empty); }
    }

    public string Background {
        get { return GetPropertyValue(StringDecoder.Decode(-1297829092)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297829092), value, string.Empty); }
    }

    public string BackgroundAttachment {
        get { return GetPropertyValue(StringDecoder.Decode(-1297788440)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297788440), value, string.Empty); }
    }

    public string BackgroundColor {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752689)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752689), value, string.Empty); }
    }

    public string BackgroundImage {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752730)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752730), value, string.Empty); }
    }

    public string BackgroundPosition {
        get { return GetPropertyValue(StringDecoder.Decode(-1297788476)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297788476), value, string.Empty); }
    }

    public string BackgroundRepeat {
        get { return GetPropertyValue(StringDecoder.Decode(-1297788912)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297788912), value, string.Empty); }
    }

    /// <summary>
    /// Like every accessor here, reading returns an empty string when the property has no stored
    /// entry or its value is null.
    /// </summary>
    public string Border {
        get { return GetPropertyValue(StringDecoder.Decode(-1297785908)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297785908), value, string.Empty); }
    }

    public string BorderCollapse {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752711)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752711), value, string.Empty); }
    }

    public string BorderColor {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752749)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752749), value, string.Empty); }
    }

    public string BorderSpacing {
        get { return GetPropertyValue(StringDecoder.Decode(-1297781752)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297781752), value, string.Empty); }
    }

    public string BorderStyle {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752794)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752794), value, string.Empty); }
    }

    public string BorderTop {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752824)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752824), value, string.Empty); }
    }

    public string BorderRight {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752807)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752807), value, string.Empty); }
    }

    public string BorderBottom {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752340)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752340), value, string.Empty); }
    }

    public string BorderLeft {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752384)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752384), value, string.Empty); }
    }

    public string BorderTopColor {
        get { return GetPropertyValue(StringDecoder.Decode(-1297785497)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297785497), value, string.Empty); }
    }

    public string BorderRightColor {
        get { return GetPropertyValue(StringDecoder.Decode(-1297785423)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297785423), value, string.Empty); }
    }

    public string BorderBottomColor {
        get { return GetPropertyValue(StringDecoder.Decode(-1297785368)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297785368), value, string.Empty); }
    }

    public string BorderLeftColor {
        get { return GetPropertyValue(StringDecoder.Decode(-1297785383)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297785383), value, string.Empty); }
    }

    public string BorderTopStyle {
        get { return GetPropertyValue(StringDecoder.Decode(-1297785176)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297785176), value, string.Empty); }
    }

    public string BorderRightStyle {
        get { return GetPropertyValue(StringDecoder.Decode(-1297785094)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297785094), value, string.Empty); }
    }

    public string BorderBottomStyle {
        get { return GetPropertyValue(StringDecoder.Decode(-1297785555)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297785555), value, string.Empty); }
    }

    public string BorderLeftStyle {
        get { return GetPropertyValue(StringDecoder.Decode(-1297785118)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297785118), value, string.Empty); }
    }

    public string BorderTopWidth {
        get { return GetPropertyValue(StringDecoder.Decode(-1297784851)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297784851), value, string.Empty); }
    }

    public string BorderRightWidth {
        get { return GetPropertyValue(StringDecoder.Decode(-1297785281)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297785281), value, string.Empty); }
    }

    public string BorderBottomWidth {
        get { return GetPropertyValue(StringDecoder.Decode(-1297785226)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297785226), value, string.Empty); }
    }

    public string BorderLeftWidth {
        get { return GetPropertyValue(StringDecoder.Decode(-1297785305)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297785305), value, string.Empty); }
    }

    public string BorderWidth {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752779)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752779), value, string.Empty); }
    }

    public string Bottom {
        get { return GetPropertyValue(StringDecoder.Decode(-1297746199)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297746199), value, string.Empty); }
    }

    public string CaptionSide {
        get { return GetPropertyValue(StringDecoder.Decode(-1297786247)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297786247), value, string.Empty); }
    }

    public string Clear {
        get { return GetPropertyValue(StringDecoder.Decode(-1297746462)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297746462), value, string.Empty); }
    }

    public string Clip {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752362)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752362), value, string.Empty); }
    }

    public string Color {
        get { return GetPropertyValue(StringDecoder.Decode(-1297765025)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297765025), value, string.Empty); }
    }

    public string Content {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752873)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752873), value, string.Empty); }
    }

    public string CounterIncrement {
        get { return GetPropertyValue(StringDecoder.Decode(-1298039053)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1298039053), value, string.Empty); }
    }

    public string CounterReset {
        get { return GetPropertyValue(StringDecoder.Decode(-1298038053)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1298038053), value, string.Empty); }
    }

    public string Cue {
        get { return GetPropertyValue(StringDecoder.Decode(-1297822692)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297822692), value, string.Empty); }
    }

    public string CueAfter {
        get { return GetPropertyValue(StringDecoder.Decode(-1297822230)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297822230), value, string.Empty); }
    }

    public string CueBefore {
        get { return GetPropertyValue(StringDecoder.Decode(-1297822214)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297822214), value, string.Empty); }
    }

    public string Cursor {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752355)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752355), value, string.Empty); }
    }

    public string Direction {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752402)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752402), value, string.Empty); }
    }

    /// <summary>
    /// The decoded name here is the same one SetCascadedValue checks when deciding whether to
    /// record OriginalDisplayValue.
    /// </summary>
    public string Display {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752386)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752386), value, string.Empty); }
    }

    public string Elevation {
        get { return GetPropertyValue(StringDecoder.Decode(-1297831470)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297831470), value, string.Empty); }
    }

    public string EmptyCells {
        get { return GetPropertyValue(StringDecoder.Decode(-1297831500)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297831500), value, string.Empty); }
    }

    public string Float {
        get { return GetPropertyValue(StringDecoder.Decode(-1297786585)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297786585), value, string.Empty); }
    }

    public string Font {
        get { return GetPropertyValue(StringDecoder.Decode(-1297764384)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297764384), value, string.Empty); }
    }

    public string FontFamily {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752427)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752427), value, string.Empty); }
    }

    public string FontSize {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752469)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752469), value, string.Empty); }
    }

    public string FontSizeAdjust {
        get { return GetPropertyValue(StringDecoder.Decode(-1297785822)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297785822), value, string.Empty); }
    }

    public string FontStretch {
        get { return GetPropertyValue(StringDecoder.Decode(-1297822328)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297822328), value, string.Empty); }
    }

    public string FontStyle {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752453)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752453), value, string.Empty); }
    }

    public string FontVariant {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752504)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752504), value, string.Empty); }
    }

    public string FontWeight {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752481)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752481), value, string.Empty); }
    }

    public string Height {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752531)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752531), value, string.Empty); }
    }

    public string Left {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752514)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752514), value, string.Empty); }
    }

    public string LetterSpacing {
        get { return GetPropertyValue(StringDecoder.Decode(-1297754052)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297754052), value, string.Empty); }
    }

    public string LineHeight {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752571)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752571), value, string.Empty); }
    }

    public string ListStyle {
        get { return GetPropertyValue(StringDecoder.Decode(-1298039093)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1298039093), value, string.Empty); }
    }

    public string ListStyleImage {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752549)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752549), value, string.Empty); }
    }

    public string ListStylePosition {
        get { return GetPropertyValue(StringDecoder.Decode(-1298039080)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1298039080), value, string.Empty); }
    }

    public string ListStyleType {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752078)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752078), value, string.Empty); }
    }

    public string Margin {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752124)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752124), value, string.Empty); }
    }

    public string MarginTop {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752178)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752178), value, string.Empty); }
    }

    public string MarginRight {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752133)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752133), value, string.Empty); }
    }

    /// <summary>
    /// The setter is subject to the same read-only check as SetPropertyWithPriority, since it calls
    /// that method directly.
    /// </summary>
    public string MarginBottom {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752111)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752111), value, string.Empty); }
    }

    public string MarginLeft {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752155)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752155), value, string.Empty); }
    }

    public string MarkerOffset {
        get { return GetPropertyValue(StringDecoder.Decode(-1298039114)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1298039114), value, string.Empty); }
    }

    public string Marks {
        get { return GetPropertyValue(StringDecoder.Decode(-1298026620)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1298026620), value, string.Empty); }
    }

    public string MaxHeight {
        get { return GetPropertyValue(StringDecoder.Decode(-1297823534)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297823534), value, string.Empty); }
    }

    public string MaxWidth {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752161)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752161), value, string.Empty); }
    }

    public string MinHeight {
        get { return GetPropertyValue(StringDecoder.Decode(-1297823690)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297823690), value, string.Empty); }
    }

    public string MinWidth {
        get { return GetPropertyValue(StringDecoder.Decode(-1297823737)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297823737), value, string.Empty); }
    }

    public string Orphans {
        get { return GetPropertyValue(StringDecoder.Decode(-1297805952)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297805952), value, string.Empty); }
    }

    public string Outline {
        get { return GetPropertyValue(StringDecoder.Decode(-1297808215)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297808215), value, string.Empty); }
    }

    public string OutlineColor {
        get { return GetPropertyValue(StringDecoder.Decode(-1298039158)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1298039158), value, string.Empty); }
    }

    public string OutlineStyle {
        get { return GetPropertyValue(StringDecoder.Decode(-1298039138)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1298039138), value, string.Empty); }
    }

    public string OutlineWidth {
        get { return GetPropertyValue(StringDecoder.Decode(-1298039182)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1298039182), value, string.Empty); }
    }

    public string Overflow {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752243)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752243), value, string.Empty); }
    }

    public string Padding {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752228)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752228), value, string.Empty); }
    }

    public string PaddingTop {
        get { return GetPropertyValue(StringDecoder.Decode(-1297753878)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297753878), value, string.Empty); }
    }

    public string PaddingRight {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752298)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752298), value, string.Empty); }
    }

    public string PaddingBottom {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752274)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752274), value, string.Empty); }
    }

    public string PaddingLeft {
        get { return GetPropertyValue(StringDecoder.Decode(-1297752317)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297752317), value, string.Empty); }
    }

    public string Page {
        get { return GetPropertyValue(StringDecoder.Decode(-1297745096)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297745096), value, string.Empty); }
    }

    public string PageBreakAfter {
        get { return GetPropertyValue(StringDecoder.Decode(-1297823341)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297823341), value, string.Empty); }
    }

    public string PageBreakBefore {
        get { return GetPropertyValue(StringDecoder.Decode(-1297823382)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297823382), value, string.Empty); }
    }

    public string PageBreakInside {
        get { return GetPropertyValue(StringDecoder.Decode(-1297823422)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297823422), value, string.Empty); }
    }

    public string Pause {
        get { return GetPropertyValue(StringDecoder.Decode(-1297823469)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297823469), value, string.Empty); }
    }

    public string PauseAfter {
        get { return GetPropertyValue(StringDecoder.Decode(-1297823457)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297823457), value, string.Empty); }
    }

    public string PauseBefore {
        get { return GetPropertyValue(StringDecoder.Decode(-1297822995)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297822995), value, string.Empty); }
    }

    public string Pitch {
        get { return GetPropertyValue(StringDecoder.Decode(-1297746377)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297746377), value, string.Empty); }
    }

    public string PitchRange {
        get { return GetPropertyValue(StringDecoder.Decode(-1297823040)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297823040), value, string.Empty); }
    }

    public string PlayDuring {
        get { return GetPropertyValue(StringDecoder.Decode(-1297823018)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297823018), value, string.Empty); }
    }

    public string Position {
        get { return GetPropertyValue(StringDecoder.Decode(-1297753907)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297753907), value, string.Empty); }
    }

    public string Quotes {
        get { return GetPropertyValue(StringDecoder.Decode(-1298028479)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1298028479), value, string.Empty); }
    }

    /// <summary>
    /// An unrecognised name makes the setter a silent no-op, as in SetPropertyWithPriority.
    /// </summary>
    public string Richness {
        get { return GetPropertyValue(StringDecoder.Decode(-1297822812)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297822812), value, string.Empty); }
    }

    public string Right {
        get { return GetPropertyValue(StringDecoder.Decode(-1297746182)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297746182), value, string.Empty); }
    }

    public string Size {
        get { return GetPropertyValue(StringDecoder.Decode(-1297744838)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297744838), value, string.Empty); }
    }

    public string Speak {
        get { return GetPropertyValue(StringDecoder.Decode(-1297822936)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297822936), value, string.Empty); }
    }

    public string SpeakHeader {
        get { return GetPropertyValue(StringDecoder.Decode(-1297822924)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297822924), value, string.Empty); }
    }

    public string SpeakNumeral {
        get { return GetPropertyValue(StringDecoder.Decode(-1297822965)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297822965), value, string.Empty); }
    }

    public string SpeakPunctuation {
        get { return GetPropertyValue(StringDecoder.Decode(-1297822945)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297822945), value, string.Empty); }
    }

    public string SpeechRate {
        get { return GetPropertyValue(StringDecoder.Decode(-1297824521)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297824521), value, string.Empty); }
    }

    public string Stress {
        get { return GetPropertyValue(StringDecoder.Decode(-1297824546)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297824546), value, string.Empty); }
    }

    public string TableLayout {
        get { return GetPropertyValue(StringDecoder.Decode(-1297824620)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297824620), value, string.Empty); }
    }

    public string TextAlign {
        get { return GetPropertyValue(StringDecoder.Decode(-1297753892)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297753892), value, string.Empty); }
    }

    public string TextDecoration {
        get { return GetPropertyValue(StringDecoder.Decode(-1297753939)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297753939), value, string.Empty); }
    }

    public string TextIndent {
        get { return GetPropertyValue(StringDecoder.Decode(-1297747474)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297747474), value, string.Empty); }
    }

    public string TextShadow {
        get { return GetPropertyValue(StringDecoder.Decode(-1297824344)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297824344), value, string.Empty); }
    }

    public string TextTransform {
        get { return GetPropertyValue(StringDecoder.Decode(-1297806696)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297806696), value, string.Empty); }
    }

    public string Top {
        get { return GetPropertyValue(StringDecoder.Decode(-1297768241)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297768241), value, string.Empty); }
    }

    public string UnicodeBidi {
        get { return GetPropertyValue(StringDecoder.Decode(-1297824364)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297824364), value, string.Empty); }
    }

    public string VerticalAlign {
        get { return GetPropertyValue(StringDecoder.Decode(-1297753957)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297753957), value, string.Empty); }
    }

    public string Visibility {
        get { return GetPropertyValue(StringDecoder.Decode(-1297754004)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297754004), value, string.Empty); }
    }

    public string VoiceFamily {
        get { return GetPropertyValue(StringDecoder.Decode(-1297824405)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297824405), value, string.Empty); }
    }

    public string Volume {
        get { return GetPropertyValue(StringDecoder.Decode(-1297824386)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297824386), value, string.Empty); }
    }

    public string WhiteSpace {
        get { return GetPropertyValue(StringDecoder.Decode(-1297754039)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297754039), value, string.Empty); }
    }

    public string Widows {
        get { return GetPropertyValue(StringDecoder.Decode(-1297805934)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297805934), value, string.Empty); }
    }

    public string Width {
        get { return GetPropertyValue(StringDecoder.Decode(-1297753987)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297753987), value, string.Empty); }
    }

    public string WordSpacing {
        get { return GetPropertyValue(StringDecoder.Decode(-1297754071)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297754071), value, string.Empty); }
    }

    /// <summary>
    /// Last of the named accessors; all of them share the getter and setter pattern described at
    /// Azimuth.
    /// </summary>
    public string ZIndex {
        get { return GetPropertyValue(StringDecoder.Decode(-1297754017)); }
        set { SetPropertyWithPriority(StringDecoder.Decode(-1297754017), value, string.Empty); }
    }

    /// <summary>
    /// Registers a sink with the observer list; the sink then hears of each change announced
    /// through OnNext, and the returned handle comes from the observer list.
    /// </summary>
    public IDisposable Acquire(ICallbackSink<CssStyleDeclaration> sink) {
        return observers.Acquire(sink);
    }

    /// <summary>
    /// When disposing is true, the observer list is disposed once and nulled, which the null check
    /// uses to skip it on a repeated call; both collections are emptied whether or not observers
    /// was already gone.
    /// </summary>
    protected virtual void DisposeCore(bool disposing) {
        if (disposing) {
            if (observers != null) {
                observers.Dispose();
                observers = null;
            }

            entries.Clear();
            propertyOrder.Clear();
        }
    }

    public void Dispose() {
        DisposeCore(true);
    }

    /// <summary>
    /// Thin wrapper over the dictionary's value enumerator; as with any Dictionary enumerator,
    /// adding a property while it is in use makes the next MoveNext throw
    /// InvalidOperationException.
    /// </summary>
    private sealed class EntryEnumerator : IEnumerator<CssPropertyEntry>, IDisposable, IEnumerator {
        private readonly IEnumerator<CssPropertyEntry> inner;

        public EntryEnumerator(CssStyleDeclaration owner) {
            inner = owner.entries.Values.GetEnumerator();
        }

        public void Dispose() {
            inner.Dispose();
        }

        public bool MoveNext() {
            return inner.MoveNext();
        }

        /// <summary>
        /// Forwards to the inner enumerator, which restarts the walk over entries.Values.
        /// </summary>
        public void Reset() {
            inner.Reset();
        }

        public CssPropertyEntry Current {
            get {
                return inner.Current;
            }
        }

        object IEnumerator.Current {
            get {
                return Current;
            }
        }
    }

    /// <summary>
    /// Flag set shared by all declarations through one static registry; each flag's numeric value
    /// comes from Register, not from constants in this class.
    /// </summary>
    internal sealed class MutationFlags : FlagSetBase {
        public static readonly int DefaultFlag;
        public static readonly int ReadOnlyFlag;
        public static readonly int ImmutableFlag;
        public static readonly int MutatingFlag;
        protected static readonly FlagSetBase.FlagRegistry Registry;

        /// <summary>
        /// Registers the four names in a fixed order, ReadOnly, Mutating, Immutable, Default,
        /// before any instance can use them.
        /// </summary>
        static MutationFlags() {
            var registry = new FlagSetBase.FlagRegistry();
            ReadOnlyFlag = registry.Register(StringDecoder.Decode(-1298039477));
            MutatingFlag = registry.Register(StringDecoder.Decode(-1298039461));
            ImmutableFlag = registry.Register(StringDecoder.Decode(-1298039510));
            DefaultFlag = registry.Register(StringDecoder.Decode(-1298039494));
            Registry = registry;
        }

        /// <summary>
        /// Each new instance starts with DefaultFlag set and no other flag set by this constructor.
        /// </summary>
        public MutationFlags() {
            SetFlag(DefaultFlag);
        }

        /// <summary>
        /// Every instance returns the same static registry, so flag values mean the same thing
        /// across declarations.
        /// </summary>
        protected override FlagSetBase.FlagRegistry GetRegistry() {
            return Registry;
        }
    }

    /// <summary>
    /// Turns each entry into its value's CSSText, in entries.Values order, as the string
    /// enumeration of the declaration.
    /// </summary>
    private sealed class CssTextEnumerator : IEnumerator<string>, IDisposable, IEnumerator {
        private readonly IEnumerator<CssPropertyEntry> inner;

        public CssTextEnumerator(CssStyleDeclaration owner) {
            inner = owner.entries.Values.GetEnumerator();
        }

        public void Dispose() {
            inner.Dispose();
        }

        public bool MoveNext() {
            return inner.MoveNext();
        }

        public void Reset() {
            inner.Reset();
        }

        public string Current {
            get {
                // Reads the entry's value at the moment Current is read, so a value changed
                // between MoveNext and Current is what gets returned.
                var value = inner.Current.GetValue();

                // An entry with a null value, such as one made by GetOrCreateEntry and never
                // filled, yields an empty string rather than null.
                if (value == null) {
                    return string.Empty;
                }

                return value.CSSText;
            }
        }

        object IEnumerator.Current {
            get {
                return Current;
            }
        }
    }
}
