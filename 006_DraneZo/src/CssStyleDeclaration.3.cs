/*
 * Holds one CSS declaration block as property entries keyed by integer ids, which the
 * IPropertyRegistry assigns to property names. Text comes in through the CSSText setter or
 * SetProperty. Each hands a string to the registry's parser and merges the parsed declaration's
 * entries into this one. Text goes out through GetPropertyValue and CSSText, both of which use
 * CssSerializer. The entries dictionary and the propertyOrder list change together so the indexer
 * can report names in first-insertion order. The string-based mutators check ReadOnlyFlag and
 * signal subscribers through the shared notifier, while the id-based setters do neither.
 */
using System.Linq;

/// <summary>
/// Offers two enumerable views: as IEnumerable&lt;string&gt; it yields each entry value's CSSText,
/// and as IEnumerable&lt;PropertyEntry&gt; it yields the entries themselves. Both walk the entries
/// dictionary, not propertyOrder.
/// </summary>
internal class CssStyleDeclaration : CssBaseObject, ICssStyleDeclaration2, System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable, ICssStyleDeclaration, System.Collections.Generic.IEnumerable<PropertyEntry>, System.IDisposable, IEventSource<CssStyleDeclaration> {
    /// <summary>
    /// Resolves names and CssValueType keys to ids through gyhw, which returns -1 for an unknown
    /// name, as SetProperty relies on. It also parses declaration text and looks up property
    /// objects by id.
    /// </summary>
    internal readonly IPropertyRegistry Registry;
    /// <summary>
    /// Assigned only by SetEntryValue, and only once while it is still null, so it keeps the first
    /// value captured there.
    /// </summary>
    private CssValue cssValue;
    /// <summary>
    /// Ids in first-insertion order, each at most once. AddEntry appends an id only when the
    /// dictionary lacks it, and every removal path clears both collections together, so the list
    /// and the dictionary hold the same ids.
    /// </summary>
    private readonly System.Collections.Generic.List<int> propertyOrder = new System.Collections.Generic.List<int>();
    /// <summary>
    /// Maps an id to its entry; the key is always the entry's own fdik() value, as AddEntry stores
    /// it.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, PropertyEntry> entries = new System.Collections.Generic.Dictionary<int, PropertyEntry>();
    /// <summary>
    /// Set to null by ReleaseResources, so after Dispose every notifying mutator and Subscribe
    /// would throw NullReferenceException.
    /// </summary>
    private ChangeNotifier<CssStyleDeclaration> notifier = new ChangeNotifier<CssStyleDeclaration>();
    /// <summary>
    /// The field is readonly but the flag set it holds is mutable: SetValueById and CopyFrom change
    /// it in place.
    /// </summary>
    public readonly CssStyleDeclaration.CssFlags Flags = new CssStyleDeclaration.CssFlags();
    internal CssStyleDeclaration(IPropertyRegistry registry) {
        // This call chain on the registry runs before the field is assigned, and its result is
        // discarded.
        registry.gyhr().blyz().ecrw().clqp();
        Registry = registry;
    }
    internal CssValue GetCssValue() {
        return cssValue;
    }

    private void SetCssValue(CssValue value) {
        cssValue = value;
    }

    /// <summary>
    /// Reading serializes the whole declaration through CssSerializer. Writing replaces every entry
    /// with those parsed from the new text.
    /// </summary>
    public string CSSText {
        get {
            return CssSerializer.ghmc((ICssStyleDeclaration2)this);
        }
        set {
            // A read-only declaration throws before anything is cleared, so a rejected write
            // leaves the entries intact.
            if (Flags.dhin(CssStyleDeclaration.CssFlags.ReadOnlyFlag)) {
                ThrowHelper.ThrowError7();
            }
            // Clears both collections first, so a null or empty value leaves the declaration empty
            // rather than unchanged.
            entries.Clear();
            propertyOrder.Clear();
            if (!string.IsNullOrEmpty(value)) {
                // The registry parses the text into a separate declaration, which is cast to this
                // type so its private entries can be read. AddEntry then copies each entry in that
                // dictionary's enumeration order.
                foreach (System.Collections.Generic.KeyValuePair<int, PropertyEntry> pair in ((CssStyleDeclaration)Registry.__n376c76a016905f813cc010bc(value, null)).entries) {
                    AddEntry(pair.Value);
                }
            }
            // Subscribers are notified even when the text was empty and nothing was added.
            notifier.__nfae6c94e46690af4eb96ee1f(this);
        }
    }

    /// <summary>
    /// Counts the dictionary. Because of the invariant kept with propertyOrder, this also bounds
    /// the valid indexer range.
    /// </summary>
    public virtual int Length {
        get {
            return entries.Count;
        }
    }

    /// <summary>
    /// Returns the property name at a position in first-insertion order, or an empty string when
    /// the position is out of range.
    /// </summary>
    public string this[int index] {
        get {
            // For three properties, index 3 fails because 3 - 1 = 2 < 3, and a negative index
            // fails the first test; neither throws.
            if (index < 0 || propertyOrder.Count - 1 < index) {
                return string.Empty;
            }
            int id = propertyOrder[index];
            PropertyEntry entry = FindById(id);
            if (entry == null) {
                return string.Empty;
            }
            // Converts the entry's id back to a name through the registry.
            return Registry.gyhv(entry.fdik());
        }
    }

    /// <summary>
    /// Returns the position of a name in propertyOrder, or -1 when it is empty or not set. A null
    /// name throws on the Length access.
    /// </summary>
    internal int IndexOfName(string name) {
        if (name.Length == 0) {
            return -1;
        }
        int id = Registry.gyhw(name);
        // An unregistered name yields id -1, which is never stored, so IndexOf also returns -1.
        return propertyOrder.IndexOf(id);
    }
    /// <summary>
    /// Always null: this declaration reports no owning rule.
    /// </summary>
    public virtual ICssRule ParentRule {
        get {
            return null;
        }
    }

    /// <summary>
    /// Succeeds only when an entry exists and its fdis() test is true. In every other case value is
    /// null and the result is false.
    /// </summary>
    public bool TryGetValue(int id, out CssValue value) {
        PropertyEntry entry = FindById(id);
        if (entry != null) {
            if (entry.fdis()) {
                value = entry.fdiw();
                return true;
            }
        }
        value = null;
        return false;
    }

