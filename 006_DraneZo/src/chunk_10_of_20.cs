/// <summary>
/// Wraps an arbitrary value in an exception and, separately, collects per-node property tables for
/// a marker class. ValueNode3 builds its message from the value, using a fixed text for null, and
/// exposes that value through the flag-based get and set overrides for one id; every other id goes
/// to the base class. MarkerClassHandler reads and checks the marker class name in ReadIdentity.
/// RegisterIdentity then swaps its own EntryFactory into the registry, and Detach puts the saved
/// source back, so the two calls are meant to be paired in that order. While installed, the factory
/// creates one EntryCollection per node and records it in collectionsByNode for GetEntry, and each
/// collection copies rows from another string table into interned PropertyEntry records that it
/// answers lookups from.
/// </summary>
internal sealed class ValueNode3 : WrappedException {
    /// <summary>
    /// Set by the constructor and replaced by the flag setters for id 834174833; GetWrappedError
    /// returns it unchanged.
    /// </summary>
    public object Value;
    /// <summary>
    /// A null value gets a fixed message text instead of going through TextEscaper.DescribeValue,
    /// so that call never receives null from here.
    /// </summary>
    public ValueNode3(object value, WrappedException inner, object data) : base(value == null ? StringDecoder2.GetString(1580709356) : TextEscaper.DescribeValue(value), inner == null ? null : inner, data == null ? null : data) {
        Value = value;
    }
    public override object GetWrappedError() {
        return Value;
    }
    /// <summary>
    /// Despite the Get in its name, a call with id 834174833 stores the double into Value, boxed,
    /// and echoes it back; any other id is resolved by the base class.
    /// </summary>
    public override double GetDoubleWithFlag(string name, int id, double value, bool strict) {
        if (id == 834174833) {
            Value = value;
            return value;
        }
        return base.GetDoubleWithFlag(name, id, value, strict);
    }
    public override object SetValueWithFlag(string name, int id, object value, bool strict) {
        if (id == 834174833) {
            Value = value;
            return value;
        }
        return base.SetValueWithFlag(name, id, value, strict);
    }
    /// <summary>
    /// Reading id 834174833 returns the raw value, while id 1825849507 builds a new
    /// TargetMethodBinding tied to this instance on every read.
    /// </summary>
    public override object GetFlags(string name, int id, bool strict, bool callable, bool local) {
        if (id == 834174833) {
            return Value;
        }
        if (id == 1825849507) {
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579381183), 1825849507);
        }
        return base.GetFlags(name, id, strict, callable, local);
    }
    public override double GetNumberWithFlags(string name, int id, bool strict, bool callable) {
        if (id == 834174833) {
            return (double)StringOps.ToDouble(Value);
        }
        return base.GetNumberWithFlags(name, id, strict, callable);
    }
    /// <summary>
    /// Adds this type's one extra name ahead of the names the base class contributes.
    /// </summary>
    public override void SetHandler(DynamicArray<string> names) {
        names.Add(StringDecoder2.GetString(1580704460));
        base.SetHandler(names);
    }
}
internal sealed partial class MarkerClassHandler : StyleBase {
    /// <summary>
    /// Null until ReadIdentity runs; ReadIdentity reports a missing-property error when it comes
    /// back null or empty.
    /// </summary>
    private string markerClassName;
    /// <summary>
    /// The registry source that was active before RegisterIdentity, kept so that Detach can restore
    /// it.
    /// </summary>
    private IReplacer previousReplacer;
    /// <summary>
    /// Filled by EntryFactory.Replace while this handler's factory is installed, keyed by node so
    /// that GetEntry can find each node's collection.
    /// </summary>
    private System.Collections.Generic.Dictionary<Node10, ParseContext> collectionsByNode = new System.Collections.Generic.Dictionary<Node10, ParseContext>();
    public MarkerClassHandler(Node10 node) : base(node) {
    }
    public override void ReadIdentity(ParseContext context) {
        // A negative depth means there is no enclosing ancestor of kind 16, so the element is
        // reported as an invalid child of its parent.
        if (DepthOfKind(16) < 0) {
            InvalidChildError(Locator, GetParentNode().GetNodeName(), StringDecoder2.GetString(1580666737), GetLocalName(), StringDecoder2.GetString(1579540702));
        }
        markerClassName = context.Get(PropertyId.PR_MARKER_CLASS_NAME).GetString();
        if (string.IsNullOrEmpty(markerClassName)) {
            MissingPropertyError(StringDecoder2.GetString(1580666718));
        }
    }
    /// <summary>
    /// The indexer throws KeyNotFoundException for a node the factory never saw; the cast holds
    /// because Replace only stores EntryCollection instances.
    /// </summary>
    internal MarkerClassHandler.EntryCollection GetEntry(Node10 node) {
        return (MarkerClassHandler.EntryCollection)collectionsByNode[node];
    }
    internal override void RegisterIdentity() {
        ResourceRegistry5 registry = GetRegistry();
        // The current source is saved before it is replaced, which is what lets Detach unwind to
        // it.
        previousReplacer = registry.GetSource();
        registry.SetSource(new MarkerClassHandler.EntryFactory(this));
    }
    internal override void Detach() {
        base.Detach();
        // Restoring happens after base.Detach; if RegisterIdentity never ran, the saved value is
        // null, and null is what gets installed.
        GetRegistry().SetSource(previousReplacer);
        previousReplacer = null;
    }
    internal override void CheckProperty(IViewportInfo locator, string namespaceUri, string localName) {
        // Only children in one specific namespace are checked, so elements from any other
        // namespace pass without error.
        if (StringDecoder2.GetString(1580666737).Equals(namespaceUri) && !MatchesAnyKind(namespaceUri, localName)) {
            InvalidChildError(locator, namespaceUri, localName);
        }
    }
    protected override bool IsMarkerEnabled() {
        return true;
    }
    public string GetMarkerClassName() {
        return markerClassName;
    }
    public override string GetLocalName() {
        return StringDecoder2.GetString(1580666699);
    }
    public override int GetObjectType() {
        return 44;
    }
    public override string ToString() {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(base.ToString());
        // The result is the base text, then a fixed separator text, then the marker class name and
        // a closing brace.
        builder.Append(StringDecoder2.GetString(1580725741));
        builder.Append(GetMarkerClassName()).Append('}');
        return builder.ToString();
    }
    internal sealed partial class EntryCollection : ParseContext, IStringTable {
        private MarkerClassHandler.PropertyEntry[] entries;
        public override void LoadFrom(IStringTable table) {
            entries = new MarkerClassHandler.PropertyEntry[table.GetCount()];
            // The loop walks the source rows from the last index down to 0 and stores each at the
            // same index, so row order is kept even though the fill runs backwards.
            int index = table.GetCount();
            while ((index = index - 1) >= 0) {
                string key = table.GetHelpText(index);
                string qualifiedName = table.GetLabel(index);
                string propertyName = table.GetLocalName(index);
                string category = table.GetTranslation(index);
                // Help text becomes Key, label becomes QualifiedName, local name becomes
                // PropertyName and translation becomes Category; the getters below reverse this
                // mapping.
                entries[index] = MarkerClassHandler.PropertyEntry.Intern(key, qualifiedName, propertyName, category);
            }
        }
        /// <summary>
        /// Writes are discarded and GetObject always returns null, so values exist here only as the
        /// strings loaded by LoadFrom.
        /// </summary>
        public override void SetEntry(int index, Value2 value) {
        }
        public override Value2 GetObject(int index) {
            return null;
        }
        public int GetCount() {
            // Before LoadFrom has run, the count is zero.
            if (entries == null) {
                return 0;
            }
            return entries.Length;
        }
        public string GetHelpText(int index) {
            // An out-of-range index, a null entry or an unloaded table gives null instead of
            // throwing; GetLocalName, GetLabel and GetTranslation repeat the same guard.
            if (entries != null && index < entries.Length && index >= 0 && entries[index] != null) {
                return entries[index].Key;
            }
            return null;
        }
        public string GetLocalName(int index) {
            if (entries != null && index < entries.Length && index >= 0 && entries[index] != null) {
                return entries[index].PropertyName;
            }
            return null;
        }
        public string GetLabel(int index) {
            if (entries != null && index < entries.Length && index >= 0 && entries[index] != null) {
                return entries[index].QualifiedName;
            }
            return null;
        }
        public string GetPlaceholder(int index) {
            // Every GetPlaceholder overload returns the same fixed text, whatever its arguments.
            return StringDecoder2.GetString(1579568415);
        }
        public string GetTranslation(int index) {
            if (entries != null && index < entries.Length && index >= 0 && entries[index] != null) {
                return entries[index].Category;
            }
            return null;
        }
        /// <summary>
        /// Searches from the end, so when several entries share the key and the local name, the
        /// highest index wins; for example, matches at 1 and 4 return 4. A null argument or an
        /// unloaded table gives -1.
        /// </summary>
        public int FindIndex(string localName, string key) {
            int result = -1;
            if (entries != null) {
                if (localName != null && key != null) {
                    int index = entries.Length;
                    while (--index >= 0) {
                        if (entries[index] != null && key.Equals(entries[index].Key) && localName.Equals(entries[index].PropertyName)) {
                            result = index;
                            break;
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Uses the same backward search as FindIndex, but matches on QualifiedName alone.
        /// </summary>
        public int FindIndexByName(string qualifiedName) {
            int result = -1;
            if (entries != null) {
                if (qualifiedName != null) {
                    int index = entries.Length;
                    while (--index >= 0) {
                        if (entries[index] != null && qualifiedName.Equals(entries[index].QualifiedName)) {
                            result = index;
                            break;
                        }
                    }
                }
            }
            return result;
        }
        public string GetPlaceholder(string localName, string key) {
            return StringDecoder2.GetString(1579568415);
        }
        public string GetPlaceholder(string qualifiedName) {
            return StringDecoder2.GetString(1579568415);
        }
        public string GetCategory(string localName, string key) {
            // Name-based lookups resolve through the index finders, so a miss yields null rather
            // than an index error.
            int index = FindIndex(localName, key);
            if (index >= 0) {
                return GetTranslation(index);
            }
            return null;
        }
        public string GetTranslation(string qualifiedName) {
            int index = FindIndexByName(qualifiedName);
            if (index >= 0) {
                return GetTranslation(index);
            }
            return null;
        }
    }
    internal sealed class PropertyEntry {
        internal readonly string Key;
        internal readonly string QualifiedName;
        internal readonly string PropertyName;
        internal readonly string Category;
        private PropertyEntry(string key, string qualifiedName, string propertyName, string category) {
            Key = key;
            QualifiedName = qualifiedName;
            // A null property name falls back to the qualified name, so GetLocalName returns the
            // label for such rows.
            PropertyName = propertyName == null ? qualifiedName : propertyName;
            Category = category;
        }
        private static PermissionGate interner = new PermissionGate();
        /// <summary>
        /// Each new entry passes through the shared PermissionGate's Filter, and the result is cast
        /// back, so Filter has to return a PropertyEntry or the cast throws.
        /// </summary>
        internal static MarkerClassHandler.PropertyEntry Intern(string key, string qualifiedName, string propertyName, string category) {
            return (MarkerClassHandler.PropertyEntry)interner.Filter(new MarkerClassHandler.PropertyEntry(key, qualifiedName, propertyName, category));
        }
        public override int GetHashCode() {
            // Folds in all four fields in the order Equals compares them, with null counting as 0,
            // so equal entries hash alike; for example, all four null gives 17·37·37·37·37 =
            // 31,860,737.
            int hash = 17;
            hash = 37 * hash + (Key == null ? 0 : Key.GetHashCode());
            hash = 37 * hash + (QualifiedName == null ? 0 : QualifiedName.GetHashCode());
            hash = 37 * hash + (PropertyName == null ? 0 : PropertyName.GetHashCode());
            hash = 37 * hash + (Category == null ? 0 : Category.GetHashCode());
            return hash;
        }
        public override bool Equals(object other) {
            if ((object)this == other) {
                return true;
            }
            if (other is MarkerClassHandler.PropertyEntry) {
                MarkerClassHandler.PropertyEntry entry = (MarkerClassHandler.PropertyEntry)other;
                // Each field is checked by reference first, so two nulls match while a null never
                // matches a non-null string.
                if (entry.Key == Key || entry.Key != null && entry.Key.Equals(Key)) {
                    if (entry.QualifiedName == QualifiedName || entry.QualifiedName != null && entry.QualifiedName.Equals(QualifiedName)) {
                        if (entry.PropertyName == PropertyName || entry.PropertyName != null && entry.PropertyName.Equals(PropertyName)) {
                            return entry.Category == Category || entry.Category != null && entry.Category.Equals(Category);
                        }
                    }
                }
                return false;
            }
            return false;
        }
    }
    internal sealed class EntryFactory : IReplacer {
        private MarkerClassHandler owner;
        internal EntryFactory(MarkerClassHandler handler) {
            owner = handler;
        }
        /// <summary>
        /// Dictionary.Add throws ArgumentException if the same node is passed a second time.
        /// </summary>
        public ParseContext Replace(TreeNodeBase node, ParseContext parent) {
            ParseContext collection = new MarkerClassHandler.EntryCollection(node, parent);
            owner.collectionsByNode.Add((Node10)node, collection);
            return collection;
        }
    }
}
