/*
 * Collects, once at construction, the element nodes below a root whose local name matches, and
 * whose prefix matches too when a prefix is given. It then serves them by index, by qualified name
 * or by enumeration. Collect walks children depth first. A matching element is kept and its
 * subtree is not searched, while a non-matching element is searched.
 */
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
internal sealed class ElementCollection2 : NodeList2 {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string localName;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string prefix;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ArrayList items = new ArrayList();

    public ElementCollection2(TreeNode2 root, string name)
        : base(root) {
        localName = name;
        Collect(root);
    }

    public ElementCollection2(TreeNode2 root, string namePrefix, string name)
        : base(root) {
        localName = name;
        prefix = namePrefix;
        Collect(root);
    }

    public override IEnumerator GetEnumerator() {
        return items.GetEnumerator();
    }

    [SpecialName]
    public override int Count() {
        return items.Count;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public override TreeNode2 this[string name] {
        get {
            for (int i = 0; i < items.Count; i++) {
                TreeNode2 node = (TreeNode2)items[i];
                if (node.GetQualifiedName() == name) {
                    return node;
                }
            }
            return null;
        }
    }

    [SpecialName]
    public override TreeNode2 GetItem(int index) {
        return (TreeNode2)items[index];
    }

    /// <summary>
    /// Recursion enters only non-matching elements, so a match nested inside another match is never
    /// collected; non-element children are skipped without descending.
    /// </summary>
    private void Collect(TreeNode2 parent) {
        for (TreeNode2 node = parent.GetFirstChild(); node != null; node = node.GetNextSibling()) {
            if (node.NodeKind == XmlNodeType.Element && node.LocalName == localName && (prefix == null || prefix == node.Prefix)) {
                items.Add(node);
            } else if (node.NodeKind == XmlNodeType.Element) {
                Collect(node);
            }
        }
    }
}