    /// <summary>
    /// Same test as TryGetValue, without returning the value.
    /// </summary>
    public bool HasSetValue(int id) {
        PropertyEntry entry = FindById(id);
        return entry != null && entry.fdis();
    }

    /// <summary>
    /// Returns the serialized value of one property, or an empty string when it cannot be produced.
    /// </summary>
    public string GetPropertyValue(string propertyName) {
        int id = Registry.gyhw(propertyName);
        CssValue value = null;
        bool entryFlag = false;
        // When gyhy is true for the id, the registry's property object is cast to
        // IShorthandProperty and builds a value from this declaration. No entry for that id is
        // needed, and entryFlag stays false.
        if (Registry.gyhy(id)) {
            value = ((IShorthandProperty)Registry.gyhx(id)).__n7f5028e3c4bc4482eb51091a(this);
        } else {
            value = GetValueById(id);
            // An id with no entry returns empty here, before fdiq is read, because the indexer on
            // entries would throw for a missing key.
            if (!entries.ContainsKey(id)) {
                return string.Empty;
            }
            entryFlag = entries[id].fdiq();
            // Values that ValueChecks.edfc accepts are reported as empty strings, just like absent
            // ones.
            if (ValueChecks.edfc(value)) {
                return string.Empty;
            }
        }
        if (value == null) {
            return string.Empty;
        }
        // The entry's fdiq() result travels to the serializer through
        // ISectionSettings.SetFirstPageDifferent.
        SerializeOptions options = new SerializeOptions();
        ((ISectionSettings)options).SetFirstPageDifferent(entryFlag);
        return CssSerializer.ghmc(value, (ISectionSettings)options);
    }

    /// <summary>
    /// Returns the stored value unserialized, or null when there is no entry. Unlike
    /// GetPropertyValue, it applies neither the gyhy branch nor the edfc check.
    /// </summary>
    public CssValue GetPropertyCSSValue(string propertyName) {
        return GetValueById(Registry.gyhw(propertyName));
    }

    /// <summary>
    /// Same lookup, but the id comes from a CssValueType key instead of a name.
    /// </summary>
    public CssValue GetValueByKey(CssValueType key) {
        return GetValueById(Registry.gyhw(key));
    }

    /// <summary>
    /// Virtual, so a derived type can change where values are found. The other value readers here
    /// go through it.
    /// </summary>
    public virtual CssValue GetValueById(int id) {
        PropertyEntry entry = FindById(id);
        if (entry == null) {
            return null;
        }
        return entry.fdiw();
    }
    /// <summary>
    /// Removes a property and returns its previous serialized value, or an empty string if it had
    /// none.
    /// </summary>
    public string RemoveProperty(string propertyName) {
        if (Flags.dhin(CssStyleDeclaration.CssFlags.ReadOnlyFlag)) {
            ThrowHelper.ThrowError7();
        }
        int id = Registry.gyhw(propertyName);
        // The old value is read before anything is removed, so the returned text reflects the
        // state before the call.
        CssValue oldValue = GetValueById(id);
        if (Registry.gyhy(id)) {
            // The names are copied into an array before the loop. Each recursive call removes one
            // of them and sends its own notification, so subscribers may hear several times before
            // the final notification below.
            string[] longhands = ((IShorthandProperty)Registry.gyhx(id)).__nc8b26786147df9f536e4b1d1().ToArray();
            for (int i = 0; i < longhands.Length; i++) {
                RemoveProperty(longhands[i]);
            }
        } else {
            PropertyEntry entry = FindByName(propertyName);
            // An unset plain property returns early without notifying anyone.
            if (entry == null) {
                return string.Empty;
            }
            // Both collections are updated together to keep the order invariant described at
            // propertyOrder.
            entries.Remove(entry.fdik());
            propertyOrder.Remove(entry.fdik());
        }
        notifier.__nfae6c94e46690af4eb96ee1f(this);
        if (oldValue == null) {
            return string.Empty;
        }
        return oldValue.CSSText;
    }

    /// <summary>
    /// Returns the priority string from the table when the entry exists and fdim() is true;
    /// otherwise it returns an empty string.
    /// </summary>
    public string GetPropertyPriority(string propertyName) {
        PropertyEntry entry = FindByName(propertyName);
        if (entry == null || !entry.fdim()) {
            return string.Empty;
        }
        return StringTable2.ezih(936413752);
    }

    /// <summary>
    /// Sets a property with no priority.
    /// </summary>
    public void SetProperty(string propertyName, string value) {
        SetProperty(propertyName, value, string.Empty);
    }

    /// <summary>
    /// Sets one property by building declaration text and parsing it, so the value must be valid
    /// text for the registry's parser.
    /// </summary>
    public void SetProperty(string propertyName, string value, string priority) {
        if (Flags.dhin(CssStyleDeclaration.CssFlags.ReadOnlyFlag)) {
            ThrowHelper.ThrowError7();
        }
        // Lowercasing uses the culture in TextResources.ccdy. Only the lowered name is used for
        // the lookup and for removal.
        string lowered = propertyName.ToLower(TextResources.ccdy);
        // Unknown names are ignored silently: nothing changes and no notification is sent.
        if (Registry.gyhw(lowered) == -1) {
            return;
        }
        // A null or empty value removes the property through RemoveProperty, which does its own
        // notification.
        if (string.IsNullOrEmpty(value)) {
            RemoveProperty(lowered);
            return;
        }
        // Only an empty priority or the table's priority string (in any case) is accepted. The
        // latter gets a prefix from another table string, and any other priority makes the whole
        // call return without a change.
        if (string.IsNullOrEmpty(priority)) {
            priority = string.Empty;
        } else if (string.Equals(priority, StringTable2.ezih(936413752), System.StringComparison.OrdinalIgnoreCase)) {
            priority = StringTable2.ezih(936414152) + priority;
        } else {
            return;
        }
        // The text is built from the name as passed in, not the lowered copy, together with the
        // value and the adjusted priority.
        string text = string.Format(StringTable2.ezih(936414144), propertyName, value, priority);
        // TrimEnd with an empty char array trims trailing white space. The parsed entries are
        // merged, not substituted: other properties stay, and ids already present keep their
        // position in propertyOrder.
        foreach (System.Collections.Generic.KeyValuePair<int, PropertyEntry> pair in ((CssStyleDeclaration)Registry.__n376c76a016905f813cc010bc(text.TrimEnd(new char[0]), null)).entries) {
            AddEntry(pair.Value);
        }
        notifier.__nfae6c94e46690af4eb96ee1f(this);
    }
    /// <summary>
    /// Looks up an entry by CssValueType key; null when absent.
    /// </summary>
    internal PropertyEntry FindByKey(CssValueType key) {
        return FindById(Registry.gyhw(key));
    }

