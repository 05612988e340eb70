/// <summary>
/// Builds a declaration table from a node, with both creation flags false. At construction it
/// eagerly fills two lists from that table. One is a flat list of strings gathered from every
/// variable declaration. The other is a list of entries pairing each string from each declaration
/// with whether that declaration is marked. The static collectors append into whatever list they
/// are given, so callers can also use them directly.
/// </summary>
internal sealed class ObjectCollector {
    private DeclarationTable document;
    private System.Collections.Generic.List<CachedString> objects;
    private System.Collections.Generic.List<ObjectCollector.ObjectEntry> entries;
    public ObjectCollector(NodeBase4 node) {
        SetDocument(DeclarationTable.Create(node, false, false));
        SetObjects(new System.Collections.Generic.List<CachedString>());
        // The list must exist before collecting, because the collector appends into it rather than
        // creating one.
        CollectObjects(Document(), Objects());
        SetEntries(new System.Collections.Generic.List<ObjectCollector.ObjectEntry>());
        CollectEntries(Document(), Entries());
    }
    /// <summary>
    /// Never clears the result. A null variable list leaves it unchanged, and strings from all
    /// variables are appended in order.
    /// </summary>
    internal static void CollectObjects(DeclarationTable table, System.Collections.Generic.List<CachedString> result) {
        System.Collections.Generic.List<VariableDeclarationNode> variables = table.Variables;
        if (variables != null) {
            int i = 0;
            while (i < variables.Count) {
                ConverterHelper.CollectStrings(variables[i], result);
                i++;
            }
        }
    }
    internal static void CollectEntries(DeclarationTable table, System.Collections.Generic.List<ObjectCollector.ObjectEntry> result) {
        System.Collections.Generic.List<CachedString> items;
        int i, j;
        System.Collections.Generic.List<Declaration> declarations = table.Declarations;
        if (declarations != null) {
            // One scratch list is reused and cleared for each declaration, so each declaration's
            // mark is paired only with its own strings. For example, declarations yielding 2 and 1
            // strings, with only the first marked, give three entries: true, true, false.
            items = new System.Collections.Generic.List<CachedString>();
            for (i = 0; i < declarations.Count; i++) {
                Declaration declaration = declarations[i];
                items.Clear();
                // Each declaration is cast to ElementBase, which throws InvalidCastException for
                // any declaration that is not one.
                ConverterHelper.CollectStrings((ElementBase)declaration, items);
                for (j = 0; j < items.Count; j++) {
                    result.Add(new ObjectCollector.ObjectEntry(items[j], ConverterHelper.IsMarked(declaration)));
                }
            }
        }
    }
    internal DeclarationTable Document() {
        return document;
    }
    private void SetDocument(DeclarationTable value) {
        document = value;
    }
    internal System.Collections.Generic.List<CachedString> Objects() {
        return objects;
    }
    private void SetObjects(System.Collections.Generic.List<CachedString> value) {
        objects = value;
    }
    internal System.Collections.Generic.List<ObjectCollector.ObjectEntry> Entries() {
        return entries;
    }
    private void SetEntries(System.Collections.Generic.List<ObjectCollector.ObjectEntry> value) {
        entries = value;
    }
    /// <summary>
    /// Auto layout lets the runtime order the fields, so this struct has no fixed memory layout.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    internal struct ObjectEntry {
        private CachedString item;
        private bool marked;
        public ObjectEntry(CachedString item, bool marked) {
            // Assigning default first fully initializes the struct, which lets the constructor
            // call instance setters before every field is assigned.
            this = default(ObjectCollector.ObjectEntry);
            SetItem(item);
            SetMarked(marked);
        }
        public CachedString Item() {
            return item;
        }
        private void SetItem(CachedString value) {
            item = value;
        }
        public bool Marked() {
            return marked;
        }
        private void SetMarked(bool value) {
            marked = value;
        }
        /// <summary>
        /// Allows tuple-style deconstruction such as var (item, marked) = entry.
        /// </summary>
        public void Deconstruct(out CachedString item, out bool marked) {
            item = Item();
            marked = Marked();
        }
    }
}
