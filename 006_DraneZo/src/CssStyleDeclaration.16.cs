/// <summary>
/// Holds a set of CSS property entries keyed by integer id, with every id lookup, name lookup and
/// text parse going through the ItemSource given to the constructor. A dictionary stores the
/// entries, and a parallel list keeps each id once in the order it was first added. The indexer
/// reads that list, while Length counts the dictionary. The string-level writers (CSSText,
/// SetPropertyWithPriority, RemoveProperty) check the read-only flag, rebuild entries by parsing
/// text through the ItemSource and then notify subscribed observers. The id-level Set methods and
/// CopyFrom write entries directly, with neither a read-only check nor a notification. The long run
/// of named properties are thin wrappers that fetch a name from StringTable2 and forward to
/// GetPropertyValue or SetPropertyWithPriority.
/// </summary>
internal class CssStyleDeclaration : CssNode, ComputedStyle, System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable, ICssStyleDeclaration, System.Collections.Generic.IEnumerable<PropertyEntry>, System.IDisposable, ISubscribable<CssStyleDeclaration> {
    /// <summary>
    /// Supplies property id and name mapping and the declaration parser used by CSSText and
    /// SetPropertyWithPriority; every lookup in this class goes through it.
    /// </summary>
    internal readonly ItemSource itemSource;

    /// <summary>
    /// Captured at most once, by SetDeclarationValue, and never cleared afterwards by any member in
    /// this class.
    /// </summary>
    private CssValue originalDisplayValue;

    /// <summary>
    /// Ids in first-insertion order, each id at most once; AddEntry maintains this invariant, and
    /// the indexer depends on it to map positions to ids.
    /// </summary>
    private readonly System.Collections.Generic.List<int> propertyOrder = new System.Collections.Generic.List<int>();

    /// <summary>
    /// Maps a property id to its entry; propertyOrder must be changed together with it, which is
    /// why every clear and remove touches both collections.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, PropertyEntry> entries = new System.Collections.Generic.Dictionary<int, PropertyEntry>();

    /// <summary>
    /// Receives OnNext(this) after each text-level change; Dispose disposes it and sets it to null.
    /// </summary>
    private ObserverList<CssStyleDeclaration> observers = new ObserverList<CssStyleDeclaration>();

    /// <summary>
    /// A fresh AccessFlags starts with InitialFlag set by its own constructor; ReadOnlyFlag and
    /// ExplicitFlag are tested or set later by this class.
    /// </summary>
    public readonly CssStyleDeclaration.AccessFlags Flags = new CssStyleDeclaration.AccessFlags();
    /// <summary>
    /// Bumps a metrics counter on the document's context before storing the source, so a null
    /// source or a null document or context in that chain throws a NullReferenceException before
    /// any field is assigned.
    /// </summary>
    internal CssStyleDeclaration(ItemSource source) {
        source.GetDocument().GetContext().Metrics.Increment();
        itemSource = source;
    }
    /// <summary>
    /// The setter is private, so only SetDeclarationValue can fill this value.
    /// </summary>
    public CssValue OriginalDisplayValue { get => originalDisplayValue; private set => originalDisplayValue = value; }

    /// <summary>
    /// Reading serializes the whole declaration through CssSerializer; writing replaces every entry
    /// with the result of parsing the text.
    /// </summary>
    public string CSSText {
        get => CssSerializer.Serialize(this);
        set {
            // Throwing here happens before anything is cleared, so a read-only declaration keeps
            // its entries intact.
            if (Flags.Has(CssStyleDeclaration.AccessFlags.ReadOnlyFlag)) {
                ReadOnlyGuard.ThrowReadOnly();
            }
            // Both collections are cleared first, so setting null or empty leaves an empty
            // declaration that observers are still told about.
            entries.Clear();
            propertyOrder.Clear();
            if (!string.IsNullOrEmpty(value)) {
                // The parser returns another declaration; its entries are merged in through
                // AddEntry, so propertyOrder follows the enumeration order of that parser
                // dictionary, and later duplicates of an id replace earlier ones in place.
                foreach (System.Collections.Generic.KeyValuePair<int, PropertyEntry> pair in ((CssStyleDeclaration)(object)itemSource.ParseDeclarations(value, null)).entries) {
                    AddEntry(pair.Value);
                }
            }
            observers.OnNext(this);
        }
    }

    /// <summary>
    /// Counts dictionary entries, including entries whose HasValue is false, such as ones made by
    /// GetOrCreateEntry.
    /// </summary>
    public virtual int Length => entries.Count;

    /// <summary>
    /// Maps a position in propertyOrder to that property's name, returning empty instead of
    /// throwing for a bad index.
    /// </summary>
    public string this[int index] {
        get {
            // With three ids recorded, index 3 gives 2 < 3 and returns empty, as does any negative
            // index.
            if (index < 0 || propertyOrder.Count - 1 < index) {
                return string.Empty;
            }
            int id = propertyOrder[index];
            // An id in the order list with no dictionary entry still yields empty rather than an
            // exception.
            PropertyEntry entry = FindEntryById(id);
            if (entry == null) {
                return string.Empty;
            }
            return itemSource.GetPropertyName(entry.GetId());
        }
    }

    /// <summary>
    /// Always null in this class; it is virtual, so a subclass may report an owning rule.
    /// </summary>
    public virtual ICssRule ParentRule => null;