    /// <summary>
    /// Looks up an entry by name; an unregistered name gives id -1, which has no entry, so the
    /// result is null.
    /// </summary>
    internal PropertyEntry FindByName(string name) {
        return FindById(Registry.gyhw(name));
    }

    /// <summary>
    /// The single lookup point that all readers use. It returns null rather than throwing for a
    /// missing id.
    /// </summary>
    internal virtual PropertyEntry FindById(int id) {
        if (!entries.ContainsKey(id)) {
            return null;
        }
        return entries[id];
    }

    /// <summary>
    /// Returns the existing entry for an id, or creates one and appends the id to the end of
    /// propertyOrder.
    /// </summary>
    internal PropertyEntry GetOrCreateEntry(int id) {
        PropertyEntry entry = FindById(id);
        if (entry == null) {
            entry = new PropertyEntry(id);
            AddEntry(entry);
        }
        return entry;
    }

    /// <summary>
    /// Equivalent to SetEntryFull with its last flag false.
    /// </summary>
    public void SetEntry(int id, CssValue value, bool important) {
        SetEntryFull(id, value, important, false);
    }

    /// <summary>
    /// Writes the value and both flags onto the entry, creating it if needed. It neither checks
    /// ReadOnlyFlag nor notifies subscribers.
    /// </summary>
    public void SetEntryFull(int id, CssValue value, bool important, bool flag) {
        PropertyEntry entry = GetOrCreateEntry(id);
        entry.fdix(value);
        entry.fdin(important);
        entry.fdiv(flag);
    }

    /// <summary>
    /// Resolves the name to an id and defers to SetValueById.
    /// </summary>
    public void SetValueByName(string name, CssValue value, System.Nullable<bool> important) {
        SetValueById(Registry.gyhw(name), value, important);
    }

    /// <summary>
    /// Marks the declaration with ValueSetFlag, then stores the value on the entry.
    /// </summary>
    public void SetValueById(int id, CssValue value, System.Nullable<bool> important) {
        Flags.dhio(CssStyleDeclaration.CssFlags.ValueSetFlag);
        PropertyEntry entry = GetOrCreateEntry(id);
        // fdit(true) is applied on every call, before the value is stored.
        entry.fdit(true);
        entry.fdix(value);
        // A null important leaves the entry's existing importance untouched. True or false
        // overwrites it.
        if (important.HasValue) {
            entry.fdin(important.Value);
        }
    }

    /// <summary>
    /// Passes a value to the entry's fdiz after an optional capture into cssValue.
    /// </summary>
    public void SetEntryValue(int id, CssValue value) {
        PropertyEntry entry = GetOrCreateEntry(id);
        // Checks whether this entry is the one for the name that the Display property also uses.
        if (entry.fdik() == Registry.gyhw(StringTable2.ezih(936649367))) {
            // The capture happens before fdiz runs, and only while cssValue is null, so at most
            // one value is ever cached.
            if (entry.fdis() && GetCssValue() == null) {
                SetCssValue(entry.fdiw());
            }
        }
        entry.fdiz(value);
    }
    /// <summary>
    /// Inserts or replaces an entry under its own key. For example, adding entries with ids 5, 9
    /// and then 5 again leaves propertyOrder as [5, 9] and the dictionary holding the second entry
    /// for 5.
    /// </summary>
    private void AddEntry(PropertyEntry entry) {
        if (!entries.ContainsKey(entry.fdik())) {
            propertyOrder.Add(entry.fdik());
        }
        entries[entry.fdik()] = entry;
    }
    /// <summary>
    /// Empties both collections without notifying, for use by derived types.
    /// </summary>
    protected void ClearEntries() {
        entries.Clear();
        propertyOrder.Clear();
    }

    /// <summary>
    /// Replaces this declaration's entries with fdja() of each source entry, then merges the source
    /// flags in. It neither checks ReadOnlyFlag nor notifies.
    /// </summary>
    public void CopyFrom(CssStyleDeclaration source) {
        ClearEntries();
        // New order follows the source dictionary's enumeration, not the source's propertyOrder
        // list.
        foreach (PropertyEntry entry in source.entries.Values) {
            AddEntry(entry.fdja());
        }
        // The source flags are applied through dhio, the same call the constructor uses for
        // DefaultFlags.
        Flags.dhio((FlagSet2)source.Flags);
    }
    /// <summary>
    /// Yields CSSText strings, one per entry, as the default enumeration.
    /// </summary>
    public System.Collections.Generic.IEnumerator<string> GetEnumerator() {
        return new CssStyleDeclaration.CssTextEnumerator(this);
    }
    /// <summary>
    /// Yields the live entry objects, so changes made to them affect this declaration.
    /// </summary>
    System.Collections.Generic.IEnumerator<PropertyEntry> System.Collections.Generic.IEnumerable<PropertyEntry>.GetEnumerator() {
        return new CssStyleDeclaration.PropertyValueEnumerator(this);
    }
    /// <summary>
    /// The non-generic enumeration is the string view.
    /// </summary>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }
    /// <summary>
    /// Reports ICssStyleDeclaration2 as this object's interface type.
    /// </summary>
    public override System.Type GetInterfaceType() {
        return typeof(ICssStyleDeclaration2);
    }
    /// <summary>
    /// Each named property below reads through GetPropertyValue and writes through SetProperty with
    /// one fixed name from StringTable2. The setters always pass an empty priority, and a null or
    /// empty value removes the property.
    /// </summary>
    public string Azimuth {
        get {
            return GetPropertyValue(StringTable2.ezih(936684606));
        }
        set {
            SetProperty(StringTable2.ezih(936684606), value, string.Empty);
        }
    }

