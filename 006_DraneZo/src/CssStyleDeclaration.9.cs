/*
 * Holds a CSS declaration block as entries keyed by integer property ids, with a parallel list
 * that records the order in which the ids were first added so they can be read by index. The
 * string APIs (CSSText, the string SetProperty overloads and the named accessors) turn names into
 * ids through the StyleOptions table. When they take text, they hand it to that table's parser,
 * copy the resulting entries into this block and then notify subscribed observers. The id-level
 * setters write entries directly, with no read-only check and no notification. Reads go through
 * FindEntry, and string output is formatted by kil.cpkm. StateFlags carries the read-only and
 * set-mode bits, two nested enumerators walk the entry dictionary, and Dispose releases the
 * observer list.
 */
using System;

using System.Collections;

using System.Collections.Generic;

internal class CssStyleDeclaration : aat, ICssStyleDeclaration, IEnumerable<string>, IEnumerable, ICssStyle2, IEnumerable<csv>, IDisposable, IObservableSource<CssStyleDeclaration> {
    /// <summary>
    /// Name table shared with every lookup in this class: fbib turns a property name or lrl into an
    /// id, fbia turns an id back into a name, and the method with the long generated name parses
    /// declaration text into a temporary CssStyleDeclaration.
    /// </summary>
    internal readonly StyleOptions NameTable;
    /// <summary>
    /// Written only by SetEntryValue, and only while still null, so it keeps the first value
    /// captured and is never overwritten afterwards.
    /// </summary>
    private CssValue originalDisplayValue;
    /// <summary>
    /// Ids in first-insertion order, with no duplicates. AddEntry, RemoveProperty, ClearEntries and
    /// the CSSText setter change it together with entries, so its count matches Length. The indexer
    /// reads it, while both enumerators ignore it.
    /// </summary>
    private readonly List<int> propertyOrder = new List<int>();
    /// <summary>
    /// The entries themselves, keyed by the id their azhn() returns. AddEntry replaces the value
    /// stored under an existing key, so there is at most one entry per id.
    /// </summary>
    private Dictionary<int, csv> entries = new Dictionary<int, csv>();
    /// <summary>
    /// Receives this declaration after each change made through the string APIs. Dispose2 sets it
    /// to null, so any notifying call made after disposal dereferences null.
    /// </summary>
    private lyy<CssStyleDeclaration> observers = new lyy<CssStyleDeclaration>();
    /// <summary>
    /// Starts with the Initial bit applied by the StateFlags constructor. The ReadOnly bit guards
    /// the string mutators, SetValueWithFlag applies SetMode, and CopyFrom passes in the other
    /// declaration's flags.
    /// </summary>
    public readonly CssStyleDeclaration.StateFlags Flags = new CssStyleDeclaration.StateFlags();
    /// <summary>
    /// Runs the options chain ending in Metrics.dngg() before it stores the table, so that chain
    /// must succeed on the supplied options for construction to finish.
    /// </summary>
    internal CssStyleDeclaration(StyleOptions options) {
        options.fbhw().cixh().Metrics.dngg();
        NameTable = options;
    }
    /// <summary>
    /// The value recorded the first time SetEntryValue touches the entry that shares the Display
    /// accessor's resource key. CopyFrom and Dispose leave it unchanged.
    /// </summary>
    public CssValue OriginalDisplayValue {
        get {
            return originalDisplayValue;
        }
        private set {
            originalDisplayValue = value;
        }
    }
    public string CSSText {
        // Serializes the whole block through kil.cpkm, which receives this declaration through its
        // interface.
        get {
            return kil.cpkm((ICssStyleDeclaration)this);
        }
        // Replaces the whole block instead of merging into it. Existing entries are cleared first,
        // so a null or empty value leaves the block empty but still notifies observers.
        set {
            // If the read-only bit is set, owm.dtgf() runs before anything is cleared.
            if (Flags.bkms(CssStyleDeclaration.StateFlags.ReadOnly)) {
                owm.dtgf();
            }
            entries.Clear();
            propertyOrder.Clear();
            if (!string.IsNullOrEmpty(value)) {
                // The parser returns a new declaration that is only read from here. Its entries
                // are copied in the order its dictionary yields them, and AddEntry rebuilds
                // propertyOrder as they arrive.
                foreach (KeyValuePair<int, csv> pair in ((CssStyleDeclaration)NameTable.__n13e9c9d1717cce2e054bbcc5(value, null)).entries) {
                    AddEntry(pair.Value);
                }
            }
            // Observers are notified once per assignment, after all parsed entries are in place,
            // whether or not anything was parsed.
            observers.OnNext(this);
        }
    }
    public virtual int Length {
        // Counts dictionary entries. Because propertyOrder is kept in step, this equals the number
        // of indexes the indexer accepts.
        get {
            return entries.Count;
        }
    }
    public string this[int index] {
        // Returns the property name at a position in insertion order, not its value. For example,
        // with propertyOrder [5, 9], index 1 yields fbia(9), while index 2 fails the Count - 1 <
        // index test (1 < 2) and returns an empty string, as does any negative index.
        get {
            if (index < 0 || propertyOrder.Count - 1 < index) {
                return string.Empty;
            }
            int id = propertyOrder[index];
            csv entry = FindEntry(id);
            // This check covers the case where a virtual FindEntry override returns no entry for
            // an id that is still listed in propertyOrder.
            if (entry == null) {
                return string.Empty;
            }
            return NameTable.fbia(entry.azhn());
        }
    }
    public virtual ICssRule ParentRule {
        // The base declaration reports no owning rule. The member is virtual so that derived
        // declarations can supply one.
        get {
            return null;
        }
    }
    /// <summary>
    /// Succeeds only when an entry exists and its azhv() is true. An entry that exists but fails
    /// azhv() is reported the same as a missing one, with value set to null.
    /// </summary>
    public bool TryGetPropertyValue(int id, out CssValue value) {
        csv entry = FindEntry(id);
        if (entry != null) {
            if (entry.azhv()) {
                value = entry.azhz();
                return true;
            }
        }
        value = null;
        return false;
    }
    /// <summary>
    /// Uses the same presence test as TryGetPropertyValue, so an entry that was created but fails
    /// azhv() counts as absent here, while GetPropertyValue(int) still returns its value.
    /// </summary>
    public bool HasProperty(int id) {
        csv entry = FindEntry(id);
        return entry != null && entry.azhv();
    }
    /// <summary>
    /// Converts the name to an id and returns an empty string when there is no value. Otherwise it
    /// serializes the value with an inq state whose visibility comes from the entry's azht().
    /// </summary>
    public string GetPropertyValue(string propertyName) {
        int id = NameTable.fbib(propertyName);
        CssValue value = GetPropertyValue(id);
        if (value == null) {
            return string.Empty;
        }
        IStyleState state = new inq();
        // Indexes entries directly instead of calling FindEntry, so this line relies on the entry
        // existing whenever the virtual GetPropertyValue(int) returned a value.
        state.SetVisible(entries[id].azht());
        return kil.cpkm(value, state);
    }
    public CssValue GetPropertyCssValue(string propertyName) {
        return GetPropertyValue(NameTable.fbib(propertyName));
    }
    public CssValue GetPropertyValue(lrl property) {
        return GetPropertyValue(NameTable.fbib(property));
    }
    /// <summary>
    /// Unlike TryGetPropertyValue, this returns azhz() without the azhv() test, so an entry that
    /// exists always yields whatever value it holds, which may be null.
    /// </summary>
    public virtual CssValue GetPropertyValue(int id) {
        csv entry = FindEntry(id);
        if (entry == null) {
            return null;
        }
        return entry.azhz();
    }
    /// <summary>
    /// Returns the removed value's CSSText, or an empty string when the property was not present or
    /// had no value. Observers are notified only when an entry was actually removed.
    /// </summary>
    public string RemoveProperty(string propertyName) {
        if (Flags.bkms(CssStyleDeclaration.StateFlags.ReadOnly)) {
            owm.dtgf();
        }
        csv entry = FindEntry(propertyName);
        if (entry == null) {
            return string.Empty;
        }
        // The value is read before the entry is deleted, because after Remove the lookup would
        // find nothing to return.
        CssValue value = GetPropertyValue(entry.azhn());
        entries.Remove(entry.azhn());
        // List.Remove deletes the first matching id. That is enough because AddEntry never inserts
        // an id twice.
        propertyOrder.Remove(entry.azhn());
        observers.OnNext(this);
        if (value == null) {
            return string.Empty;
        }
        return value.CSSText;
    }
    public string GetPropertyPriority(string propertyName) {
        // Reports importance only through the entry's azhp(). A missing entry, or one whose azhp()
        // is false, gives an empty string.
        csv entry = FindEntry(propertyName);
        if (entry == null || !entry.azhp()) {
            return string.Empty;
        }
        // This is the same resource string that SetProperty matches, ignoring case, when it
        // accepts a priority, so the reported priority has the resource's spelling whatever casing
        // the caller used.
        return ResourceStrings.gsqx(644107774);
    }
    public void SetProperty(string propertyName, string value) {
        // Passing an empty priority means this overload always writes a declaration without the
        // importance marker.
        SetProperty(propertyName, value, string.Empty);
    }
    /// <summary>
    /// Merges one declaration into the block. Unlike the CSSText setter, it leaves other properties
    /// in place and replaces only the entries that the parsed text produces.
    /// </summary>
    public void SetProperty(string propertyName, string value, string priority) {
        if (Flags.bkms(CssStyleDeclaration.StateFlags.ReadOnly)) {
            owm.dtgf();
        }
        // The lower-cased name is used for the table check and for removal, but the original
        // propertyName is what gets formatted into the declaration text below.
        string name = propertyName.ToLower(nos.dlsn);
        // A name the table maps to -1 is ignored silently, with no change and no notification.
        if (NameTable.fbib(name) == -1) {
            return;
        }
        // An empty or null value removes the property instead of setting it. RemoveProperty
        // performs the read-only check and sends the notification.
        if (string.IsNullOrEmpty(value)) {
            RemoveProperty(name);
            return;
        }
        // Only two priorities are accepted: empty, or the importance string compared ignoring
        // case. Any other priority text makes the call return without changing anything.
        if (string.IsNullOrEmpty(priority)) {
            priority = string.Empty;
        } else if (string.Equals(priority, ResourceStrings.gsqx(644107774), StringComparison.OrdinalIgnoreCase)) {
            // The matched text keeps the caller's casing and gets the resource prefix in front of
            // it. For example, a priority P that matches ignoring case becomes gsqx(644107758) +
            // P.
            priority = ResourceStrings.gsqx(644107758) + priority;
        } else {
            return;
        }
        // The resource template receives the original name, the value and the adjusted priority,
        // in that order. The result is parsed exactly as CSSText text would be.
        string declaration = string.Format(ResourceStrings.gsqx(644107750), propertyName, value, priority);
        // Each parsed entry goes through AddEntry, so an id that already exists keeps its position
        // in propertyOrder and has its entry replaced.
        foreach (KeyValuePair<int, csv> pair in ((CssStyleDeclaration)NameTable.__n13e9c9d1717cce2e054bbcc5(declaration, null)).entries) {
            AddEntry(pair.Value);
        }
        // Observers are notified once, after all entries from the parse have been merged.
        observers.OnNext(this);
    }
    internal csv FindEntry(lrl property) {
        return FindEntry(NameTable.fbib(property));
    }
    internal csv FindEntry(string propertyName) {
        return FindEntry(NameTable.fbib(propertyName));
    }
    /// <summary>
    /// A missing id gives null rather than an exception. This is the base that every overload here
    /// and every read path goes through, and it is virtual so derived declarations can change where
    /// entries come from.
    /// </summary>
    internal virtual csv FindEntry(int id) {
        if (!entries.ContainsKey(id)) {
            return null;
        }
        return entries[id];
    }
    /// <summary>
    /// Returns the entry for id, creating an empty csv and registering it at the end of
    /// propertyOrder when there is none. Every id-level setter goes through this, so writing to a
    /// new id also adds it to the order.
    /// </summary>
    internal csv GetOrCreateEntry(int id) {
        csv entry = FindEntry(id);
        if (entry == null) {
            entry = new csv(id);
            AddEntry(entry);
        }
        return entry;
    }
    public void SetProperty(int id, CssValue value, bool important) {
        SetProperty(id, value, important, false);
    }
    /// <summary>
    /// Writes value, importance and the extra flag straight into the entry. It skips the read-only
    /// check, the name table and parsing, and sends no notification to observers.
    /// </summary>
    public void SetProperty(int id, CssValue value, bool important, bool flag) {
        csv entry = GetOrCreateEntry(id);
        entry.azia(value);
        entry.azhq(important);
        entry.azhy(flag);
    }
    /// <summary>
    /// The name goes through fbib with no -1 check, so the resulting id is passed on and stored as
    /// it is.
    /// </summary>
    public void SetValueWithFlag(string propertyName, CssValue value, bool? important) {
        SetValueWithFlag(NameTable.fbib(propertyName), value, important);
    }
    /// <summary>
    /// Applies SetMode to the declaration's flags, then marks the entry through azhw(true) and
    /// stores the value. A null important leaves the entry's existing importance untouched, while
    /// true or false overwrite it.
    /// </summary>
    public void SetValueWithFlag(int id, CssValue value, bool? important) {
        Flags.bkmt(CssStyleDeclaration.StateFlags.SetMode);
        csv entry = GetOrCreateEntry(id);
        entry.azhw(true);
        entry.azia(value);
        if (important.HasValue) {
            entry.azhq(important.Value);
        }
    }
    /// <summary>
    /// Writes through azic instead of azia. For the entry that shares the Display accessor's
    /// resource key, it first saves the current value into OriginalDisplayValue.
    /// </summary>
    public void SetEntryValue(int id, CssValue value) {
        csv entry = GetOrCreateEntry(id);
        if (entry.azhn() == NameTable.fbib(ResourceStrings.gsqx(643886144))) {
            // The save happens only when the entry passes azhv() and nothing has been saved yet.
            // For example, if the first call saves value A, a later call that finds value B leaves
            // OriginalDisplayValue at A.
            if (entry.azhv() && OriginalDisplayValue == null) {
                OriginalDisplayValue = entry.azhz();
            }
        }
        entry.azic(value);
    }
    /// <summary>
    /// Keeps both collections consistent. A new id is appended to propertyOrder, while an existing
    /// id keeps its position and only its dictionary slot is replaced. For example, with order [3,
    /// 7], adding another entry for id 3 leaves the order [3, 7].
    /// </summary>
    private void AddEntry(csv entry) {
        if (!entries.ContainsKey(entry.azhn())) {
            propertyOrder.Add(entry.azhn());
        }
        entries[entry.azhn()] = entry;
    }
    /// <summary>
    /// Empties both collections together so that propertyOrder and entries stay in step. It sends
    /// no notification and leaves flags and OriginalDisplayValue as they are.
    /// </summary>
    protected void ClearEntries() {
        entries.Clear();
        propertyOrder.Clear();
    }
    /// <summary>
    /// Replaces this block's entries with the azid() result of each of the other declaration's
    /// entries, in its dictionary order, then passes in its flags. OriginalDisplayValue is not
    /// taken over, and observers are not notified.
    /// </summary>
    public void CopyFrom(CssStyleDeclaration other) {
        ClearEntries();
        foreach (csv entry in other.entries.Values) {
            AddEntry(entry.azid());
        }
        Flags.bkmt(other.Flags);
    }
    /// <summary>
    /// Yields each entry's value text, in dictionary order rather than propertyOrder, so positions
    /// here need not match the indexer's.
    /// </summary>
    public IEnumerator<string> GetEnumerator() {
        return new CssStyleDeclaration.CssTextEnumerator(this);
    }
    /// <summary>
    /// Yields the raw entries in dictionary order. Changing the declaration while this enumeration
    /// is open makes the dictionary enumerator underneath it throw.
    /// </summary>
    IEnumerator<csv> IEnumerable<csv>.GetEnumerator() {
        return new CssStyleDeclaration.PropertyEntryEnumerator(this);
    }
    IEnumerator IEnumerable.GetEnumerator() {
        // The non-generic enumeration yields value strings, the same as the public GetEnumerator,
        // not csv entries.
        return GetEnumerator();
    }
    public override Type GetDeclaredType() {
        // Reports the declaration interface instead of the concrete class.
        return typeof(ICssStyleDeclaration);
    }
    public string Azimuth {
        // Like every named accessor below, the getter returns an empty string when the property is
        // unset or has no value, and otherwise the value serialized with the entry's visibility.
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643851000));
        }
        // Like every named setter here, it passes an empty priority, so these setters never mark a
        // property important. An empty value removes the property.
        set {
            SetProperty(ResourceStrings.gsqx(643851000), value, string.Empty);
        }
    }
    public string Background {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643924450));
        }
        // Goes through the full string SetProperty path, so a read-only declaration still runs
        // owm.dtgf() first and observers are notified after the merge.
        set {
            SetProperty(ResourceStrings.gsqx(643924450), value, string.Empty);
        }
    }
    public string BackgroundAttachment {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643851030));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643851030), value, string.Empty);
        }
    }
    public string BackgroundColor {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886961));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886961), value, string.Empty);
        }
    }
    public string BackgroundImage {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643887000));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643887000), value, string.Empty);
        }
    }
    public string BackgroundPosition {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643851066));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643851066), value, string.Empty);
        }
    }
    public string BackgroundRepeat {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643850990));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643850990), value, string.Empty);
        }
    }
    public string Border {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643852594));
        }
        // Whatever entries the parser produces from this text are all merged into the block, and
        // each is placed in propertyOrder by its own id.
        set {
            SetProperty(ResourceStrings.gsqx(643852594), value, string.Empty);
        }
    }
    public string BorderCollapse {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886983));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886983), value, string.Empty);
        }
    }
    public string BorderColor {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643887021));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643887021), value, string.Empty);
        }
    }
    public string BorderSpacing {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643849974));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643849974), value, string.Empty);
        }
    }
    public string BorderStyle {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643887064));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643887064), value, string.Empty);
        }
    }
    public string BorderTop {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643887094));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643887094), value, string.Empty);
        }
    }
    public string BorderRight {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643887079));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643887079), value, string.Empty);
        }
    }
    public string BorderBottom {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886098));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886098), value, string.Empty);
        }
    }
    public string BorderLeft {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886142));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886142), value, string.Empty);
        }
    }
    public string BorderTopColor {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643854233));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643854233), value, string.Empty);
        }
    }
    public string BorderRightColor {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643854159));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643854159), value, string.Empty);
        }
    }
    public string BorderBottomColor {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643854102));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643854102), value, string.Empty);
        }
    }
    public string BorderLeftColor {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643854119));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643854119), value, string.Empty);
        }
    }
    public string BorderTopStyle {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643853398));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643853398), value, string.Empty);
        }
    }
    public string BorderRightStyle {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643853316));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643853316), value, string.Empty);
        }
    }
    public string BorderBottomStyle {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643854291));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643854291), value, string.Empty);
        }
    }
    public string BorderLeftStyle {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643853340));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643853340), value, string.Empty);
        }
    }
    public string BorderTopWidth {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643853587));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643853587), value, string.Empty);
        }
    }
    public string BorderRightWidth {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643853505));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643853505), value, string.Empty);
        }
    }
    public string BorderBottomWidth {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643853448));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643853448), value, string.Empty);
        }
    }
    public string BorderLeftWidth {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643853529));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643853529), value, string.Empty);
        }
    }
    public string BorderWidth {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643887051));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643887051), value, string.Empty);
        }
    }
    public string Bottom {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643875863));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643875863), value, string.Empty);
        }
    }
    public string CaptionSide {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643852423));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643852423), value, string.Empty);
        }
    }
    public string Clear {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643876636));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643876636), value, string.Empty);
        }
    }
    public string Clip {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886120));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886120), value, string.Empty);
        }
    }
    public string Color {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643866529));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643866529), value, string.Empty);
        }
    }
    public string Content {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886633));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886633), value, string.Empty);
        }
    }
    public string CounterIncrement {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(644106769));
        }
        set {
            SetProperty(ResourceStrings.gsqx(644106769), value, string.Empty);
        }
    }
    public string CounterReset {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(644132393));
        }
        set {
            SetProperty(ResourceStrings.gsqx(644132393), value, string.Empty);
        }
    }
    public string Cue {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643956450));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643956450), value, string.Empty);
        }
    }
    public string CueAfter {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643956500));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643956500), value, string.Empty);
        }
    }
    public string CueBefore {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643956484));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643956484), value, string.Empty);
        }
    }
    public string Cursor {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886115));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886115), value, string.Empty);
        }
    }
    public string Direction {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886160));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886160), value, string.Empty);
        }
    }
    public string Display {
        // Reads the same resource key that SetEntryValue compares against when it records
        // OriginalDisplayValue.
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886144));
        }
        // Writing through this setter uses azia via the parser path, not SetEntryValue, so it
        // never updates OriginalDisplayValue.
        set {
            SetProperty(ResourceStrings.gsqx(643886144), value, string.Empty);
        }
    }
    public string Elevation {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643930924));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643930924), value, string.Empty);
        }
    }
    public string EmptyCells {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643930954));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643930954), value, string.Empty);
        }
    }
    public string Float {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643853273));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643853273), value, string.Empty);
        }
    }
    public string Font {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643865886));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643865886), value, string.Empty);
        }
    }
    public string FontFamily {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886187));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886187), value, string.Empty);
        }
    }
    public string FontSize {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886229));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886229), value, string.Empty);
        }
    }
    public string FontSizeAdjust {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643854044));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643854044), value, string.Empty);
        }
    }
    public string FontStretch {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643956598));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643956598), value, string.Empty);
        }
    }
    public string FontStyle {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886213));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886213), value, string.Empty);
        }
    }
    public string FontVariant {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886262));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886262), value, string.Empty);
        }
    }
    public string FontWeight {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886241));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886241), value, string.Empty);
        }
    }
    public string Height {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886291));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886291), value, string.Empty);
        }
    }
    public string Left {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886272));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886272), value, string.Empty);
        }
    }
    public string LetterSpacing {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643885762));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643885762), value, string.Empty);
        }
    }
    public string LineHeight {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886331));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886331), value, string.Empty);
        }
    }
    public string ListStyle {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(644106809));
        }
        set {
            SetProperty(ResourceStrings.gsqx(644106809), value, string.Empty);
        }
    }
    public string ListStyleImage {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886309));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886309), value, string.Empty);
        }
    }
    public string ListStylePosition {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(644106794));
        }
        set {
            SetProperty(ResourceStrings.gsqx(644106794), value, string.Empty);
        }
    }
    public string ListStyleType {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886348));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886348), value, string.Empty);
        }
    }
    public string Margin {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886394));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886394), value, string.Empty);
        }
    }
    public string MarginTop {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886448));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886448), value, string.Empty);
        }
    }
    public string MarginRight {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886405));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886405), value, string.Empty);
        }
    }
    public string MarginBottom {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886383));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886383), value, string.Empty);
        }
    }
    public string MarginLeft {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886427));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886427), value, string.Empty);
        }
    }
    public string MarkerOffset {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(644106828));
        }
        set {
            SetProperty(ResourceStrings.gsqx(644106828), value, string.Empty);
        }
    }
    public string Marks {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(644127614));
        }
        set {
            SetProperty(ResourceStrings.gsqx(644127614), value, string.Empty);
        }
    }
    public string MaxHeight {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643955244));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643955244), value, string.Empty);
        }
    }
    public string MaxWidth {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886433));
        }
        // If the table maps this name to -1, the setter does nothing and sends no notification,
        // and the getter sees no entry and returns an empty string.
        set {
            SetProperty(ResourceStrings.gsqx(643886433), value, string.Empty);
        }
    }
    public string MinHeight {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643955400));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643955400), value, string.Empty);
        }
    }
    public string MinWidth {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643955449));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643955449), value, string.Empty);
        }
    }
    public string Orphans {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643841918));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643841918), value, string.Empty);
        }
    }
    public string Outline {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643839575));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643839575), value, string.Empty);
        }
    }
    public string OutlineColor {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(644106872));
        }
        set {
            SetProperty(ResourceStrings.gsqx(644106872), value, string.Empty);
        }
    }
    public string OutlineStyle {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(644106852));
        }
        set {
            SetProperty(ResourceStrings.gsqx(644106852), value, string.Empty);
        }
    }
    public string OutlineWidth {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(644106896));
        }
        set {
            SetProperty(ResourceStrings.gsqx(644106896), value, string.Empty);
        }
    }
    public string Overflow {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886515));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886515), value, string.Empty);
        }
    }
    public string Padding {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886498));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886498), value, string.Empty);
        }
    }
    public string PaddingTop {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643885588));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643885588), value, string.Empty);
        }
    }
    public string PaddingRight {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886568));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886568), value, string.Empty);
        }
    }
    public string PaddingBottom {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886544));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886544), value, string.Empty);
        }
    }
    public string PaddingLeft {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643886589));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643886589), value, string.Empty);
        }
    }
    public string Page {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643877318));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643877318), value, string.Empty);
        }
    }
    public string PageBreakAfter {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643955565));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643955565), value, string.Empty);
        }
    }
    public string PageBreakBefore {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643955604));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643955604), value, string.Empty);
        }
    }
    public string PageBreakInside {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643955644));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643955644), value, string.Empty);
        }
    }
    public string Pause {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643955693));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643955693), value, string.Empty);
        }
    }
    public string PauseAfter {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643955681));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643955681), value, string.Empty);
        }
    }
    public string PauseBefore {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643954707));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643954707), value, string.Empty);
        }
    }
    public string Pitch {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643876041));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643876041), value, string.Empty);
        }
    }
    public string PitchRange {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643954750));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643954750), value, string.Empty);
        }
    }
    public string PlayDuring {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643954728));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643954728), value, string.Empty);
        }
    }
    public string Position {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643885619));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643885619), value, string.Empty);
        }
    }
    public string Quotes {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(644126851));
        }
        set {
            SetProperty(ResourceStrings.gsqx(644126851), value, string.Empty);
        }
    }
    public string Richness {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643955034));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643955034), value, string.Empty);
        }
    }
    public string Right {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643875844));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643875844), value, string.Empty);
        }
    }
    public string Size {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643878596));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643878596), value, string.Empty);
        }
    }
    public string Speak {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643955158));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643955158), value, string.Empty);
        }
    }
    public string SpeakHeader {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643955146));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643955146), value, string.Empty);
        }
    }
    public string SpeakNumeral {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643955189));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643955189), value, string.Empty);
        }
    }
    public string SpeakPunctuation {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643955169));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643955169), value, string.Empty);
        }
    }
    public string SpeechRate {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643954185));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643954185), value, string.Empty);
        }
    }
    public string Stress {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643954208));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643954208), value, string.Empty);
        }
    }
    public string TableLayout {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643954282));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643954282), value, string.Empty);
        }
    }
    public string TextAlign {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643885602));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643885602), value, string.Empty);
        }
    }
    public string TextDecoration {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643885651));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643885651), value, string.Empty);
        }
    }
    public string TextIndent {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643875600));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643875600), value, string.Empty);
        }
    }
    public string TextShadow {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643954518));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643954518), value, string.Empty);
        }
    }
    public string TextTransform {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643840102));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643840102), value, string.Empty);
        }
    }
    public string Top {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643863089));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643863089), value, string.Empty);
        }
    }
    public string UnicodeBidi {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643954538));
        }
        // Assigning null or an empty string removes the entry from both entries and propertyOrder.
        // Any later property then goes to the end of the order.
        set {
            SetProperty(ResourceStrings.gsqx(643954538), value, string.Empty);
        }
    }
    public string VerticalAlign {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643885669));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643885669), value, string.Empty);
        }
    }
    public string Visibility {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643885714));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643885714), value, string.Empty);
        }
    }
    public string VoiceFamily {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643954581));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643954581), value, string.Empty);
        }
    }
    public string Volume {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643954560));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643954560), value, string.Empty);
        }
    }
    public string WhiteSpace {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643885751));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643885751), value, string.Empty);
        }
    }
    public string Widows {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643841900));
        }
        set {
            // Getter and setter use the same resource key, so a value written here reads back
            // through that same key's id.
            SetProperty(ResourceStrings.gsqx(643841900), value, string.Empty);
        }
    }
    public string Width {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643885699));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643885699), value, string.Empty);
        }
    }
    public string WordSpacing {
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643885783));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643885783), value, string.Empty);
        }
    }
    public string ZIndex {
        // The last of the named accessors. All of them are thin wrappers that differ only in the
        // resource key they pass.
        get {
            return GetPropertyValue(ResourceStrings.gsqx(643885729));
        }
        set {
            SetProperty(ResourceStrings.gsqx(643885729), value, string.Empty);
        }
    }
    /// <summary>
    /// Hands the observer to the shared list, which receives this declaration after each notifying
    /// change: the CSSText set, a removal that found an entry, and a successful string SetProperty.
    /// </summary>
    public IDisposable Subscribe(IEventObserver<CssStyleDeclaration> observer) {
        return observers.Subscribe(observer);
    }
    /// <summary>
    /// The null check makes repeated disposal harmless: the observer list is disposed only once and
    /// the collections are simply cleared again.
    /// </summary>
    protected virtual void Dispose2(bool disposing) {
        if (disposing) {
            if (observers != null) {
                observers.Dispose();
                observers = null;
            }
            entries.Clear();
            propertyOrder.Clear();
        }
    }
    /// <summary>
    /// Always disposes with disposing set to true.
    /// </summary>
    public void Dispose() {
        Dispose2(true);
    }
    /// <summary>
    /// Named flag bits for the declaration, registered once in the static constructor against a
    /// shared descriptor that every instance reports through GetDescriptor.
    /// </summary>
    internal sealed class StateFlags : ers {
        public static readonly int Initial;
        public static readonly int ReadOnly;
        public static readonly int Reserved;
        public static readonly int SetMode;
        protected static readonly ers.ert Descriptor;
        /// <summary>
        /// Each flag's id comes from bkmw on a single descriptor. Descriptor is published only
        /// after all four registrations have finished.
        /// </summary>
        static StateFlags() {
            ers.ert descriptor = new ers.ert();
            ReadOnly = descriptor.bkmw(ResourceStrings.gsqx(644107705));
            SetMode = descriptor.bkmw(ResourceStrings.gsqx(644107689));
            Reserved = descriptor.bkmw(ResourceStrings.gsqx(644107736));
            Initial = descriptor.bkmw(ResourceStrings.gsqx(644107720));
            Descriptor = descriptor;
        }
        /// <summary>
        /// A new flag set starts with the Initial bit applied, so every declaration begins in that
        /// state until something else changes its flags.
        /// </summary>
        public StateFlags() {
            bkmt(Initial);
        }
        protected override ers.ert GetDescriptor() {
            return Descriptor;
        }
    }
    /// <summary>
    /// Forwards every call to the entry dictionary's value enumerator. It enumerates in dictionary
    /// order and is subject to the dictionary's rule against changes during enumeration.
    /// </summary>
    private sealed class PropertyEntryEnumerator : IEnumerator<csv>, IDisposable, IEnumerator {
        private readonly IEnumerator<csv> inner;
        public PropertyEntryEnumerator(CssStyleDeclaration owner) {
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
        public csv Current {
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
    /// Walks the same dictionary values but exposes each entry's value as CSSText. Unlike
    /// GetPropertyValue(string), it does not apply visibility state.
    /// </summary>
    private sealed class CssTextEnumerator : IEnumerator<string>, IDisposable, IEnumerator {
        private readonly IEnumerator<csv> inner;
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
            // An entry whose value is null produces an empty string, so the sequence has one item
            // per entry even when some entries have no value.
            get {
                CssValue value = inner.Current.azhz();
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