    /// <summary>
    /// Succeeds only when an entry exists and its HasValue is true; otherwise the out value is null
    /// and the result is false.
    /// </summary>
    public bool TryGetPropertyValue(int id, out CssValue value) {
        PropertyEntry entry = FindEntryById(id);
        if (entry != null && entry.HasValue()) {
            value = entry.GetValue();
            return true;
        }
        value = null;
        return false;
    }
    /// <summary>
    /// Uses the same test as TryGetPropertyValue, so an entry created by GetOrCreateEntry without a
    /// value counts as absent.
    /// </summary>
    public bool HasProperty(int id) {
        PropertyEntry entry = FindEntryById(id);
        return entry != null && entry.HasValue();
    }
    /// <summary>
    /// An unknown name resolves to whatever id GetPropertyId returns; if no entry holds a value for
    /// it, the result is empty.
    /// </summary>
    public string GetPropertyValue(string name) {
        int id = itemSource.GetPropertyId(name);
        CssValue value = GetDeclarationById(id);
        if (value == null) {
            return string.Empty;
        }
        CssValue declaration = value;
        CssTextWriter writer = new CssTextWriter();
        // The indexer cannot fail here, because a non-null value implies FindEntryById found the
        // entry; the entry's IsReady state is passed to the writer before serializing.
        writer.SetReady(entries[id].IsReady());
        return CssSerializer.Serialize(declaration, writer);
    }
    public CssValue GetDeclarationByName(string name) => GetDeclarationById(itemSource.GetPropertyId(name));
    public CssValue GetDeclarationByKey(FieldKind key) => GetDeclarationById(itemSource.GetPropertyId(key));
    /// <summary>
    /// Unlike TryGetPropertyValue, this does not consult HasValue, so it returns whatever GetValue
    /// yields for any existing entry.
    /// </summary>
    public virtual CssValue GetDeclarationById(int id) {
        PropertyEntry entry = FindEntryById(id);
        if (entry == null) {
            return null;
        }
        return entry.GetValue();
    }
    /// <summary>
    /// Returns the removed value's CSSText, or empty when the name has no entry or the entry's
    /// value is null.
    /// </summary>
    public string RemoveProperty(string name) {
        // The guard runs before the lookup, so even removing a missing property throws on a
        // read-only declaration.
        if (Flags.Has(CssStyleDeclaration.AccessFlags.ReadOnlyFlag)) {
            ReadOnlyGuard.ThrowReadOnly();
        }
        PropertyEntry entry = FindEntryByName(name);
        if (entry == null) {
            return string.Empty;
        }
        // The value is read before removal because GetDeclarationById can no longer find it
        // afterwards.
        CssValue value = GetDeclarationById(entry.GetId());
        entries.Remove(entry.GetId());
        // List.Remove drops the first match, which is the only one because AddEntry never records
        // an id twice.
        propertyOrder.Remove(entry.GetId());
        // Observers are notified only when something was actually removed; the early return above
        // skips this.
        observers.OnNext(this);
        return value == null ? string.Empty : value.CSSText;
    }
    /// <summary>
    /// Returns the same table string that SetPropertyWithPriority accepts as its one non-empty
    /// priority, so a read priority can be passed back in unchanged.
    /// </summary>
    public string GetPropertyPriority(string name) {
        PropertyEntry entry = FindEntryByName(name);
        if (entry == null || !entry.IsImportant()) {
            return string.Empty;
        }
        return StringTable2.Get(734547670);
    }
    /// <summary>
    /// Sets the property with no priority, so the parsed entry is not marked important by this
    /// path.
    /// </summary>
    public void SetProperty(string name, string value) {
        SetPropertyWithPriority(name, value, string.Empty);
    }
    /// <summary>
    /// Validates the name and priority, then builds declaration text and parses it, so the
    /// ItemSource parser decides how the value is stored and expanded.
    /// </summary>
    public void SetPropertyWithPriority(string name, string value, string priority) {
        if (Flags.Has(CssStyleDeclaration.AccessFlags.ReadOnlyFlag)) {
            ReadOnlyGuard.ThrowReadOnly();
        }
        // Lowercasing with the invariant culture avoids culture-specific case rules when checking
        // whether the property is known.
        string lowerName = name.ToLower(CultureHolder.Invariant);
        // An unknown property is ignored silently, with no change and no notification.
        if (itemSource.GetPropertyId(lowerName) == -1) {
            return;
        }
        // A null or empty value removes the property, and RemoveProperty then raises its own
        // notification.
        if (string.IsNullOrEmpty(value)) {
            RemoveProperty(lowerName);
            return;
        }
        // Only an empty priority or a case-insensitive match of one table string is accepted; the
        // match gets another table string put in front before formatting.
        if (string.IsNullOrEmpty(priority)) {
            priority = string.Empty;
        } else if (string.Equals(priority, StringTable2.Get(734547670), System.StringComparison.OrdinalIgnoreCase)) {
            priority = StringTable2.Get(734547654) + priority;
        } else {
            // Any other priority string drops the whole call without changing anything or
            // notifying.
            return;
        }
        // The formatted text uses name as passed in, not lowerName, together with the value and
        // the adjusted priority.
        string text = string.Format(StringTable2.Get(734547662), name, value, priority);
        // Parsed entries are merged without clearing, so properties not in the parsed text stay,
        // and a re-set id keeps its original position in propertyOrder.
        foreach (System.Collections.Generic.KeyValuePair<int, PropertyEntry> pair in ((CssStyleDeclaration)(object)itemSource.ParseDeclarations(text, null)).entries) {
            AddEntry(pair.Value);
        }
        observers.OnNext(this);
    }
    /// <summary>
    /// Both helpers convert to an id through the ItemSource and share the dictionary lookup below.
    /// </summary>
    internal PropertyEntry FindEntryByKey(FieldKind key) => FindEntryById(itemSource.GetPropertyId(key));
    internal PropertyEntry FindEntryByName(string name) => FindEntryById(itemSource.GetPropertyId(name));
    /// <summary>
    /// Returns null when the id has no entry, including an id of -1 from an unknown name.
    /// </summary>
    internal virtual PropertyEntry FindEntryById(int id) {
        if (entries.ContainsKey(id)) {
            return entries[id];
        }
        return null;
    }
    /// <summary>
    /// A new entry is appended to propertyOrder through AddEntry, so it becomes visible to Length
    /// and the indexer right away, even before a value is set.
    /// </summary>
    internal PropertyEntry GetOrCreateEntry(int id) {
        PropertyEntry entry = FindEntryById(id);
        if (entry == null) {
            PropertyEntry created;
            PropertyEntry newEntry = created = new PropertyEntry(id);
            entry = newEntry;
            AddEntry(created);
        }
        return entry;
    }