    /// <summary>
    /// Whether reading gives a computed value or a stored one depends on the registry's gyhy answer
    /// for this name, as described in GetPropertyValue.
    /// </summary>
    public string Background {
        get {
            return GetPropertyValue(StringTable2.ezih(936718532));
        }
        set {
            SetProperty(StringTable2.ezih(936718532), value, string.Empty);
        }
    }

    public string BackgroundAttachment {
        get {
            return GetPropertyValue(StringTable2.ezih(936685008));
        }
        set {
            SetProperty(StringTable2.ezih(936685008), value, string.Empty);
        }
    }

    public string BackgroundColor {
        get {
            return GetPropertyValue(StringTable2.ezih(936649126));
        }
        set {
            SetProperty(StringTable2.ezih(936649126), value, string.Empty);
        }
    }

    public string BackgroundImage {
        get {
            return GetPropertyValue(StringTable2.ezih(936649039));
        }
        set {
            SetProperty(StringTable2.ezih(936649039), value, string.Empty);
        }
    }

    public string BackgroundPosition {
        get {
            return GetPropertyValue(StringTable2.ezih(936685052));
        }
        set {
            SetProperty(StringTable2.ezih(936685052), value, string.Empty);
        }
    }

    public string BackgroundRepeat {
        get {
            return GetPropertyValue(StringTable2.ezih(936685000));
        }
        set {
            SetProperty(StringTable2.ezih(936685000), value, string.Empty);
        }
    }

    /// <summary>
    /// Removing this property also removes every name its property object lists when gyhy is true
    /// for it; see RemoveProperty.
    /// </summary>
    public string Border {
        get {
            return GetPropertyValue(StringTable2.ezih(936683508));
        }
        set {
            SetProperty(StringTable2.ezih(936683508), value, string.Empty);
        }
    }

    public string BorderCollapse {
        get {
            return GetPropertyValue(StringTable2.ezih(936649040));
        }
        set {
            SetProperty(StringTable2.ezih(936649040), value, string.Empty);
        }
    }

    public string BorderColor {
        get {
            return GetPropertyValue(StringTable2.ezih(936649082));
        }
        set {
            SetProperty(StringTable2.ezih(936649082), value, string.Empty);
        }
    }

    public string BorderSpacing {
        get {
            return GetPropertyValue(StringTable2.ezih(936677424));
        }
        set {
            SetProperty(StringTable2.ezih(936677424), value, string.Empty);
        }
    }

    public string BorderStyle {
        get {
            return GetPropertyValue(StringTable2.ezih(936648975));
        }
        set {
            SetProperty(StringTable2.ezih(936648975), value, string.Empty);
        }
    }

    public string BorderTop {
        get {
            return GetPropertyValue(StringTable2.ezih(936648993));
        }
        set {
            SetProperty(StringTable2.ezih(936648993), value, string.Empty);
        }
    }

    public string BorderRight {
        get {
            return GetPropertyValue(StringTable2.ezih(936649008));
        }
        set {
            SetProperty(StringTable2.ezih(936649008), value, string.Empty);
        }
    }

    public string BorderBottom {
        get {
            return GetPropertyValue(StringTable2.ezih(936649413));
        }
        set {
            SetProperty(StringTable2.ezih(936649413), value, string.Empty);
        }
    }

    public string BorderLeft {
        get {
            return GetPropertyValue(StringTable2.ezih(936649449));
        }
        set {
            SetProperty(StringTable2.ezih(936649449), value, string.Empty);
        }
    }

    public string BorderTopColor {
        get {
            return GetPropertyValue(StringTable2.ezih(936681821));
        }
        set {
            SetProperty(StringTable2.ezih(936681821), value, string.Empty);
        }
    }

    public string BorderRightColor {
        get {
            return GetPropertyValue(StringTable2.ezih(936681903));
        }
        set {
            SetProperty(StringTable2.ezih(936681903), value, string.Empty);
        }
    }

    public string BorderBottomColor {
        get {
            return GetPropertyValue(StringTable2.ezih(936681936));
        }
        set {
            SetProperty(StringTable2.ezih(936681936), value, string.Empty);
        }
    }

    public string BorderLeftColor {
        get {
            return GetPropertyValue(StringTable2.ezih(936681863));
        }
        set {
            SetProperty(StringTable2.ezih(936681863), value, string.Empty);
        }
    }

    public string BorderTopStyle {
        get {
            return GetPropertyValue(StringTable2.ezih(936682128));
        }
        set {
            SetProperty(StringTable2.ezih(936682128), value, string.Empty);
        }
    }

    public string BorderRightStyle {
        get {
            return GetPropertyValue(StringTable2.ezih(936682210));
        }
        set {
            SetProperty(StringTable2.ezih(936682210), value, string.Empty);
        }
    }

    public string BorderBottomStyle {
        get {
            return GetPropertyValue(StringTable2.ezih(936681771));
        }
        set {
            SetProperty(StringTable2.ezih(936681771), value, string.Empty);
        }
    }

    public string BorderLeftStyle {
        get {
            return GetPropertyValue(StringTable2.ezih(936682202));
        }
        set {
            SetProperty(StringTable2.ezih(936682202), value, string.Empty);
        }
    }

    public string BorderTopWidth {
        get {
            return GetPropertyValue(StringTable2.ezih(936682475));
        }
        set {
            SetProperty(StringTable2.ezih(936682475), value, string.Empty);
        }
    }

    public string BorderRightWidth {
        get {
            return GetPropertyValue(StringTable2.ezih(936682021));
        }
        set {
            SetProperty(StringTable2.ezih(936682021), value, string.Empty);
        }
    }

    public string BorderBottomWidth {
        get {
            return GetPropertyValue(StringTable2.ezih(936682094));
        }
        set {
            SetProperty(StringTable2.ezih(936682094), value, string.Empty);
        }
    }

    public string BorderLeftWidth {
        get {
            return GetPropertyValue(StringTable2.ezih(936682013));
        }
        set {
            SetProperty(StringTable2.ezih(936682013), value, string.Empty);
        }
    }

    public string BorderWidth {
        get {
            return GetPropertyValue(StringTable2.ezih(936648988));
        }
        set {
            SetProperty(StringTable2.ezih(936648988), value, string.Empty);
        }
    }

