/// <summary>
/// Keeps an ordered list of named child nodes and writes them out as XML child elements. A subclass
/// turns on name checking by overriding ShouldValidateChildren; after that, every insertion rejects
/// a name that is already present. A subclass can also override GetChildNames to fix the order in
/// which known children are written before the rest.
/// </summary>
internal abstract class NamedCompositeNode : XmlSourceNode {
    private System.Collections.Generic.List<INamed3> children = new System.Collections.Generic.List<INamed3>();
    public NamedCompositeNode(string name, params INamed3[] initialChildren) : base(name) {
        // A null or empty array keeps the empty list from the field initializer; otherwise the
        // array's elements are copied into a new list.
        bool hasChildren = initialChildren != null && initialChildren.Length != 0;
        if (hasChildren) {
            children = new System.Collections.Generic.List<INamed3>(initialChildren);
        }
        // Passing an empty array makes validation check the list just built for duplicates.
        // Because this runs in the base constructor, a subclass's ShouldValidateChildren override
        // is called before that subclass's own constructor body runs.
        ValidateNewChildren(System.Array.Empty<INamed3>());
    }
    public NamedCompositeNode(NamedCompositeNode source) : this(source.Name(), System.Array.Empty<INamed3>()) {
        // Each child is cast to XmlSourceNode and cloned. The clones go straight into the list
        // without validation.
        foreach (XmlSourceNode child in source.children) {
            children.Add((INamed3)child.Clone());
        }
    }
    internal virtual string[] GetChildNames() {
        return null;
    }
    internal virtual bool ShouldValidateChildren() {
        return false;
    }
    internal void InsertChild(int index, INamed3 child) {
        // Validation runs first, so a duplicate name throws before the list changes.
        ValidateNewChildren(new INamed3[]{child});
        children.Insert(index, child);
    }
    internal void AddChildren(INamed3[] newChildren) {
        // Passing an empty array here re-checks the existing children instead of checking new
        // ones.
        ValidateNewChildren(newChildren);
        children.AddRange(newChildren);
    }
    internal void AppendToXml(System.Xml.XmlDocument document, System.Xml.XmlElement element) {
        System.Collections.Generic.List<INamed3> written = new System.Collections.Generic.List<INamed3>();
        // Example: with child names [b, a] and children a, c, b in that order, the output order is
        // b, a, c.
        foreach (string name in GetChildNames() == null ? new string[0] : GetChildNames()) {
            INamed3 child = FindChildByName(name);
            if (child != null) {
                element.AppendChild(((XmlSourceNode)child).CreateXmlNode(document));
                written.Add(child);
            }
        }
        foreach (INamed3 child in children) {
            if (!written.Contains(child)) {
                element.AppendChild(((XmlSourceNode)child).CreateXmlNode(document));
            }
        }
    }
    /// <summary>
    /// Compares names with string equality, which is ordinal and case-sensitive, and returns the
    /// first match or null.
    /// </summary>
    internal INamed3 FindChildByName(string name) {
        foreach (INamed3 child in children) {
            if (child.Name() == name) {
                return child;
            }
        }
        return null;
    }
    private void ValidateNewChildren(INamed3[] newChildren) {
        if (!ShouldValidateChildren()) {
            return;
        }
        if (newChildren.Length == 0) {
            EnsureUniqueNames(children);
            return;
        }
        // New children are first checked against each other, then each one against the names
        // already in the list.
        EnsureUniqueNames(new System.Collections.Generic.List<INamed3>(newChildren));
        System.Collections.Generic.List<string> existingNames = new System.Collections.Generic.List<string>();
        foreach (INamed3 child in children) {
            existingNames.Add(child.Name());
        }
        foreach (INamed3 child in newChildren) {
            if (existingNames.Contains(child.Name())) {
                throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1581226808), child.Name()));
            }
        }
    }
    private static void EnsureUniqueNames(System.Collections.Generic.List<INamed3> items) {
        // With zero or one item, no duplicate is possible.
        if (items.Count <= 1) {
            return;
        }
        System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
        foreach (INamed3 item in items) {
            if (names.Contains(item.Name())) {
                throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1581226808), item.Name()));
            }
            names.Add(item.Name());
        }
    }
    internal INamed3 this[int index] {
        get {
            return children[index];
        }
    }
    internal int GetChildCount() {
        return children.Count;
    }
}