    /// <summary>
    /// Id-level write that marks the entry as not inherited; like the other Set methods here, it
    /// skips the read-only check and does not notify observers.
    /// </summary>
    public void SetDeclaration(int id, CssValue value, bool important) {
        SetDeclarationFlags(id, value, important, false);
    }
    /// <summary>
    /// Creates the entry if needed, then overwrites its value, important flag and inherited flag in
    /// one step.
    /// </summary>
    public void SetDeclarationFlags(int id, CssValue value, bool important, bool inherited) {
        PropertyEntry entry = GetOrCreateEntry(id);
        entry.SetValue(value);
        entry.SetImportant(important);
        entry.SetInherited(inherited);
    }
    /// <summary>
    /// The name goes through GetPropertyId as given, without the lowercasing
    /// SetPropertyWithPriority applies.
    /// </summary>
    public void SetExplicitDeclarationByName(string name, CssValue value, System.Nullable<bool> important) {
        SetExplicitDeclaration(itemSource.GetPropertyId(name), value, important);
    }
    /// <summary>
    /// Marks the whole declaration with ExplicitFlag and the entry as holding a value, so
    /// TryGetPropertyValue and HasProperty will see it.
    /// </summary>
    public void SetExplicitDeclaration(int id, CssValue value, System.Nullable<bool> important) {
        Flags.Set(CssStyleDeclaration.AccessFlags.ExplicitFlag);
        PropertyEntry entry = GetOrCreateEntry(id);
        entry.SetHasValue(true);
        entry.SetValue(value);
        // A null important argument leaves the entry's current important setting as it is; a newly
        // created entry keeps whatever PropertyEntry starts with.
        if (important.HasValue) {
            entry.SetImportant(important.Value);
        }
    }
    /// <summary>
    /// Stores a computed value on the entry through SetComputedValue, separately from the value
    /// that SetValue writes.
    /// </summary>
    public void SetDeclarationValue(int id, CssValue value) {
        PropertyEntry entry = GetOrCreateEntry(id);
        // The table key compared here is the same one the Display accessor uses, so this branch
        // runs only for that property's id.
        if (entry.GetId() == itemSource.GetPropertyId(StringTable2.Get(734849126))) {
            // The first time a computed value is written while the entry already holds a value,
            // that value is saved. For example, a first call captures the existing value, and a
            // second call finds OriginalDisplayValue set and leaves it alone.
            if (entry.HasValue() && OriginalDisplayValue == null) {
                OriginalDisplayValue = entry.GetValue();
            }
        }
        entry.SetComputedValue(value);
    }
    /// <summary>
    /// Keeps propertyOrder free of duplicates: adding ids 5, 9 and then 5 again leaves the order as
    /// [5, 9] and replaces the stored entry for 5.
    /// </summary>
    private void AddEntry(PropertyEntry entry) {
        if (!entries.ContainsKey(entry.GetId())) {
            propertyOrder.Add(entry.GetId());
        }
        entries[entry.GetId()] = entry;
    }
    /// <summary>
    /// Protected so subclasses can empty both collections together without raising a notification.
    /// </summary>
    protected void ClearEntries() {
        entries.Clear();
        propertyOrder.Clear();
    }
    /// <summary>
    /// Replaces this declaration's entries with clones of the other's, so later changes to either
    /// entry set do not go through shared PropertyEntry objects.
    /// </summary>
    public void CopyFrom(CssStyleDeclaration other) {
        ClearEntries();
        // Copy order follows the other dictionary's Values enumeration, not its propertyOrder
        // list.
        foreach (PropertyEntry entry in other.entries.Values) {
            AddEntry(entry.Clone());
        }
        // Flags are passed over from the other declaration after the entries are copied.
        Flags.Set(other.Flags);
    }
    /// <summary>
    /// The public enumerator yields the CSSText of each entry's value, with empty for a null value,
    /// and not the property name.
    /// </summary>
    public System.Collections.Generic.IEnumerator<string> GetEnumerator() => new CssStyleDeclaration.NameEnumerator(this);
    /// <summary>
    /// The explicit PropertyEntry enumerator walks the dictionary directly, in its order rather
    /// than propertyOrder.
    /// </summary>
    System.Collections.Generic.IEnumerator<PropertyEntry> System.Collections.Generic.IEnumerable<PropertyEntry>.GetEnumerator() {
        return new CssStyleDeclaration.ValueEnumerator(this);
    }
    /// <summary>
    /// Non-generic enumeration goes to the string enumerator above.
    /// </summary>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => ((System.Collections.Generic.IEnumerable<string>)this).GetEnumerator();
    /// <summary>
    /// Reports ComputedStyle as the node type for this class and for any subclass that does not
    /// override it.
    /// </summary>
    public override System.Type GetNodeType() {
        return typeof(ComputedStyle);
    }
    /// <summary>
    /// Each named accessor below follows one pattern: the getter returns serialized text or empty,
    /// and the setter goes through SetPropertyWithPriority with an empty priority. An accessor
    /// therefore cannot mark a property important, assigning null or empty removes the property,
    /// and assigning on a read-only declaration throws.
    /// </summary>
    public string Azimuth {
        get => GetPropertyValue(StringTable2.Get(734812954));
        set => SetPropertyWithPriority(StringTable2.Get(734812954), value, string.Empty);
    }
    public string Background {
        get => GetPropertyValue(StringTable2.Get(734920244));
        set => SetPropertyWithPriority(StringTable2.Get(734920244), value, string.Empty);
    }
    public string BackgroundAttachment {
        get => GetPropertyValue(StringTable2.Get(734812960));
        set => SetPropertyWithPriority(StringTable2.Get(734812960), value, string.Empty);
    }
    public string BackgroundColor {
        get => GetPropertyValue(StringTable2.Get(734849817));
        set => SetPropertyWithPriority(StringTable2.Get(734849817), value, string.Empty);
    }
    public string BackgroundImage {
        get => GetPropertyValue(StringTable2.Get(734849806));
        set => SetPropertyWithPriority(StringTable2.Get(734849806), value, string.Empty);
    }
    public string BackgroundPosition {
        get => GetPropertyValue(StringTable2.Get(734812380));
        set => SetPropertyWithPriority(StringTable2.Get(734812380), value, string.Empty);
    }
    public string BackgroundRepeat {
        get => GetPropertyValue(StringTable2.Get(734812936));
        set => SetPropertyWithPriority(StringTable2.Get(734812936), value, string.Empty);
    }
    public string Border {
        get => GetPropertyValue(StringTable2.Get(734815940));
        set => SetPropertyWithPriority(StringTable2.Get(734815940), value, string.Empty);
    }
    public string BorderCollapse {
        get => GetPropertyValue(StringTable2.Get(734849831));
        set => SetPropertyWithPriority(StringTable2.Get(734849831), value, string.Empty);
    }
    public string BorderColor {
        get => GetPropertyValue(StringTable2.Get(734849245));
        set => SetPropertyWithPriority(StringTable2.Get(734849245), value, string.Empty);
    }
    public string BorderSpacing {
        get => GetPropertyValue(StringTable2.Get(734813952));
        set => SetPropertyWithPriority(StringTable2.Get(734813952), value, string.Empty);
    }
    public string BorderStyle {
        get => GetPropertyValue(StringTable2.Get(734849230));
        set => SetPropertyWithPriority(StringTable2.Get(734849230), value, string.Empty);
    }
    public string BorderTop {
        get => GetPropertyValue(StringTable2.Get(734849172));
        set => SetPropertyWithPriority(StringTable2.Get(734849172), value, string.Empty);
    }
    public string BorderRight {
        get => GetPropertyValue(StringTable2.Get(734849159));
        set => SetPropertyWithPriority(StringTable2.Get(734849159), value, string.Empty);
    }
    public string BorderBottom {
        get => GetPropertyValue(StringTable2.Get(734849208));
        set => SetPropertyWithPriority(StringTable2.Get(734849208), value, string.Empty);
    }
    public string BorderLeft {
        get => GetPropertyValue(StringTable2.Get(734849196));
        set => SetPropertyWithPriority(StringTable2.Get(734849196), value, string.Empty);
    }
    public string BorderTopColor {
        get => GetPropertyValue(StringTable2.Get(734817469));
        set => SetPropertyWithPriority(StringTable2.Get(734817469), value, string.Empty);
    }
    public string BorderRightColor {
        get => GetPropertyValue(StringTable2.Get(734817515));
        set => SetPropertyWithPriority(StringTable2.Get(734817515), value, string.Empty);
    }
    public string BorderBottomColor {
        get => GetPropertyValue(StringTable2.Get(734818080));
        set => SetPropertyWithPriority(StringTable2.Get(734818080), value, string.Empty);
    }
    public string BorderLeftColor {
        get => GetPropertyValue(StringTable2.Get(734817523));
        set => SetPropertyWithPriority(StringTable2.Get(734817523), value, string.Empty);
    }
    public string BorderTopStyle {
        get => GetPropertyValue(StringTable2.Get(734817760));
        set => SetPropertyWithPriority(StringTable2.Get(734817760), value, string.Empty);
    }
    public string BorderRightStyle {
        get => GetPropertyValue(StringTable2.Get(734817326));
        set => SetPropertyWithPriority(StringTable2.Get(734817326), value, string.Empty);
    }
    public string BorderBottomStyle {
        get => GetPropertyValue(StringTable2.Get(734817383));
        set => SetPropertyWithPriority(StringTable2.Get(734817383), value, string.Empty);
    }
    public string BorderLeftStyle {
        get => GetPropertyValue(StringTable2.Get(734817334));
        set => SetPropertyWithPriority(StringTable2.Get(734817334), value, string.Empty);
    }
    public string BorderTopWidth {
        get => GetPropertyValue(StringTable2.Get(734817575));
        set => SetPropertyWithPriority(StringTable2.Get(734817575), value, string.Empty);
    }
    public string BorderRightWidth {
        get => GetPropertyValue(StringTable2.Get(734817557));
        set => SetPropertyWithPriority(StringTable2.Get(734817557), value, string.Empty);
    }
    public string BorderBottomWidth {
        get => GetPropertyValue(StringTable2.Get(734817706));
        set => SetPropertyWithPriority(StringTable2.Get(734817706), value, string.Empty);
    }
    public string BorderLeftWidth {
        get => GetPropertyValue(StringTable2.Get(734817661));
        set => SetPropertyWithPriority(StringTable2.Get(734817661), value, string.Empty);
    }
    public string BorderWidth {
        get => GetPropertyValue(StringTable2.Get(734849251));
        set => SetPropertyWithPriority(StringTable2.Get(734849251), value, string.Empty);
    }
    public string Bottom {
        get => GetPropertyValue(StringTable2.Get(734838967));
        set => SetPropertyWithPriority(StringTable2.Get(734838967), value, string.Empty);
    }
    public string CaptionSide {
        get => GetPropertyValue(StringTable2.Get(734814547));
        set => SetPropertyWithPriority(StringTable2.Get(734814547), value, string.Empty);
    }
    public string Clear {
        get => GetPropertyValue(StringTable2.Get(734839690));
        set => SetPropertyWithPriority(StringTable2.Get(734839690), value, string.Empty);
    }
    public string Clip {
        get => GetPropertyValue(StringTable2.Get(734849118));
        set => SetPropertyWithPriority(StringTable2.Get(734849118), value, string.Empty);
    }
    public string Color {
        get => GetPropertyValue(StringTable2.Get(734829362));
        set => SetPropertyWithPriority(StringTable2.Get(734829362), value, string.Empty);
    }
    public string Content {
        get => GetPropertyValue(StringTable2.Get(734849601));
        set => SetPropertyWithPriority(StringTable2.Get(734849601), value, string.Empty);
    }
    public string CounterIncrement {
        get => GetPropertyValue(StringTable2.Get(734547683));
        set => SetPropertyWithPriority(StringTable2.Get(734547683), value, string.Empty);
    }
    public string CounterReset {
        get => GetPropertyValue(StringTable2.Get(734570599));
        set => SetPropertyWithPriority(StringTable2.Get(734570599), value, string.Empty);
    }
    public string Cue {
        get => GetPropertyValue(StringTable2.Get(734920500));
        set => SetPropertyWithPriority(StringTable2.Get(734920500), value, string.Empty);
    }
    public string CueAfter {
        get => GetPropertyValue(StringTable2.Get(734920510));
        set => SetPropertyWithPriority(StringTable2.Get(734920510), value, string.Empty);
    }
    public string CueBefore {
        get => GetPropertyValue(StringTable2.Get(734920494));
        set => SetPropertyWithPriority(StringTable2.Get(734920494), value, string.Empty);
    }
    public string Cursor {
        get => GetPropertyValue(StringTable2.Get(734849099));
        set => SetPropertyWithPriority(StringTable2.Get(734849099), value, string.Empty);
    }
    public string Direction {
        get => GetPropertyValue(StringTable2.Get(734849142));
        set => SetPropertyWithPriority(StringTable2.Get(734849142), value, string.Empty);
    }
    /// <summary>
    /// This accessor's table key is the same one SetDeclarationValue checks before capturing
    /// OriginalDisplayValue.
    /// </summary>
    public string Display {
        get => GetPropertyValue(StringTable2.Get(734849126));
        set => SetPropertyWithPriority(StringTable2.Get(734849126), value, string.Empty);
    }
    public string Elevation {
        get => GetPropertyValue(StringTable2.Get(734892230));
        set => SetPropertyWithPriority(StringTable2.Get(734892230), value, string.Empty);
    }
    public string EmptyCells {
        get => GetPropertyValue(StringTable2.Get(734892268));
        set => SetPropertyWithPriority(StringTable2.Get(734892268), value, string.Empty);
    }
    public string Float {
        get => GetPropertyValue(StringTable2.Get(734814333));
        set => SetPropertyWithPriority(StringTable2.Get(734814333), value, string.Empty);
    }
    public string Font {
        get => GetPropertyValue(StringTable2.Get(734828932));
        set => SetPropertyWithPriority(StringTable2.Get(734828932), value, string.Empty);
    }
    public string FontFamily {
        get => GetPropertyValue(StringTable2.Get(734849027));
        set => SetPropertyWithPriority(StringTable2.Get(734849027), value, string.Empty);
    }
    public string FontSize {
        get => GetPropertyValue(StringTable2.Get(734849077));
        set => SetPropertyWithPriority(StringTable2.Get(734849077), value, string.Empty);
    }
    public string FontSizeAdjust {
        get => GetPropertyValue(StringTable2.Get(734818166));
        set => SetPropertyWithPriority(StringTable2.Get(734818166), value, string.Empty);
    }
    public string FontStretch {
        get => GetPropertyValue(StringTable2.Get(734919808));
        set => SetPropertyWithPriority(StringTable2.Get(734919808), value, string.Empty);
    }
    public string FontStyle {
        get => GetPropertyValue(StringTable2.Get(734849061));
        set => SetPropertyWithPriority(StringTable2.Get(734849061), value, string.Empty);
    }
    public string FontVariant {
        get => GetPropertyValue(StringTable2.Get(734849492));
        set => SetPropertyWithPriority(StringTable2.Get(734849492), value, string.Empty);
    }
    public string FontWeight {
        get => GetPropertyValue(StringTable2.Get(734849481));
        set => SetPropertyWithPriority(StringTable2.Get(734849481), value, string.Empty);
    }
    public string Height {
        get => GetPropertyValue(StringTable2.Get(734849531));
        set => SetPropertyWithPriority(StringTable2.Get(734849531), value, string.Empty);
    }
    public string Left {
        get => GetPropertyValue(StringTable2.Get(734849510));
        set => SetPropertyWithPriority(StringTable2.Get(734849510), value, string.Empty);
    }
    public string LetterSpacing {
        get => GetPropertyValue(StringTable2.Get(734851048));
        set => SetPropertyWithPriority(StringTable2.Get(734851048), value, string.Empty);
    }
    public string LineHeight {
        get => GetPropertyValue(StringTable2.Get(734849427));
        set => SetPropertyWithPriority(StringTable2.Get(734849427), value, string.Empty);
    }
    public string ListStyle {
        get => GetPropertyValue(StringTable2.Get(734547611));
        set => SetPropertyWithPriority(StringTable2.Get(734547611), value, string.Empty);
    }
    public string ListStyleImage {
        get => GetPropertyValue(StringTable2.Get(734849413));
        set => SetPropertyWithPriority(StringTable2.Get(734849413), value, string.Empty);
    }
    public string ListStylePosition {
        get => GetPropertyValue(StringTable2.Get(734547594));
        set => SetPropertyWithPriority(StringTable2.Get(734547594), value, string.Empty);
    }
    public string ListStyleType {
        get => GetPropertyValue(StringTable2.Get(734849466));
        set => SetPropertyWithPriority(StringTable2.Get(734849466), value, string.Empty);
    }
    public string Margin {
        get => GetPropertyValue(StringTable2.Get(734849360));
        set => SetPropertyWithPriority(StringTable2.Get(734849360), value, string.Empty);
    }
    public string MarginTop {
        get => GetPropertyValue(StringTable2.Get(734849302));
        set => SetPropertyWithPriority(StringTable2.Get(734849302), value, string.Empty);
    }
    public string MarginRight {
        get => GetPropertyValue(StringTable2.Get(734849381));
        set => SetPropertyWithPriority(StringTable2.Get(734849381), value, string.Empty);
    }
    public string MarginBottom {
        get => GetPropertyValue(StringTable2.Get(734849375));
        set => SetPropertyWithPriority(StringTable2.Get(734849375), value, string.Empty);
    }
    public string MarginLeft {
        get => GetPropertyValue(StringTable2.Get(734849395));
        set => SetPropertyWithPriority(StringTable2.Get(734849395), value, string.Empty);
    }
    public string MarkerOffset {
        get => GetPropertyValue(StringTable2.Get(734547620));
        set => SetPropertyWithPriority(StringTable2.Get(734547620), value, string.Empty);
    }
    public string Marks {
        get => GetPropertyValue(StringTable2.Get(734567806));
        set => SetPropertyWithPriority(StringTable2.Get(734567806), value, string.Empty);
    }
    public string MaxHeight {
        get => GetPropertyValue(StringTable2.Get(734917574));
        set => SetPropertyWithPriority(StringTable2.Get(734917574), value, string.Empty);
    }
    public string MaxWidth {
        get => GetPropertyValue(StringTable2.Get(734849289));
        set => SetPropertyWithPriority(StringTable2.Get(734849289), value, string.Empty);
    }
    public string MinHeight {
        get => GetPropertyValue(StringTable2.Get(734917482));
        set => SetPropertyWithPriority(StringTable2.Get(734917482), value, string.Empty);
    }
    public string MinWidth {
        get => GetPropertyValue(StringTable2.Get(734917405));
        set => SetPropertyWithPriority(StringTable2.Get(734917405), value, string.Empty);
    }
    public string Orphans {
        get => GetPropertyValue(StringTable2.Get(734804844));
        set => SetPropertyWithPriority(StringTable2.Get(734804844), value, string.Empty);
    }
    public string Outline {
        get => GetPropertyValue(StringTable2.Get(734802551));
        set => SetPropertyWithPriority(StringTable2.Get(734802551), value, string.Empty);
    }
    public string OutlineColor {
        get => GetPropertyValue(StringTable2.Get(734547544));
        set => SetPropertyWithPriority(StringTable2.Get(734547544), value, string.Empty);
    }
    public string OutlineStyle {
        get => GetPropertyValue(StringTable2.Get(734547532));
        set => SetPropertyWithPriority(StringTable2.Get(734547532), value, string.Empty);
    }
    public string OutlineWidth {
        get => GetPropertyValue(StringTable2.Get(734547552));
        set => SetPropertyWithPriority(StringTable2.Get(734547552), value, string.Empty);
    }
    public string Overflow {
        get => GetPropertyValue(StringTable2.Get(734850779));
        set => SetPropertyWithPriority(StringTable2.Get(734850779), value, string.Empty);
    }
    public string Padding {
        get => GetPropertyValue(StringTable2.Get(734850760));
        set => SetPropertyWithPriority(StringTable2.Get(734850760), value, string.Empty);
    }
    public string PaddingTop {
        get => GetPropertyValue(StringTable2.Get(734850738));
        set => SetPropertyWithPriority(StringTable2.Get(734850738), value, string.Empty);
    }
    public string PaddingRight {
        get => GetPropertyValue(StringTable2.Get(734850718));
        set => SetPropertyWithPriority(StringTable2.Get(734850718), value, string.Empty);
    }
    public string PaddingBottom {
        get => GetPropertyValue(StringTable2.Get(734850806));
        set => SetPropertyWithPriority(StringTable2.Get(734850806), value, string.Empty);
    }
    public string PaddingLeft {
        get => GetPropertyValue(StringTable2.Get(734850797));
        set => SetPropertyWithPriority(StringTable2.Get(734850797), value, string.Empty);
    }
    public string Page {
        get => GetPropertyValue(StringTable2.Get(734839524));
        set => SetPropertyWithPriority(StringTable2.Get(734839524), value, string.Empty);
    }
    public string PageBreakAfter {
        get => GetPropertyValue(StringTable2.Get(734916745));
        set => SetPropertyWithPriority(StringTable2.Get(734916745), value, string.Empty);
    }
    public string PageBreakBefore {
        get => GetPropertyValue(StringTable2.Get(734916798));
        set => SetPropertyWithPriority(StringTable2.Get(734916798), value, string.Empty);
    }
    public string PageBreakInside {
        get => GetPropertyValue(StringTable2.Get(734916694));
        set => SetPropertyWithPriority(StringTable2.Get(734916694), value, string.Empty);
    }
    public string Pause {
        get => GetPropertyValue(StringTable2.Get(734916617));
        set => SetPropertyWithPriority(StringTable2.Get(734916617), value, string.Empty);
    }
    public string PauseAfter {
        get => GetPropertyValue(StringTable2.Get(734916661));
        set => SetPropertyWithPriority(StringTable2.Get(734916661), value, string.Empty);
    }
    public string PauseBefore {
        get => GetPropertyValue(StringTable2.Get(734916647));
        set => SetPropertyWithPriority(StringTable2.Get(734916647), value, string.Empty);
    }
    public string Pitch {
        get => GetPropertyValue(StringTable2.Get(734839265));
        set => SetPropertyWithPriority(StringTable2.Get(734839265), value, string.Empty);
    }
    public string PitchRange {
        get => GetPropertyValue(StringTable2.Get(734917080));
        set => SetPropertyWithPriority(StringTable2.Get(734917080), value, string.Empty);
    }
    public string PlayDuring {
        get => GetPropertyValue(StringTable2.Get(734917066));
        set => SetPropertyWithPriority(StringTable2.Get(734917066), value, string.Empty);
    }
    public string Position {
        get => GetPropertyValue(StringTable2.Get(734850651));
        set => SetPropertyWithPriority(StringTable2.Get(734850651), value, string.Empty);
    }
    public string Quotes {
        get => GetPropertyValue(StringTable2.Get(734564925));
        set => SetPropertyWithPriority(StringTable2.Get(734564925), value, string.Empty);
    }
    public string Richness {
        get => GetPropertyValue(StringTable2.Get(734918396));
        set => SetPropertyWithPriority(StringTable2.Get(734918396), value, string.Empty);
    }
    public string Right {
        get => GetPropertyValue(StringTable2.Get(734838946));
        set => SetPropertyWithPriority(StringTable2.Get(734838946), value, string.Empty);
    }
    public string Size {
        get => GetPropertyValue(StringTable2.Get(734841826));
        set => SetPropertyWithPriority(StringTable2.Get(734841826), value, string.Empty);
    }
    public string Speak {
        get => GetPropertyValue(StringTable2.Get(734918240));
        set => SetPropertyWithPriority(StringTable2.Get(734918240), value, string.Empty);
    }
    public string SpeakHeader {
        get => GetPropertyValue(StringTable2.Get(734918252));
        set => SetPropertyWithPriority(StringTable2.Get(734918252), value, string.Empty);
    }
    public string SpeakNumeral {
        get => GetPropertyValue(StringTable2.Get(734918145));
        set => SetPropertyWithPriority(StringTable2.Get(734918145), value, string.Empty);
    }
    public string SpeakPunctuation {
        get => GetPropertyValue(StringTable2.Get(734918197));
        set => SetPropertyWithPriority(StringTable2.Get(734918197), value, string.Empty);
    }
    public string SpeechRate {
        get => GetPropertyValue(StringTable2.Get(734918189));
        set => SetPropertyWithPriority(StringTable2.Get(734918189), value, string.Empty);
    }
    public string Stress {
        get => GetPropertyValue(StringTable2.Get(734918642));
        set => SetPropertyWithPriority(StringTable2.Get(734918642), value, string.Empty);
    }
    public string TableLayout {
        get => GetPropertyValue(StringTable2.Get(734918540));
        set => SetPropertyWithPriority(StringTable2.Get(734918540), value, string.Empty);
    }
    public string TextAlign {
        get => GetPropertyValue(StringTable2.Get(734850632));
        set => SetPropertyWithPriority(StringTable2.Get(734850632), value, string.Empty);
    }
    public string TextDecoration {
        get => GetPropertyValue(StringTable2.Get(734850683));
        set => SetPropertyWithPriority(StringTable2.Get(734850683), value, string.Empty);
    }
    public string TextIndent {
        get => GetPropertyValue(StringTable2.Get(734840758));
        set => SetPropertyWithPriority(StringTable2.Get(734840758), value, string.Empty);
    }
    public string TextShadow {
        get => GetPropertyValue(StringTable2.Get(734917856));
        set => SetPropertyWithPriority(StringTable2.Get(734917856), value, string.Empty);
    }
    public string TextTransform {
        get => GetPropertyValue(StringTable2.Get(734804996));
        set => SetPropertyWithPriority(StringTable2.Get(734804996), value, string.Empty);
    }
    public string Top {
        get => GetPropertyValue(StringTable2.Get(734828113));
        set => SetPropertyWithPriority(StringTable2.Get(734828113), value, string.Empty);
    }
    public string UnicodeBidi {
        get => GetPropertyValue(StringTable2.Get(734917772));
        set => SetPropertyWithPriority(StringTable2.Get(734917772), value, string.Empty);
    }
    public string VerticalAlign {
        get => GetPropertyValue(StringTable2.Get(734850565));
        set => SetPropertyWithPriority(StringTable2.Get(734850565), value, string.Empty);
    }
    public string Visibility {
        get => GetPropertyValue(StringTable2.Get(734850616));
        set => SetPropertyWithPriority(StringTable2.Get(734850616), value, string.Empty);
    }
    public string VoiceFamily {
        get => GetPropertyValue(StringTable2.Get(734917793));
        set => SetPropertyWithPriority(StringTable2.Get(734917793), value, string.Empty);
    }
    public string Volume {
        get => GetPropertyValue(StringTable2.Get(734917714));
        set => SetPropertyWithPriority(StringTable2.Get(734917714), value, string.Empty);
    }
    public string WhiteSpace {
        get => GetPropertyValue(StringTable2.Get(734851031));
        set => SetPropertyWithPriority(StringTable2.Get(734851031), value, string.Empty);
    }
    public string Widows {
        get => GetPropertyValue(StringTable2.Get(734804762));
        set => SetPropertyWithPriority(StringTable2.Get(734804762), value, string.Empty);
    }
    public string Width {
        get => GetPropertyValue(StringTable2.Get(734850603));
        set => SetPropertyWithPriority(StringTable2.Get(734850603), value, string.Empty);
    }
    public string WordSpacing {
        get => GetPropertyValue(StringTable2.Get(734851063));
        set => SetPropertyWithPriority(StringTable2.Get(734851063), value, string.Empty);
    }
    public string ZIndex {
        get => GetPropertyValue(StringTable2.Get(734851017));
        set => SetPropertyWithPriority(StringTable2.Get(734851017), value, string.Empty);
    }
    /// <summary>
    /// Returns the disposable from the observer list; it is the caller's handle to stop receiving
    /// change notifications.
    /// </summary>
    public System.IDisposable Subscribe(IObserver<CssStyleDeclaration> observer) => observers.Subscribe(observer);
    /// <summary>
    /// Only the disposing path does any work; after it runs, the observer list is null, and both
    /// entry collections are empty.
    /// </summary>
    protected virtual void Dispose(bool disposing) {
        if (disposing) {
            // The null check means a second Dispose skips this step and only clears the
            // already-empty collections.
            if (observers != null) {
                observers.Dispose();
                observers = null;
            }
            entries.Clear();
            propertyOrder.Clear();
        }
    }
    /// <summary>
    /// Calls Dispose(true) directly; no finalizer is declared in this class.
    /// </summary>
    public void Dispose() {
        Dispose(true);
    }
    #region Nested Types
    /// <summary>
    /// Wraps the dictionary value enumerator, so changing the declaration while enumerating makes
    /// the next MoveNext throw InvalidOperationException, as Dictionary enumerators do.
    /// </summary>
    private sealed class ValueEnumerator : System.Collections.Generic.IEnumerator<PropertyEntry>, System.Collections.IEnumerator, System.IDisposable {
        private readonly System.Collections.Generic.IEnumerator<PropertyEntry> inner;
        public ValueEnumerator(CssStyleDeclaration owner) {
            // Taken once at construction, so the enumerator walks the dictionary as it is from
            // this point on.
            inner = owner.entries.Values.GetEnumerator();
        }
        public void Dispose() {
            inner.Dispose();
        }
        public bool MoveNext() => inner.MoveNext();
        public void Reset() => inner.Reset();
        public PropertyEntry Current => inner.Current;
        object System.Collections.IEnumerator.Current => Current;
    }
    /// <summary>
    /// Walks the same dictionary values as ValueEnumerator but exposes each entry's value as text.
    /// </summary>
    private sealed class NameEnumerator : System.Collections.Generic.IEnumerator<string>, System.Collections.IEnumerator, System.IDisposable {
        private readonly System.Collections.Generic.IEnumerator<PropertyEntry> inner;
        public NameEnumerator(CssStyleDeclaration owner) {
            inner = owner.entries.Values.GetEnumerator();
        }
        public void Dispose() {
            inner.Dispose();
        }
        public bool MoveNext() => inner.MoveNext();
        public void Reset() => inner.Reset();
        /// <summary>
        /// Current maps a null value to empty; otherwise it returns the value's CSSText.
        /// </summary>
        public string Current {
            get {
                CssValue value = inner.Current.GetValue();
                if (value == null) {
                    return string.Empty;
                }
                return value.CSSText;
            }
        }
        object System.Collections.IEnumerator.Current => Current;
    }
    /// <summary>
    /// Flag set whose four flag numbers come from one shared registry, so every instance reads and
    /// writes the same flags with the same numbering.
    /// </summary>
    internal sealed class AccessFlags : FlagSetBase {
        public static readonly int InitialFlag;
        public static readonly int ReadOnlyFlag;
        public static readonly int DefaultFlag;
        public static readonly int ExplicitFlag;
        protected static readonly FlagSetBase.FlagRegistry FlagTable;
        /// <summary>
        /// Registration order is read-only, explicit, default and then initial, which fixes the
        /// number each Register call returns. Reordering these calls would change those numbers.
        /// </summary>
        static AccessFlags() {
            FlagSetBase.FlagRegistry registry = new FlagSetBase.FlagRegistry();
            int readOnly = registry.Register(StringTable2.Get(734546203));
            int explicitFlag = registry.Register(StringTable2.Get(734546187));
            int defaultFlag = registry.Register(StringTable2.Get(734546232));
            InitialFlag = registry.Register(StringTable2.Get(734546216));
            // The registry is stored before the other fields, but all assignments finish inside
            // the static constructor, before any instance or flag field can be used.
            FlagTable = registry;
            ReadOnlyFlag = readOnly;
            ExplicitFlag = explicitFlag;
            DefaultFlag = defaultFlag;
        }
        /// <summary>
        /// Every new flag set starts with InitialFlag set, including the Flags field of each
        /// declaration.
        /// </summary>
        public AccessFlags() {
            Set(InitialFlag);
        }
        /// <summary>
        /// Gives the base class the shared static registry instead of a per-instance one.
        /// </summary>
        protected override FlagSetBase.FlagRegistry GetRegistry() {
            return FlagTable;
        }
    }
    #endregion



}