    public string Bottom {
        get {
            return GetPropertyValue(StringTable2.ezih(936643264));
        }
        set {
            SetProperty(StringTable2.ezih(936643264), value, string.Empty);
        }
    }

    public string CaptionSide {
        get {
            return GetPropertyValue(StringTable2.ezih(936683111));
        }
        set {
            SetProperty(StringTable2.ezih(936683111), value, string.Empty);
        }
    }

    /// <summary>
    /// This property's name has nothing to do with clearing the entries; it is just another named
    /// CSS property.
    /// </summary>
    public string Clear {
        get {
            return GetPropertyValue(StringTable2.ezih(936643019));
        }
        set {
            SetProperty(StringTable2.ezih(936643019), value, string.Empty);
        }
    }

    public string Clip {
        get {
            return GetPropertyValue(StringTable2.ezih(936649471));
        }
        set {
            SetProperty(StringTable2.ezih(936649471), value, string.Empty);
        }
    }

    public string Color {
        get {
            return GetPropertyValue(StringTable2.ezih(936661366));
        }
        set {
            SetProperty(StringTable2.ezih(936661366), value, string.Empty);
        }
    }

    public string Content {
        get {
            return GetPropertyValue(StringTable2.ezih(936648958));
        }
        set {
            SetProperty(StringTable2.ezih(936648958), value, string.Empty);
        }
    }

    public string CounterIncrement {
        get {
            return GetPropertyValue(StringTable2.ezih(936414165));
        }
        set {
            SetProperty(StringTable2.ezih(936414165), value, string.Empty);
        }
    }

    public string CounterReset {
        get {
            return GetPropertyValue(StringTable2.ezih(936404732));
        }
        set {
            SetProperty(StringTable2.ezih(936404732), value, string.Empty);
        }
    }

    public string Cue {
        get {
            return GetPropertyValue(StringTable2.ezih(936718788));
        }
        set {
            SetProperty(StringTable2.ezih(936718788), value, string.Empty);
        }
    }

    public string CueAfter {
        get {
            return GetPropertyValue(StringTable2.ezih(936718802));
        }
        set {
            SetProperty(StringTable2.ezih(936718802), value, string.Empty);
        }
    }

    public string CueBefore {
        get {
            return GetPropertyValue(StringTable2.ezih(936718818));
        }
        set {
            SetProperty(StringTable2.ezih(936718818), value, string.Empty);
        }
    }

    public string Cursor {
        get {
            return GetPropertyValue(StringTable2.ezih(936649460));
        }
        set {
            SetProperty(StringTable2.ezih(936649460), value, string.Empty);
        }
    }

    public string Direction {
        get {
            return GetPropertyValue(StringTable2.ezih(936649351));
        }
        set {
            SetProperty(StringTable2.ezih(936649351), value, string.Empty);
        }
    }

    /// <summary>
    /// The name read and written here is the same one SetEntryValue compares entry ids against.
    /// </summary>
    public string Display {
        get {
            return GetPropertyValue(StringTable2.ezih(936649367));
        }
        set {
            SetProperty(StringTable2.ezih(936649367), value, string.Empty);
        }
    }

    public string Elevation {
        get {
            return GetPropertyValue(StringTable2.ezih(936727946));
        }
        set {
            SetProperty(StringTable2.ezih(936727946), value, string.Empty);
        }
    }

    public string EmptyCells {
        get {
            return GetPropertyValue(StringTable2.ezih(936727980));
        }
        set {
            SetProperty(StringTable2.ezih(936727980), value, string.Empty);
        }
    }

    public string Float {
        get {
            return GetPropertyValue(StringTable2.ezih(936682781));
        }
        set {
            SetProperty(StringTable2.ezih(936682781), value, string.Empty);
        }
    }

    /// <summary>
    /// Like every named setter, an unknown or unregistered name leaves the declaration unchanged
    /// without any error.
    /// </summary>
    public string Font {
        get {
            return GetPropertyValue(StringTable2.ezih(936661961));
        }
        set {
            SetProperty(StringTable2.ezih(936661961), value, string.Empty);
        }
    }

    public string FontFamily {
        get {
            return GetPropertyValue(StringTable2.ezih(936649404));
        }
        set {
            SetProperty(StringTable2.ezih(936649404), value, string.Empty);
        }
    }

    public string FontSize {
        get {
            return GetPropertyValue(StringTable2.ezih(936649282));
        }
        set {
            SetProperty(StringTable2.ezih(936649282), value, string.Empty);
        }
    }

    public string FontSizeAdjust {
        get {
            return GetPropertyValue(StringTable2.ezih(936681498));
        }
        set {
            SetProperty(StringTable2.ezih(936681498), value, string.Empty);
        }
    }

    public string FontStretch {
        get {
            return GetPropertyValue(StringTable2.ezih(936718768));
        }
        set {
            SetProperty(StringTable2.ezih(936718768), value, string.Empty);
        }
    }

    public string FontStyle {
        get {
            return GetPropertyValue(StringTable2.ezih(936649298));
        }
        set {
            SetProperty(StringTable2.ezih(936649298), value, string.Empty);
        }
    }

    public string FontVariant {
        get {
            return GetPropertyValue(StringTable2.ezih(936649313));
        }
        set {
            SetProperty(StringTable2.ezih(936649313), value, string.Empty);
        }
    }

    public string FontWeight {
        get {
            return GetPropertyValue(StringTable2.ezih(936649334));
        }
        set {
            SetProperty(StringTable2.ezih(936649334), value, string.Empty);
        }
    }

    public string Height {
        get {
            return GetPropertyValue(StringTable2.ezih(936649220));
        }
        set {
            SetProperty(StringTable2.ezih(936649220), value, string.Empty);
        }
    }

    public string Left {
        get {
            return GetPropertyValue(StringTable2.ezih(936649239));
        }
        set {
            SetProperty(StringTable2.ezih(936649239), value, string.Empty);
        }
    }

    public string LetterSpacing {
        get {
            return GetPropertyValue(StringTable2.ezih(936649749));
        }
        set {
            SetProperty(StringTable2.ezih(936649749), value, string.Empty);
        }
    }

    public string LineHeight {
        get {
            return GetPropertyValue(StringTable2.ezih(936649260));
        }
        set {
            SetProperty(StringTable2.ezih(936649260), value, string.Empty);
        }
    }

