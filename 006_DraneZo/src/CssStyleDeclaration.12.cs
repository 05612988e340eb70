/// <summary>
/// Holds one block of style declarations keyed by integer property id, plus a list of ids in
/// first-insertion order so the indexer can return names by position. Text-based entry points
/// (CSSText, SetProperty and the named accessors) format and parse text through
/// Context.ParseDeclaration, merge the parsed declarations and then notify subscribers. Id-based
/// writers such as SetDeclaration, AddParsedDeclaration and SetDeclarationValue edit entries
/// directly without notifying. Reads map names to ids through Context and serialize values back to
/// text. Flags carries per-block state, including the read-only bit that the text-based edits check
/// first.
/// </summary>
internal class CssStyleDeclaration : CssObject, ICssStyleDeclaration, System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable, ICssStyle, System.Collections.Generic.IEnumerable<CssDeclaration>, System.IDisposable, IDeferredSubscriber<CssStyleDeclaration> {
    /// <summary>
    /// Supplies name-to-id mapping, parsing and property names, and every lookup in this class goes
    /// through it. The constructor dereferences it before storing it, so it must not be null.
    /// </summary>
    internal readonly StyleContext Context;
    /// <summary>
    /// Assigned only by SetDeclarationValue. ClearDeclarations, the CSSText setter, CopyFrom and
    /// Dispose2 leave it untouched.
    /// </summary>
    private CssValue originalDisplayValue;
    /// <summary>
    /// Holds one entry per key in declarations, in the order each id was first added.
    /// AddDeclaration, RemoveProperty and the clearing paths keep the two collections in step,
    /// which the positional indexer relies on. Example: after adding ids 5, 9 and 12 and removing
    /// 9, the list is [5, 12] and index 1 names id 12.
    /// </summary>
    private readonly System.Collections.Generic.List<int> propertyOrder = new System.Collections.Generic.List<int>();
    /// <summary>
    /// Owns the declarations by id. A later entry for the same id replaces the earlier one rather
    /// than adding a second.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, CssDeclaration> declarations = new System.Collections.Generic.Dictionary<int, CssDeclaration>();
    /// <summary>
    /// Receives this instance after each text-based change. Dispose2 sets it to null.
    /// </summary>
    private ChangeNotifier<CssStyleDeclaration> notifier = new ChangeNotifier<CssStyleDeclaration>();
    /// <summary>
    /// Starts with DefaultFlags set. CSSText, RemoveProperty and SetProperty test the read-only
    /// bit, and AddParsedDeclaration sets the parsed bit.
    /// </summary>
    public readonly CssStyleDeclaration.DeclarationFlags Flags = new CssStyleDeclaration.DeclarationFlags();
    /// <summary>
    /// Counts each new instance on the document configuration's metrics before storing the context.
    /// </summary>
    internal CssStyleDeclaration(StyleContext context) {
        context.GetDocument().GetConfiguration().Metrics.Increment();
        Context = context;
    }
    /// <summary>
    /// Null until SetDeclarationValue captures a value; only this class can assign it.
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
        get {
            // Serialization of the whole block is delegated to CssSerializer, through the
            // interface view of this object.
            ICssStyleDeclaration style = this;
            return CssSerializer.Serialize(style);
        }
        set {
            // The read-only check runs before anything is cleared, so a read-only block keeps its
            // contents when it throws. Otherwise every existing declaration is discarded, both
            // collections together, and an empty or null value leaves the block empty.
            if (Flags.HasFlag(CssStyleDeclaration.DeclarationFlags.ReadOnlyFlag)) {
                ReadOnlyGuard.ThrowReadOnly();
            }
            declarations.Clear();
            propertyOrder.Clear();
            if (!string.IsNullOrEmpty(value)) {
                // The parser returns its own CssStyleDeclaration. Its entries are merged through
                // AddDeclaration in that object's dictionary order, which sets the new
                // propertyOrder.
                foreach (System.Collections.Generic.KeyValuePair<int, CssDeclaration> entry in ((CssStyleDeclaration)Context.ParseDeclaration(value, null)).declarations) {
                    AddDeclaration(entry.Value);
                }
            }
            // Subscribers are notified even when the text was empty and nothing was parsed.
            notifier.OnNext(this);
        }
    }
    public virtual int Length {
        // Counts dictionary entries, which equals the length of propertyOrder, so valid indexes
        // run from 0 to Length - 1.
        get {
            return declarations.Count;
        }
    }
    public string this[int index] {
        get {
            // Out-of-range indexes, including negatives, yield an empty string rather than
            // throwing. With three properties, both index 3 and index -1 return empty.
            if (index < 0 || propertyOrder.Count - 1 < index) {
                return string.Empty;
            }
            int propertyId = propertyOrder[index];
            CssDeclaration declaration = FindDeclaration(propertyId);
            if (declaration == null) {
                return string.Empty;
            }
            // The name is rebuilt from the declaration's own id through Context. Its spelling is
            // whatever Context returns, not the text a caller originally used.
            return Context.GetPropertyName(declaration.GetPropertyId());
        }
    }
    public virtual ICSSRule ParentRule {
        // Always null here. The member is virtual, so a derived block tied to a rule can return
        // one.
        get {
            return null;
        }
    }
    /// <summary>
    /// Succeeds only when a declaration exists for the id and is marked important. In every other
    /// case, value is null and the result is false.
    /// </summary>
    public bool TryGetImportantValue(int propertyId, out CssValue value) {
        CssDeclaration declaration = FindDeclaration(propertyId);
        if (declaration != null) {
            if (declaration.IsImportant()) {
                value = declaration.GetValue();
                return true;
            }
        }
        value = null;
        return false;
    }
    public bool IsImportant(int propertyId) {
        // Returns false both for an absent property and for one stored without importance.
        // TryGetImportantValue also returns the value.
        CssDeclaration declaration = FindDeclaration(propertyId);
        return declaration != null && declaration.IsImportant();
    }
    public string GetPropertyValue(string propertyName) {
        // When no declaration is stored under the looked-up id, the result is an empty string
        // rather than null.
        int propertyId = Context.GetPropertyId(propertyName);
        CssValue value = GetDeclaration(propertyId);
        if (value == null) {
            return string.Empty;
        }
        CssTextBuilder builder = new CssTextBuilder();
        // The builder takes the stored declaration's serialization options. This direct dictionary
        // read relies on GetDeclaration having found an entry under the same id.
        builder.Configure(declarations[propertyId].GetOptions());
        return CssSerializer.Serialize(value, builder);
    }
    public CssValue GetPropertyCssValue(string propertyName) {
        // Returns the value object rather than its text, or null when the property is unset.
        return GetDeclaration(Context.GetPropertyId(propertyName));
    }
    public CssValue GetDeclaration(Category category) {
        // Resolves the category to an id through Context, then uses the id overload.
        return GetDeclaration(Context.GetPropertyId(category));
    }
    public virtual CssValue GetDeclaration(int propertyId) {
        // Returns the declared value, or null when the id has no entry. Both this method and
        // FindDeclaration are virtual, so derived classes can change where values come from.
        CssDeclaration declaration = FindDeclaration(propertyId);
        if (declaration == null) {
            return null;
        }
        return declaration.GetValue();
    }
    public string RemoveProperty(string propertyName) {
        // A read-only block throws through ReadOnlyGuard before any lookup.
        if (Flags.HasFlag(CssStyleDeclaration.DeclarationFlags.ReadOnlyFlag)) {
            ReadOnlyGuard.ThrowReadOnly();
        }
        CssDeclaration declaration = FindDeclaration(propertyName);
        // An absent property returns an empty string without notifying subscribers.
        if (declaration == null) {
            return string.Empty;
        }
        // The value is read before removal so its text can be returned. A stored declaration whose
        // value is null yields an empty string.
        CssValue value = GetDeclaration(declaration.GetPropertyId());
        declarations.Remove(declaration.GetPropertyId());
        // List.Remove drops only the first match, which is the only one because AddDeclaration
        // appends an id only when the dictionary lacks it.
        propertyOrder.Remove(declaration.GetPropertyId());
        notifier.OnNext(this);
        return value == null ? string.Empty : value.CSSText;
    }
    public string GetPropertyPriority(string propertyName) {
        // Returns a fixed string-table entry when the declaration reports HasPriority, and an
        // empty string otherwise. SetProperty compares incoming priorities against the same entry.
        CssDeclaration declaration = FindDeclaration(propertyName);
        if (declaration == null || !declaration.HasPriority()) {
            return string.Empty;
        }
        return StringTable.Get(1487303601);
    }
    public void SetProperty(string propertyName, string value) {
        // Passes an empty priority, so the value is stored without one.
        SetProperty(propertyName, value, string.Empty);
    }
    /// <summary>
    /// Edits go through the parser instead of writing values directly. The arguments are formatted
    /// into declaration text, parsed, and the results merged, so the parser decides what is
    /// accepted.
    /// </summary>
    public void SetProperty(string propertyName, string value, string priority) {
        if (Flags.HasFlag(CssStyleDeclaration.DeclarationFlags.ReadOnlyFlag)) {
            ReadOnlyGuard.ThrowReadOnly();
        }
        // Lowercasing with the invariant culture affects only the id lookup and the removal path.
        // The formatted text below still uses propertyName as passed.
        string name = propertyName.ToLower(CultureSettings.Invariant);
        // Names that Context maps to -1 are ignored silently: nothing changes and no one is
        // notified.
        if (Context.GetPropertyId(name) == -1) {
            return;
        }
        // An empty or null value means removal, which notifies only if a declaration was actually
        // removed.
        if (string.IsNullOrEmpty(value)) {
            RemoveProperty(name);
            return;
        }
        // Only two priorities are accepted: empty, or the GetPropertyPriority entry compared
        // ignoring case, which is then prefixed with another string-table entry. Any other
        // priority abandons the call with no change and no notification.
        if (string.IsNullOrEmpty(priority)) {
            priority = string.Empty;
        } else if (string.Equals(priority, StringTable.Get(1487303601), System.StringComparison.OrdinalIgnoreCase)) {
            priority = StringTable.Get(1487303553) + priority;
        } else {
            return;
        }
        // The name, value and adjusted priority are substituted into a string-table format to
        // build the text handed to the parser.
        string text = string.Format(StringTable.Get(1487303577), propertyName, value, priority);
        // Parsed entries replace existing ones with the same id but keep their original position
        // in propertyOrder. If the parse yields no entries, nothing changes but subscribers are
        // still notified.
        foreach (System.Collections.Generic.KeyValuePair<int, CssDeclaration> entry in ((CssStyleDeclaration)Context.ParseDeclaration(text, null)).declarations) {
            AddDeclaration(entry.Value);
        }
        notifier.OnNext(this);
    }
    internal CssDeclaration FindDeclaration(Category category) {
        // The category and name overloads both resolve an id through Context and defer to the id
        // overload.
        return FindDeclaration(Context.GetPropertyId(category));
    }
    internal CssDeclaration FindDeclaration(string propertyName) {
        return FindDeclaration(Context.GetPropertyId(propertyName));
    }
    internal virtual CssDeclaration FindDeclaration(int propertyId) {
        // Returns null for an id with no entry instead of throwing.
        if (!declarations.ContainsKey(propertyId)) {
            return null;
        }
        return declarations[propertyId];
    }
    /// <summary>
    /// Creates an empty declaration for an id that has none and adds it, so a first-time id lands
    /// at the end of propertyOrder.
    /// </summary>
    internal CssDeclaration GetOrCreateDeclaration(int propertyId) {
        CssDeclaration declaration = FindDeclaration(propertyId);
        if (declaration == null) {
            declaration = new CssDeclaration(propertyId);
            AddDeclaration(declaration);
        }
        return declaration;
    }
    public void SetDeclaration(int propertyId, CssValue value, bool important) {
        // Passes false for isImplicit.
        SetDeclaration(propertyId, value, important, false);
    }
    /// <summary>
    /// Like the other id-based writers, this skips the read-only check and does not notify
    /// subscribers. All three attributes are overwritten, even on an existing declaration.
    /// </summary>
    public void SetDeclaration(int propertyId, CssValue value, bool important, bool isImplicit) {
        CssDeclaration declaration = GetOrCreateDeclaration(propertyId);
        declaration.SetValue(value);
        declaration.SetImportant(important);
        declaration.SetImplicit(isImplicit);
    }
    public void AddParsedDeclaration(string propertyName, CssValue value, System.Nullable<bool> important) {
        // Resolves the name through Context and uses the id overload.
        AddParsedDeclaration(Context.GetPropertyId(propertyName), value, important);
    }
    public void AddParsedDeclaration(int propertyId, CssValue value, System.Nullable<bool> important) {
        // Marks the whole block as parsed, as well as the single declaration below.
        Flags.Set(CssStyleDeclaration.DeclarationFlags.ParsedFlag);
        CssDeclaration declaration = GetOrCreateDeclaration(propertyId);
        declaration.SetParsed(true);
        declaration.SetValue(value);
        // A null important leaves the declaration's existing importance untouched, so a re-parsed
        // value keeps an earlier priority.
        if (important.HasValue) {
            declaration.SetImportant(important.Value);
        }
    }
    /// <summary>
    /// Stores a computed value on the declaration, creating the declaration first if the id has
    /// none.
    /// </summary>
    public void SetDeclarationValue(int propertyId, CssValue value) {
        CssDeclaration declaration = GetOrCreateDeclaration(propertyId);
        // The id compared here comes from the same string-table key the Display accessor uses. For
        // an important declaration of that property, GetValue is read before SetComputedValue
        // runs. The value is captured only the first time; once OriginalDisplayValue is non-null,
        // later calls leave it alone.
        if (declaration.GetPropertyId() == Context.GetPropertyId(StringTable.Get(1487066942))) {
            if (declaration.IsImportant() && OriginalDisplayValue == null) {
                OriginalDisplayValue = declaration.GetValue();
            }
        }
        declaration.SetComputedValue(value);
    }
    /// <summary>
    /// Adds or replaces by id, and only a new id is appended to propertyOrder. Example: with order
    /// [5, 9], adding id 5 again leaves [5, 9], and adding id 12 gives [5, 9, 12].
    /// </summary>
    private void AddDeclaration(CssDeclaration declaration) {
        if (!declarations.ContainsKey(declaration.GetPropertyId())) {
            propertyOrder.Add(declaration.GetPropertyId());
        }
        declarations[declaration.GetPropertyId()] = declaration;
    }
    protected void ClearDeclarations() {
        // Empties both collections together. Flags and OriginalDisplayValue are left as they are,
        // and no notification is sent.
        declarations.Clear();
        propertyOrder.Clear();
    }
    public void CopyFrom(CssStyleDeclaration other) {
        // Each source declaration is cloned, so the two blocks hold separate declaration objects.
        // The order follows the source dictionary's enumeration, not its propertyOrder. The source
        // flags are applied through Flags.Set afterwards, OriginalDisplayValue is not copied, and
        // no notification is sent.
        ClearDeclarations();
        foreach (CssDeclaration declaration in other.declarations.Values) {
            AddDeclaration(declaration.Clone());
        }
        Flags.Set(other.Flags);
    }
    public System.Collections.Generic.IEnumerator<string> GetEnumerator() {
        // Enumerates value text rather than property names, walking the dictionary values instead
        // of propertyOrder.
        return new CssStyleDeclaration.PropertyValueEnumerator(this);
    }
    System.Collections.Generic.IEnumerator<CssDeclaration> System.Collections.Generic.IEnumerable<CssDeclaration>.GetEnumerator() {
        // Yields the stored declaration objects themselves, not copies.
        return new CssStyleDeclaration.DeclarationEnumerator(this);
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        // The non-generic form reuses the string enumerator.
        return GetEnumerator();
    }
    public override System.Type GetInterfaceType() {
        return typeof(ICssStyleDeclaration);
    }
    /// <summary>
    /// Each named accessor below follows this pattern. The getter returns serialized text, or an
    /// empty string when unset. The setter calls SetProperty with an empty priority, so assigning
    /// null or an empty string removes the property, and a read-only block throws.
    /// </summary>
    public string Azimuth {
        get { return GetPropertyValue(StringTable.Get(1487037442)); }
        set { SetProperty(StringTable.Get(1487037442), value, string.Empty); }
    }
    public string Background {
        get { return GetPropertyValue(StringTable.Get(1487126892)); }
        set { SetProperty(StringTable.Get(1487126892), value, string.Empty); }
    }
    public string BackgroundAttachment {
        get { return GetPropertyValue(StringTable.Get(1487037560)); }
        set { SetProperty(StringTable.Get(1487037560), value, string.Empty); }
    }
    public string BackgroundColor {
        get { return GetPropertyValue(StringTable.Get(1487066127)); }
        set { SetProperty(StringTable.Get(1487066127), value, string.Empty); }
    }
    public string BackgroundImage {
        get { return GetPropertyValue(StringTable.Get(1487066134)); }
        set { SetProperty(StringTable.Get(1487066134), value, string.Empty); }
    }
    public string BackgroundPosition {
        get { return GetPropertyValue(StringTable.Get(1487037508)); }
        set { SetProperty(StringTable.Get(1487037508), value, string.Empty); }
    }
    public string BackgroundRepeat {
        get { return GetPropertyValue(StringTable.Get(1487037456)); }
        set { SetProperty(StringTable.Get(1487037456), value, string.Empty); }
    }
    public string Border {
        get { return GetPropertyValue(StringTable.Get(1487035996)); }
        set { SetProperty(StringTable.Get(1487035996), value, string.Empty); }
    }
    public string BorderCollapse {
        get { return GetPropertyValue(StringTable.Get(1487066237)); }
        set { SetProperty(StringTable.Get(1487066237), value, string.Empty); }
    }
    public string BorderColor {
        get { return GetPropertyValue(StringTable.Get(1487066179)); }
        set { SetProperty(StringTable.Get(1487066179), value, string.Empty); }
    }
    public string BorderSpacing {
        get { return GetPropertyValue(StringTable.Get(1487036440)); }
        set { SetProperty(StringTable.Get(1487036440), value, string.Empty); }
    }
    public string BorderStyle {
        get { return GetPropertyValue(StringTable.Get(1487066198)); }
        set { SetProperty(StringTable.Get(1487066198), value, string.Empty); }
    }
    public string BorderTop {
        get { return GetPropertyValue(StringTable.Get(1487067020)); }
        set { SetProperty(StringTable.Get(1487067020), value, string.Empty); }
    }
    public string BorderRight {
        get { return GetPropertyValue(StringTable.Get(1487067037)); }
        set { SetProperty(StringTable.Get(1487067037), value, string.Empty); }
    }
    public string BorderBottom {
        get { return GetPropertyValue(StringTable.Get(1487067104)); }
        set { SetProperty(StringTable.Get(1487067104), value, string.Empty); }
    }
    public string BorderLeft {
        get { return GetPropertyValue(StringTable.Get(1487067124)); }
        set { SetProperty(StringTable.Get(1487067124), value, string.Empty); }
    }
    public string BorderTopColor {
        get { return GetPropertyValue(StringTable.Get(1487033315)); }
        set { SetProperty(StringTable.Get(1487033315), value, string.Empty); }
    }
    public string BorderRightColor {
        get { return GetPropertyValue(StringTable.Get(1487033265)); }
        set { SetProperty(StringTable.Get(1487033265), value, string.Empty); }
    }
    public string BorderBottomColor {
        get { return GetPropertyValue(StringTable.Get(1487032440)); }
        set { SetProperty(StringTable.Get(1487032440), value, string.Empty); }
    }
    public string BorderLeftColor {
        get { return GetPropertyValue(StringTable.Get(1487033257)); }
        set { SetProperty(StringTable.Get(1487033257), value, string.Empty); }
    }
    public string BorderTopStyle {
        get { return GetPropertyValue(StringTable.Get(1487033016)); }
        set { SetProperty(StringTable.Get(1487033016), value, string.Empty); }
    }
    public string BorderRightStyle {
        get { return GetPropertyValue(StringTable.Get(1487033206)); }
        set { SetProperty(StringTable.Get(1487033206), value, string.Empty); }
    }
    public string BorderBottomStyle {
        get { return GetPropertyValue(StringTable.Get(1487033149)); }
        set { SetProperty(StringTable.Get(1487033149), value, string.Empty); }
    }
    public string BorderLeftStyle {
        get { return GetPropertyValue(StringTable.Get(1487033198)); }
        set { SetProperty(StringTable.Get(1487033198), value, string.Empty); }
    }
    public string BorderTopWidth {
        get { return GetPropertyValue(StringTable.Get(1487032957)); }
        set { SetProperty(StringTable.Get(1487032957), value, string.Empty); }
    }
    public string BorderRightWidth {
        get { return GetPropertyValue(StringTable.Get(1487032843)); }
        set { SetProperty(StringTable.Get(1487032843), value, string.Empty); }
    }
    public string BorderBottomWidth {
        get { return GetPropertyValue(StringTable.Get(1487033074)); }
        set { SetProperty(StringTable.Get(1487033074), value, string.Empty); }
    }
    public string BorderLeftWidth {
        get { return GetPropertyValue(StringTable.Get(1487032867)); }
        set { SetProperty(StringTable.Get(1487032867), value, string.Empty); }
    }
    public string BorderWidth {
        get { return GetPropertyValue(StringTable.Get(1487067065)); }
        set { SetProperty(StringTable.Get(1487067065), value, string.Empty); }
    }
    public string Bottom {
        get { return GetPropertyValue(StringTable.Get(1487077357)); }
        set { SetProperty(StringTable.Get(1487077357), value, string.Empty); }
    }
    public string CaptionSide {
        get { return GetPropertyValue(StringTable.Get(1487036105)); }
        set { SetProperty(StringTable.Get(1487036105), value, string.Empty); }
    }
    public string Clear {
        get { return GetPropertyValue(StringTable.Get(1487076498)); }
        set { SetProperty(StringTable.Get(1487076498), value, string.Empty); }
    }
    public string Clip {
        get { return GetPropertyValue(StringTable.Get(1487067078)); }
        set { SetProperty(StringTable.Get(1487067078), value, string.Empty); }
    }
    public string Color {
        get { return GetPropertyValue(StringTable.Get(1487053922)); }
        set { SetProperty(StringTable.Get(1487053922), value, string.Empty); }
    }
    public string Content {
        get { return GetPropertyValue(StringTable.Get(1487066567)); }
        set { SetProperty(StringTable.Get(1487066567), value, string.Empty); }
    }
    public string CounterIncrement {
        get { return GetPropertyValue(StringTable.Get(1487303660)); }
        set { SetProperty(StringTable.Get(1487303660), value, string.Empty); }
    }
    public string CounterReset {
        get { return GetPropertyValue(StringTable.Get(1487312456)); }
        set { SetProperty(StringTable.Get(1487312456), value, string.Empty); }
    }
    public string Cue {
        get { return GetPropertyValue(StringTable.Get(1487126636)); }
        set { SetProperty(StringTable.Get(1487126636), value, string.Empty); }
    }
    public string CueAfter {
        get { return GetPropertyValue(StringTable.Get(1487126630)); }
        set { SetProperty(StringTable.Get(1487126630), value, string.Empty); }
    }
    public string CueBefore {
        get { return GetPropertyValue(StringTable.Get(1487126646)); }
        set { SetProperty(StringTable.Get(1487126646), value, string.Empty); }
    }
    public string Cursor {
        get { return GetPropertyValue(StringTable.Get(1487067089)); }
        set { SetProperty(StringTable.Get(1487067089), value, string.Empty); }
    }
    public string Direction {
        get { return GetPropertyValue(StringTable.Get(1487066926)); }
        set { SetProperty(StringTable.Get(1487066926), value, string.Empty); }
    }
    /// <summary>
    /// Its name key is the one SetDeclarationValue checks when deciding whether to capture
    /// OriginalDisplayValue.
    /// </summary>
    public string Display {
        get { return GetPropertyValue(StringTable.Get(1487066942)); }
        set { SetProperty(StringTable.Get(1487066942), value, string.Empty); }
    }
    public string Elevation {
        get { return GetPropertyValue(StringTable.Get(1487121502)); }
        set { SetProperty(StringTable.Get(1487121502), value, string.Empty); }
    }
    public string EmptyCells {
        get { return GetPropertyValue(StringTable.Get(1487122356)); }
        set { SetProperty(StringTable.Get(1487122356), value, string.Empty); }
    }
    public string Float {
        get { return GetPropertyValue(StringTable.Get(1487036195)); }
        set { SetProperty(StringTable.Get(1487036195), value, string.Empty); }
    }
    public string Font {
        get { return GetPropertyValue(StringTable.Get(1487054484)); }
        set { SetProperty(StringTable.Get(1487054484), value, string.Empty); }
    }
    public string FontFamily {
        get { return GetPropertyValue(StringTable.Get(1487066905)); }
        set { SetProperty(StringTable.Get(1487066905), value, string.Empty); }
    }
    public string FontSize {
        get { return GetPropertyValue(StringTable.Get(1487066987)); }
        set { SetProperty(StringTable.Get(1487066987), value, string.Empty); }
    }
    public string FontSizeAdjust {
        get { return GetPropertyValue(StringTable.Get(1487032366)); }
        set { SetProperty(StringTable.Get(1487032366), value, string.Empty); }
    }
    public string FontStretch {
        get { return GetPropertyValue(StringTable.Get(1487127448)); }
        set { SetProperty(StringTable.Get(1487127448), value, string.Empty); }
    }
    public string FontStyle {
        get { return GetPropertyValue(StringTable.Get(1487067003)); }
        set { SetProperty(StringTable.Get(1487067003), value, string.Empty); }
    }
    public string FontVariant {
        get { return GetPropertyValue(StringTable.Get(1487066956)); }
        set { SetProperty(StringTable.Get(1487066956), value, string.Empty); }
    }
    public string FontWeight {
        get { return GetPropertyValue(StringTable.Get(1487066975)); }
        set { SetProperty(StringTable.Get(1487066975), value, string.Empty); }
    }
    public string Height {
        get { return GetPropertyValue(StringTable.Get(1487066785)); }
        set { SetProperty(StringTable.Get(1487066785), value, string.Empty); }
    }
    public string Left {
        get { return GetPropertyValue(StringTable.Get(1487066814)); }
        set { SetProperty(StringTable.Get(1487066814), value, string.Empty); }
    }
    public string LetterSpacing {
        get { return GetPropertyValue(StringTable.Get(1487065264)); }
        set { SetProperty(StringTable.Get(1487065264), value, string.Empty); }
    }
    public string LineHeight {
        get { return GetPropertyValue(StringTable.Get(1487066761)); }
        set { SetProperty(StringTable.Get(1487066761), value, string.Empty); }
    }
    public string ListStyle {
        get { return GetPropertyValue(StringTable.Get(1487303668)); }
        set { SetProperty(StringTable.Get(1487303668), value, string.Empty); }
    }
    public string ListStyleImage {
        get { return GetPropertyValue(StringTable.Get(1487066779)); }
        set { SetProperty(StringTable.Get(1487066779), value, string.Empty); }
    }
    public string ListStylePosition {
        get { return GetPropertyValue(StringTable.Get(1487303621)); }
        set { SetProperty(StringTable.Get(1487303621), value, string.Empty); }
    }
    public string ListStyleType {
        get { return GetPropertyValue(StringTable.Get(1487066850)); }
        set { SetProperty(StringTable.Get(1487066850), value, string.Empty); }
    }
    public string Margin {
        get { return GetPropertyValue(StringTable.Get(1487066824)); }
        set { SetProperty(StringTable.Get(1487066824), value, string.Empty); }
    }
    public string MarginTop {
        get { return GetPropertyValue(StringTable.Get(1487066638)); }
        set { SetProperty(StringTable.Get(1487066638), value, string.Empty); }
    }
    public string MarginRight {
        get { return GetPropertyValue(StringTable.Get(1487066683)); }
        set { SetProperty(StringTable.Get(1487066683), value, string.Empty); }
    }
    public string MarginBottom {
        get { return GetPropertyValue(StringTable.Get(1487066821)); }
        set { SetProperty(StringTable.Get(1487066821), value, string.Empty); }
    }
    public string MarginLeft {
        get { return GetPropertyValue(StringTable.Get(1487066665)); }
        set { SetProperty(StringTable.Get(1487066665), value, string.Empty); }
    }
    public string MarkerOffset {
        get { return GetPropertyValue(StringTable.Get(1487303471)); }
        set { SetProperty(StringTable.Get(1487303471), value, string.Empty); }
    }
    public string Marks {
        get { return GetPropertyValue(StringTable.Get(1487318356)); }
        set { SetProperty(StringTable.Get(1487318356), value, string.Empty); }
    }
    public string MaxHeight {
        get { return GetPropertyValue(StringTable.Get(1487129950)); }
        set { SetProperty(StringTable.Get(1487129950), value, string.Empty); }
    }
    public string MaxWidth {
        get { return GetPropertyValue(StringTable.Get(1487066655)); }
        set { SetProperty(StringTable.Get(1487066655), value, string.Empty); }
    }
    public string MinHeight {
        get { return GetPropertyValue(StringTable.Get(1487129650)); }
        set { SetProperty(StringTable.Get(1487129650), value, string.Empty); }
    }
    public string MinWidth {
        get { return GetPropertyValue(StringTable.Get(1487129603)); }
        set { SetProperty(StringTable.Get(1487129603), value, string.Empty); }
    }
    public string Orphans {
        get { return GetPropertyValue(StringTable.Get(1487012916)); }
        set { SetProperty(StringTable.Get(1487012916), value, string.Empty); }
    }
    public string Outline {
        get { return GetPropertyValue(StringTable.Get(1487015213)); }
        set { SetProperty(StringTable.Get(1487015213), value, string.Empty); }
    }
    public string OutlineColor {
        get { return GetPropertyValue(StringTable.Get(1487303475)); }
        set { SetProperty(StringTable.Get(1487303475), value, string.Empty); }
    }
    public string OutlineStyle {
        get { return GetPropertyValue(StringTable.Get(1487303431)); }
        set { SetProperty(StringTable.Get(1487303431), value, string.Empty); }
    }
    public string OutlineWidth {
        get { return GetPropertyValue(StringTable.Get(1487303531)); }
        set { SetProperty(StringTable.Get(1487303531), value, string.Empty); }
    }
    public string Overflow {
        get { return GetPropertyValue(StringTable.Get(1487066689)); }
        set { SetProperty(StringTable.Get(1487066689), value, string.Empty); }
    }
    public string Padding {
        get { return GetPropertyValue(StringTable.Get(1487066704)); }
        set { SetProperty(StringTable.Get(1487066704), value, string.Empty); }
    }
    public string PaddingTop {
        get { return GetPropertyValue(StringTable.Get(1487065578)); }
        set { SetProperty(StringTable.Get(1487065578), value, string.Empty); }
    }
    public string PaddingRight {
        get { return GetPropertyValue(StringTable.Get(1487065478)); }
        set { SetProperty(StringTable.Get(1487065478), value, string.Empty); }
    }
    public string PaddingBottom {
        get { return GetPropertyValue(StringTable.Get(1487065518)); }
        set { SetProperty(StringTable.Get(1487065518), value, string.Empty); }
    }
    public string PaddingLeft {
        get { return GetPropertyValue(StringTable.Get(1487065523)); }
        set { SetProperty(StringTable.Get(1487065523), value, string.Empty); }
    }
    public string Page {
        get { return GetPropertyValue(StringTable.Get(1487076796)); }
        set { SetProperty(StringTable.Get(1487076796), value, string.Empty); }
    }
    public string PageBreakAfter {
        get { return GetPropertyValue(StringTable.Get(1487130527)); }
        set { SetProperty(StringTable.Get(1487130527), value, string.Empty); }
    }
    public string PageBreakBefore {
        get { return GetPropertyValue(StringTable.Get(1487130598)); }
        set { SetProperty(StringTable.Get(1487130598), value, string.Empty); }
    }
    public string PageBreakInside {
        get { return GetPropertyValue(StringTable.Get(1487130574)); }
        set { SetProperty(StringTable.Get(1487130574), value, string.Empty); }
    }
    public string Pause {
        get { return GetPropertyValue(StringTable.Get(1487130399)); }
        set { SetProperty(StringTable.Get(1487130399), value, string.Empty); }
    }
    public string PauseAfter {
        get { return GetPropertyValue(StringTable.Get(1487130475)); }
        set { SetProperty(StringTable.Get(1487130475), value, string.Empty); }
    }
    public string PauseBefore {
        get { return GetPropertyValue(StringTable.Get(1487130493)); }
        set { SetProperty(StringTable.Get(1487130493), value, string.Empty); }
    }
    public string Pitch {
        get { return GetPropertyValue(StringTable.Get(1487077031)); }
        set { SetProperty(StringTable.Get(1487077031), value, string.Empty); }
    }
    public string PitchRange {
        get { return GetPropertyValue(StringTable.Get(1487130432)); }
        set { SetProperty(StringTable.Get(1487130432), value, string.Empty); }
    }
    public string PlayDuring {
        get { return GetPropertyValue(StringTable.Get(1487130450)); }
        set { SetProperty(StringTable.Get(1487130450), value, string.Empty); }
    }
    public string Position {
        get { return GetPropertyValue(StringTable.Get(1487065537)); }
        set { SetProperty(StringTable.Get(1487065537), value, string.Empty); }
    }
    public string Quotes {
        get { return GetPropertyValue(StringTable.Get(1487318929)); }
        set { SetProperty(StringTable.Get(1487318929), value, string.Empty); }
    }
    public string Richness {
        get { return GetPropertyValue(StringTable.Get(1487128996)); }
        set { SetProperty(StringTable.Get(1487128996), value, string.Empty); }
    }
    public string Right {
        get { return GetPropertyValue(StringTable.Get(1487077370)); }
        set { SetProperty(StringTable.Get(1487077370), value, string.Empty); }
    }
    public string Size {
        get { return GetPropertyValue(StringTable.Get(1487074490)); }
        set { SetProperty(StringTable.Get(1487074490), value, string.Empty); }
    }
    public string Speak {
        get { return GetPropertyValue(StringTable.Get(1487128888)); }
        set { SetProperty(StringTable.Get(1487128888), value, string.Empty); }
    }
    public string SpeakHeader {
        get { return GetPropertyValue(StringTable.Get(1487128884)); }
        set { SetProperty(StringTable.Get(1487128884), value, string.Empty); }
    }
    public string SpeakNumeral {
        get { return GetPropertyValue(StringTable.Get(1487128839)); }
        set { SetProperty(StringTable.Get(1487128839), value, string.Empty); }
    }
    public string SpeakPunctuation {
        get { return GetPropertyValue(StringTable.Get(1487128939)); }
        set { SetProperty(StringTable.Get(1487128939), value, string.Empty); }
    }
    public string SpeechRate {
        get { return GetPropertyValue(StringTable.Get(1487128947)); }
        set { SetProperty(StringTable.Get(1487128947), value, string.Empty); }
    }
    public string Stress {
        get { return GetPropertyValue(StringTable.Get(1487128746)); }
        set { SetProperty(StringTable.Get(1487128746), value, string.Empty); }
    }
    public string TableLayout {
        get { return GetPropertyValue(StringTable.Get(1487128724)); }
        set { SetProperty(StringTable.Get(1487128724), value, string.Empty); }
    }
    public string TextAlign {
        get { return GetPropertyValue(StringTable.Get(1487065552)); }
        set { SetProperty(StringTable.Get(1487065552), value, string.Empty); }
    }
    public string TextDecoration {
        get { return GetPropertyValue(StringTable.Get(1487065377)); }
        set { SetProperty(StringTable.Get(1487065377), value, string.Empty); }
    }
    public string TextIndent {
        get { return GetPropertyValue(StringTable.Get(1487075566)); }
        set { SetProperty(StringTable.Get(1487075566), value, string.Empty); }
    }
    public string TextShadow {
        get { return GetPropertyValue(StringTable.Get(1487129528)); }
        set { SetProperty(StringTable.Get(1487129528), value, string.Empty); }
    }
    public string TextTransform {
        get { return GetPropertyValue(StringTable.Get(1487012636)); }
        set { SetProperty(StringTable.Get(1487012636), value, string.Empty); }
    }
    public string Top {
        get { return GetPropertyValue(StringTable.Get(1487055311)); }
        set { SetProperty(StringTable.Get(1487055311), value, string.Empty); }
    }
    public string UnicodeBidi {
        get { return GetPropertyValue(StringTable.Get(1487129492)); }
        set { SetProperty(StringTable.Get(1487129492), value, string.Empty); }
    }
    public string VerticalAlign {
        get { return GetPropertyValue(StringTable.Get(1487065371)); }
        set { SetProperty(StringTable.Get(1487065371), value, string.Empty); }
    }
    public string Visibility {
        get { return GetPropertyValue(StringTable.Get(1487065440)); }
        set { SetProperty(StringTable.Get(1487065440), value, string.Empty); }
    }
    public string VoiceFamily {
        get { return GetPropertyValue(StringTable.Get(1487129575)); }
        set { SetProperty(StringTable.Get(1487129575), value, string.Empty); }
    }
    public string Volume {
        get { return GetPropertyValue(StringTable.Get(1487129546)); }
        set { SetProperty(StringTable.Get(1487129546), value, string.Empty); }
    }
    public string WhiteSpace {
        get { return GetPropertyValue(StringTable.Get(1487065421)); }
        set { SetProperty(StringTable.Get(1487065421), value, string.Empty); }
    }
    public string Widows {
        get { return GetPropertyValue(StringTable.Get(1487012866)); }
        set { SetProperty(StringTable.Get(1487012866), value, string.Empty); }
    }
    public string Width {
        get { return GetPropertyValue(StringTable.Get(1487065457)); }
        set { SetProperty(StringTable.Get(1487065457), value, string.Empty); }
    }
    public string WordSpacing {
        get { return GetPropertyValue(StringTable.Get(1487065261)); }
        set { SetProperty(StringTable.Get(1487065261), value, string.Empty); }
    }
    public string ZIndex {
        get { return GetPropertyValue(StringTable.Get(1487065439)); }
        set { SetProperty(StringTable.Get(1487065439), value, string.Empty); }
    }
    /// <summary>
    /// Subscribers receive this instance after the CSSText setter, SetProperty and any
    /// RemoveProperty call that removes something. Calling this after Dispose dereferences the null
    /// notifier.
    /// </summary>
    public System.IDisposable Subscribe(IObserver<CssStyleDeclaration> observer) {
        return notifier.Subscribe(observer);
    }
    /// <summary>
    /// Only the disposing path does any work. The null check lets disposal run more than once, and
    /// the emptied collections make the block read as having no properties. Calls that notify must
    /// not follow disposal, because the notifier is left null.
    /// </summary>
    protected virtual void Dispose2(bool disposing) {
        if (disposing) {
            if (notifier != null) {
                notifier.Dispose();
                notifier = null;
            }
            declarations.Clear();
            propertyOrder.Clear();
        }
    }
    public void Dispose() {
        // Always takes the disposing path.
        Dispose2(true);
    }
    /// <summary>
    /// A FlagSet whose flag ids come from one static FlagTable shared by every instance.
    /// </summary>
    internal sealed class DeclarationFlags : FlagSet {
        public static readonly int DefaultFlags;
        public static readonly int ReadOnlyFlag;
        public static readonly int ComputedFlag;
        public static readonly int ParsedFlag;
        protected static readonly FlagSet.FlagTable FlagTable;
        /// <summary>
        /// Registers four named flags and keeps the ids the table returns. Code should test flags
        /// through these fields rather than literal numbers, since the ids are whatever Register
        /// hands back.
        /// </summary>
        static DeclarationFlags() {
            FlagSet.FlagTable table = new FlagSet.FlagTable();
            ReadOnlyFlag = table.Register(StringTable.Get(1487302772));
            ParsedFlag = table.Register(StringTable.Get(1487302724));
            ComputedFlag = table.Register(StringTable.Get(1487302739));
            DefaultFlags = table.Register(StringTable.Get(1487303587));
            FlagTable = table;
        }
        public DeclarationFlags() {
            // Every new instance starts with DefaultFlags set.
            Set(DefaultFlags);
        }
        protected override FlagSet.FlagTable GetFlagTable() {
            // Lets the base FlagSet resolve flags against this class's table.
            return FlagTable;
        }
    }
    /// <summary>
    /// Adapts the dictionary's value enumerator to yield the text of each declaration's value.
    /// </summary>
    private sealed class PropertyValueEnumerator : System.Collections.Generic.IEnumerator<string>, System.Collections.IEnumerator, System.IDisposable {
        private readonly System.Collections.Generic.IEnumerator<CssDeclaration> inner;
        public PropertyValueEnumerator(CssStyleDeclaration owner) {
            // Wraps the live dictionary, so adding a new property to the owning block
            // mid-enumeration makes the next MoveNext throw InvalidOperationException, as
            // Dictionary enumerators do.
            inner = owner.declarations.Values.GetEnumerator();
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
                // Reads the current declaration's value on each access rather than caching it. A
                // null value yields an empty string.
                CssValue value = inner.Current.GetValue();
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
    /// <summary>
    /// Makes the same walk over the dictionary values as the value enumerator, but yields the
    /// declarations themselves.
    /// </summary>
    private sealed class DeclarationEnumerator : System.Collections.Generic.IEnumerator<CssDeclaration>, System.Collections.IEnumerator, System.IDisposable {
        private readonly System.Collections.Generic.IEnumerator<CssDeclaration> inner;
        public DeclarationEnumerator(CssStyleDeclaration owner) {
            // Shares the live dictionary in the same way, so adding new properties while
            // enumerating makes MoveNext throw.
            inner = owner.declarations.Values.GetEnumerator();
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
        public CssDeclaration Current {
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
}
