/*
 * Live view over a TreeNode2's children. Every member walks the sibling chain from the parent's
 * first child, so nothing is cached and results follow any later tree changes.
 */
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal class NodeList2 : IEnumerable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly TreeNode2 parent;

    public NodeList2(TreeNode2 parent) {
        this.parent = parent;
    }

    public virtual IEnumerator GetEnumerator() {
        return new NodeEnumerator(parent);
    }

    public virtual int Count() {
        int count = 0;
        // Walks the whole chain on every call, so the cost grows with the number of children.
        for (TreeNode2 node = parent.GetFirstChild(); node != null; node = node.GetNextSibling()) {
            count++;
        }
        return count;
    }

    [IndexerName("aglp"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public virtual TreeNode2 this[int index] {
        // Negative or too-large indexes return null instead of throwing. Index 2 steps past two
        // siblings and returns the third child.
        get {
            if (index >= 0) {
                for (TreeNode2 node = parent.GetFirstChild(); node != null; node = node.GetNextSibling()) {
                    if (index == 0) {
                        return node;
                    }
                    index--;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Returns the first child with an equal qualified name, or null if none matches.
    /// </summary>
    public virtual TreeNode2 FindByName(string name) {
        for (TreeNode2 node = parent.GetFirstChild(); node != null; node = node.GetNextSibling()) {
            if (node.GetQualifiedName() == name) {
                return node;
            }
        }
        return null;
    }
}