    public string ListStyle {
        get {
            return GetPropertyValue(StringTable2.ezih(936414205));
        }
        set {
            SetProperty(StringTable2.ezih(936414205), value, string.Empty);
        }
    }

    public string ListStyleImage {
        get {
            return GetPropertyValue(StringTable2.ezih(936649266));
        }
        set {
            SetProperty(StringTable2.ezih(936649266), value, string.Empty);
        }
    }

    public string ListStylePosition {
        get {
            return GetPropertyValue(StringTable2.ezih(936414092));
        }
        set {
            SetProperty(StringTable2.ezih(936414092), value, string.Empty);
        }
    }

    public string ListStyleType {
        get {
            return GetPropertyValue(StringTable2.ezih(936649691));
        }
        set {
            SetProperty(StringTable2.ezih(936649691), value, string.Empty);
        }
    }

    public string Margin {
        get {
            return GetPropertyValue(StringTable2.ezih(936649709));
        }
        set {
            SetProperty(StringTable2.ezih(936649709), value, string.Empty);
        }
    }

    public string MarginTop {
        get {
            return GetPropertyValue(StringTable2.ezih(936649639));
        }
        set {
            SetProperty(StringTable2.ezih(936649639), value, string.Empty);
        }
    }

    public string MarginRight {
        get {
            return GetPropertyValue(StringTable2.ezih(936649618));
        }
        set {
            SetProperty(StringTable2.ezih(936649618), value, string.Empty);
        }
    }

    public string MarginBottom {
        get {
            return GetPropertyValue(StringTable2.ezih(936649720));
        }
        set {
            SetProperty(StringTable2.ezih(936649720), value, string.Empty);
        }
    }

    public string MarginLeft {
        get {
            return GetPropertyValue(StringTable2.ezih(936649612));
        }
        set {
            SetProperty(StringTable2.ezih(936649612), value, string.Empty);
        }
    }

    public string MarkerOffset {
        get {
            return GetPropertyValue(StringTable2.ezih(936414122));
        }
        set {
            SetProperty(StringTable2.ezih(936414122), value, string.Empty);
        }
    }

    public string Marks {
        get {
            return GetPropertyValue(StringTable2.ezih(936401695));
        }
        set {
            SetProperty(StringTable2.ezih(936401695), value, string.Empty);
        }
    }

    public string MaxHeight {
        get {
            return GetPropertyValue(StringTable2.ezih(936719498));
        }
        set {
            SetProperty(StringTable2.ezih(936719498), value, string.Empty);
        }
    }

    public string MaxWidth {
        get {
            return GetPropertyValue(StringTable2.ezih(936649654));
        }
        set {
            SetProperty(StringTable2.ezih(936649654), value, string.Empty);
        }
    }

    public string MinHeight {
        get {
            return GetPropertyValue(StringTable2.ezih(936719406));
        }
        set {
            SetProperty(StringTable2.ezih(936719406), value, string.Empty);
        }
    }

    public string MinWidth {
        get {
            return GetPropertyValue(StringTable2.ezih(936719421));
        }
        set {
            SetProperty(StringTable2.ezih(936719421), value, string.Empty);
        }
    }

    public string Orphans {
        get {
            return GetPropertyValue(StringTable2.ezih(936702377));
        }
        set {
            SetProperty(StringTable2.ezih(936702377), value, string.Empty);
        }
    }

    public string Outline {
        get {
            return GetPropertyValue(StringTable2.ezih(936704128));
        }
        set {
            SetProperty(StringTable2.ezih(936704128), value, string.Empty);
        }
    }

    public string OutlineColor {
        get {
            return GetPropertyValue(StringTable2.ezih(936414142));
        }
        set {
            SetProperty(StringTable2.ezih(936414142), value, string.Empty);
        }
    }

    public string OutlineStyle {
        get {
            return GetPropertyValue(StringTable2.ezih(936414018));
        }
        set {
            SetProperty(StringTable2.ezih(936414018), value, string.Empty);
        }
    }

    public string OutlineWidth {
        get {
            return GetPropertyValue(StringTable2.ezih(936414038));
        }
        set {
            SetProperty(StringTable2.ezih(936414038), value, string.Empty);
        }
    }

    public string Overflow {
        get {
            return GetPropertyValue(StringTable2.ezih(936649572));
        }
        set {
            SetProperty(StringTable2.ezih(936649572), value, string.Empty);
        }
    }

    public string Padding {
        get {
            return GetPropertyValue(StringTable2.ezih(936649589));
        }
        set {
            SetProperty(StringTable2.ezih(936649589), value, string.Empty);
        }
    }

    public string PaddingTop {
        get {
            return GetPropertyValue(StringTable2.ezih(936649923));
        }
        set {
            SetProperty(StringTable2.ezih(936649923), value, string.Empty);
        }
    }

    public string PaddingRight {
        get {
            return GetPropertyValue(StringTable2.ezih(936649535));
        }
        set {
            SetProperty(StringTable2.ezih(936649535), value, string.Empty);
        }
    }

    public string PaddingBottom {
        get {
            return GetPropertyValue(StringTable2.ezih(936649479));
        }
        set {
            SetProperty(StringTable2.ezih(936649479), value, string.Empty);
        }
    }

    public string PaddingLeft {
        get {
            return GetPropertyValue(StringTable2.ezih(936649514));
        }
        set {
            SetProperty(StringTable2.ezih(936649514), value, string.Empty);
        }
    }

    /// <summary>
    /// An invalid priority can't reach SetProperty from these setters, since they always pass an
    /// empty string.
    /// </summary>
    public string Page {
        get {
            return GetPropertyValue(StringTable2.ezih(936642321));
        }
        set {
            SetProperty(StringTable2.ezih(936642321), value, string.Empty);
        }
    }

    public string PageBreakAfter {
        get {
            return GetPropertyValue(StringTable2.ezih(936719689));
        }
        set {
            SetProperty(StringTable2.ezih(936719689), value, string.Empty);
        }
    }

    public string PageBreakBefore {
        get {
            return GetPropertyValue(StringTable2.ezih(936719698));
        }
        set {
            SetProperty(StringTable2.ezih(936719698), value, string.Empty);
        }
    }

    public string PageBreakInside {
        get {
            return GetPropertyValue(StringTable2.ezih(936719738));
        }
        set {
            SetProperty(StringTable2.ezih(936719738), value, string.Empty);
        }
    }

    public string Pause {
        get {
            return GetPropertyValue(StringTable2.ezih(936720073));
        }
        set {
            SetProperty(StringTable2.ezih(936720073), value, string.Empty);
        }
    }

    public string PauseAfter {
        get {
            return GetPropertyValue(StringTable2.ezih(936720069));
        }
        set {
            SetProperty(StringTable2.ezih(936720069), value, string.Empty);
        }
    }

    public string PauseBefore {
        get {
            return GetPropertyValue(StringTable2.ezih(936720107));
        }
        set {
            SetProperty(StringTable2.ezih(936720107), value, string.Empty);
        }
    }

    public string Pitch {
        get {
            return GetPropertyValue(StringTable2.ezih(936643102));
        }
        set {
            SetProperty(StringTable2.ezih(936643102), value, string.Empty);
        }
    }

    public string PitchRange {
        get {
            return GetPropertyValue(StringTable2.ezih(936720120));
        }
        set {
            SetProperty(StringTable2.ezih(936720120), value, string.Empty);
        }
    }

    public string PlayDuring {
        get {
            return GetPropertyValue(StringTable2.ezih(936720014));
        }
        set {
            SetProperty(StringTable2.ezih(936720014), value, string.Empty);
        }
    }

    public string Position {
        get {
            return GetPropertyValue(StringTable2.ezih(936649956));
        }
        set {
            SetProperty(StringTable2.ezih(936649956), value, string.Empty);
        }
    }

    public string Quotes {
        get {
            return GetPropertyValue(StringTable2.ezih(936402394));
        }
        set {
            SetProperty(StringTable2.ezih(936402394), value, string.Empty);
        }
    }

    public string Richness {
        get {
            return GetPropertyValue(StringTable2.ezih(936720284));
        }
        set {
            SetProperty(StringTable2.ezih(936720284), value, string.Empty);
        }
    }

    public string Right {
        get {
            return GetPropertyValue(StringTable2.ezih(936643283));
        }
        set {
            SetProperty(StringTable2.ezih(936643283), value, string.Empty);
        }
    }

    public string Size {
        get {
            return GetPropertyValue(StringTable2.ezih(936640531));
        }
        set {
            SetProperty(StringTable2.ezih(936640531), value, string.Empty);
        }
    }

    public string Speak {
        get {
            return GetPropertyValue(StringTable2.ezih(936720144));
        }
        set {
            SetProperty(StringTable2.ezih(936720144), value, string.Empty);
        }
    }

    public string SpeakHeader {
        get {
            return GetPropertyValue(StringTable2.ezih(936720172));
        }
        set {
            SetProperty(StringTable2.ezih(936720172), value, string.Empty);
        }
    }

    public string SpeakNumeral {
        get {
            return GetPropertyValue(StringTable2.ezih(936720177));
        }
        set {
            SetProperty(StringTable2.ezih(936720177), value, string.Empty);
        }
    }

    public string SpeakPunctuation {
        get {
            return GetPropertyValue(StringTable2.ezih(936720581));
        }
        set {
            SetProperty(StringTable2.ezih(936720581), value, string.Empty);
        }
    }

    public string SpeechRate {
        get {
            return GetPropertyValue(StringTable2.ezih(936720621));
        }
        set {
            SetProperty(StringTable2.ezih(936720621), value, string.Empty);
        }
    }

    public string Stress {
        get {
            return GetPropertyValue(StringTable2.ezih(936720518));
        }
        set {
            SetProperty(StringTable2.ezih(936720518), value, string.Empty);
        }
    }

    public string TableLayout {
        get {
            return GetPropertyValue(StringTable2.ezih(936720460));
        }
        set {
            SetProperty(StringTable2.ezih(936720460), value, string.Empty);
        }
    }

    public string TextAlign {
        get {
            return GetPropertyValue(StringTable2.ezih(936649973));
        }
        set {
            SetProperty(StringTable2.ezih(936649973), value, string.Empty);
        }
    }

    public string TextDecoration {
        get {
            return GetPropertyValue(StringTable2.ezih(936649860));
        }
        set {
            SetProperty(StringTable2.ezih(936649860), value, string.Empty);
        }
    }

    public string TextIndent {
        get {
            return GetPropertyValue(StringTable2.ezih(936644039));
        }
        set {
            SetProperty(StringTable2.ezih(936644039), value, string.Empty);
        }
    }

    public string TextShadow {
        get {
            return GetPropertyValue(StringTable2.ezih(936720784));
        }
        set {
            SetProperty(StringTable2.ezih(936720784), value, string.Empty);
        }
    }

    public string TextTransform {
        get {
            return GetPropertyValue(StringTable2.ezih(936703665));
        }
        set {
            SetProperty(StringTable2.ezih(936703665), value, string.Empty);
        }
    }

    public string Top {
        get {
            return GetPropertyValue(StringTable2.ezih(936664294));
        }
        set {
            SetProperty(StringTable2.ezih(936664294), value, string.Empty);
        }
    }

    public string UnicodeBidi {
        get {
            return GetPropertyValue(StringTable2.ezih(936720716));
        }
        set {
            SetProperty(StringTable2.ezih(936720716), value, string.Empty);
        }
    }

    public string VerticalAlign {
        get {
            return GetPropertyValue(StringTable2.ezih(936649906));
        }
        set {
            SetProperty(StringTable2.ezih(936649906), value, string.Empty);
        }
    }

    public string Visibility {
        get {
            return GetPropertyValue(StringTable2.ezih(936649797));
        }
        set {
            SetProperty(StringTable2.ezih(936649797), value, string.Empty);
        }
    }

    public string VoiceFamily {
        get {
            return GetPropertyValue(StringTable2.ezih(936720721));
        }
        set {
            SetProperty(StringTable2.ezih(936720721), value, string.Empty);
        }
    }

    public string Volume {
        get {
            return GetPropertyValue(StringTable2.ezih(936720742));
        }
        set {
            SetProperty(StringTable2.ezih(936720742), value, string.Empty);
        }
    }

    public string WhiteSpace {
        get {
            return GetPropertyValue(StringTable2.ezih(936649824));
        }
        set {
            SetProperty(StringTable2.ezih(936649824), value, string.Empty);
        }
    }

    public string Widows {
        get {
            return GetPropertyValue(StringTable2.ezih(936702395));
        }
        set {
            SetProperty(StringTable2.ezih(936702395), value, string.Empty);
        }
    }

    public string Width {
        get {
            return GetPropertyValue(StringTable2.ezih(936649812));
        }
        set {
            SetProperty(StringTable2.ezih(936649812), value, string.Empty);
        }
    }

    public string WordSpacing {
        get {
            return GetPropertyValue(StringTable2.ezih(936649728));
        }
        set {
            SetProperty(StringTable2.ezih(936649728), value, string.Empty);
        }
    }

    /// <summary>
    /// Values go through the registry's parser, so text it rejects may add no entry even though
    /// subscribers are still notified.
    /// </summary>
    public string ZIndex {
        get {
            return GetPropertyValue(StringTable2.ezih(936649846));
        }
        set {
            SetProperty(StringTable2.ezih(936649846), value, string.Empty);
        }
    }

    /// <summary>
    /// The three grid properties follow the same pattern and depend on the registry recognising
    /// their names.
    /// </summary>
    public string GridTemplateColumns {
        get {
            return GetPropertyValue(StringTable2.ezih(936414074));
        }
        set {
            SetProperty(StringTable2.ezih(936414074), value, string.Empty);
        }
    }

    public string GridTemplateRows {
        get {
            return GetPropertyValue(StringTable2.ezih(936413958));
        }
        set {
            SetProperty(StringTable2.ezih(936413958), value, string.Empty);
        }
    }
    public string GridTemplateAreas {
        get {
            return GetPropertyValue(StringTable2.ezih(936413997));
        }
        set {
            SetProperty(StringTable2.ezih(936413997), value, string.Empty);
        }
    }
    /// <summary>
    /// Registers an observer that the mutators signal with this declaration. The returned handle
    /// comes from the notifier. Must not be called after Dispose.
    /// </summary>
    public System.IDisposable Subscribe(System.IObserver<CssStyleDeclaration> observer) {
        return notifier.__n95b37f9953194760f2b9fba3(observer);
    }
    /// <summary>
    /// With disposing false nothing is released. The null check keeps a second Dispose from
    /// touching the notifier again, while the collections are simply cleared again.
    /// </summary>
    protected virtual void ReleaseResources(bool disposing) {
        if (disposing) {
            if (notifier != null) {
                notifier.Dispose();
                notifier = null;
            }
            entries.Clear();
            propertyOrder.Clear();
        }
    }

    /// <summary>
    /// Releases the notifier and empties the entries. The object should not be mutated afterwards,
    /// because the notifying paths would find notifier null.
    /// </summary>
    public void Dispose() {
        ReleaseResources(true);
    }

    /// <summary>
    /// Flag set with four named flags registered once in a table shared by all instances.
    /// </summary>
    internal sealed class CssFlags : FlagSet2
    {
        public static readonly int DefaultFlags;
        public static readonly int ReadOnlyFlag;
        public static readonly int ChangedFlag;
        public static readonly int ValueSetFlag;
        /// <summary>
        /// Built in the static constructor and returned by GetFlagTable, so every instance
        /// interprets flag values against the same table.
        /// </summary>
        protected static readonly FlagSet2.FlagTable FlagTable;

        static CssFlags()
        {
            // Each flag value is whatever dhir returns when its name is registered. The
            // registration order here is the order the table receives them.
            FlagSet2.FlagTable table = new FlagSet2.FlagTable();
            ReadOnlyFlag = table.dhir(StringTable2.ezih(936413821));
            ValueSetFlag = table.dhir(StringTable2.ezih(936413709));
            ChangedFlag = table.dhir(StringTable2.ezih(936413726));
            DefaultFlags = table.dhir(StringTable2.ezih(936413742));
            FlagTable = table;
        }

        /// <summary>
        /// Each new flag set starts with DefaultFlags applied.
        /// </summary>
        public CssFlags()
        {
            this.dhio(DefaultFlags);
        }

        /// <summary>
        /// Supplies the shared table to the FlagSet2 base class.
        /// </summary>
        protected override FlagSet2.FlagTable GetFlagTable()
        {
            return FlagTable;
        }
    }
    /// <summary>
    /// Wraps the dictionary's value enumerator. Changing the declaration while enumerating makes
    /// the next MoveNext throw InvalidOperationException, as Dictionary enumerators do.
    /// </summary>
    private sealed class PropertyValueEnumerator : System.Collections.Generic.IEnumerator<PropertyEntry>, System.IDisposable, System.Collections.IEnumerator {
        private readonly System.Collections.Generic.IEnumerator<PropertyEntry> inner;
        public PropertyValueEnumerator(CssStyleDeclaration declaration) {
            inner = declaration.entries.Values.GetEnumerator();
        }
        public void Dispose() {
            inner.Dispose();
        }

        public bool MoveNext() {
            return inner.MoveNext();
        }

        /// <summary>
        /// Forwards Reset to the dictionary enumerator, which restarts from the first value.
        /// </summary>
        public void Reset() {
            inner.Reset();
        }
        public PropertyEntry Current {
            get {
                return inner.Current;
            }
        }
        object System.Collections.IEnumerator.Current {
            get {
                return Current;
            }
        }
    }
    /// <summary>
    /// Wraps the same dictionary enumerator but turns each entry into text on access, so the same
    /// modification rule applies.
    /// </summary>
    private sealed class CssTextEnumerator : System.Collections.Generic.IEnumerator<string>, System.IDisposable, System.Collections.IEnumerator {
        private readonly System.Collections.Generic.IEnumerator<PropertyEntry> inner;
        public CssTextEnumerator(CssStyleDeclaration declaration) {
            inner = declaration.entries.Values.GetEnumerator();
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
        /// <summary>
        /// Serializes on every read of Current rather than caching, so repeated reads reflect later
        /// changes to the value.
        /// </summary>
        public string Current {
            get {
                CssValue value = inner.Current.fdiw();
                // An entry without a value yields an empty string instead of null, so callers
                // never see null strings.
                if (value == null) {
                    return string.Empty;
                }
                return value.CSSText;
            }
        }
        object System.Collections.IEnumerator.Current {
            get {
                return Current;
            }
        }
    }
}
