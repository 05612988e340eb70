/// <summary>
/// A node iterator that keeps a reference node and a flag telling whether the iteration pointer
/// sits before or after that node, following DOM traversal. Moves are delegated to an inner
/// DomTreeWalker over the same root, and each candidate is checked with AcceptNode until one
/// returns 1. The nested list repositions iterators when a node is removed, so they do not point
/// into the removed subtree.
/// </summary>
internal sealed class SiblingWalker : TreeWalkerBase, INodeIterator2, INodeIterator, System.IDisposable {
    private ITreeWalker walker;
    private Node4 referenceNode;
    private bool pointerBeforeReferenceNode;
    public SiblingWalker(Node4 root, long whatToShow, INodeFilter filter) : base(root, whatToShow, filter) {
        ReferenceNode = root;
        PointerBeforeReferenceNode = true;
        // The inner walker is built with the default flag source, not the caller's filter; the
        // filter is applied through this class's AcceptNode checks.
        walker = new DomTreeWalker(root, whatToShow, NodeFlagSource.Default);
    }
    public Node4 ReferenceNode {
        get {
            return referenceNode;
        }
        private set {
            referenceNode = value;
        }
    }
    public bool PointerBeforeReferenceNode {
        get {
            return pointerBeforeReferenceNode;
        }
        private set {
            pointerBeforeReferenceNode = value;
        }
    }
    public Node4 NextNode() {
        return MoveForward();
    }
    public Node4 PreviousNode() {
        return MoveBackward();
    }
    public void Detach() {
    }
    private Node4 MoveBackward() {
        Node4 node = ReferenceNode;
        bool before = PointerBeforeReferenceNode;
        // If the pointer is after the reference node, that node is itself the first candidate and
        // the walker is not moved. Afterwards the pointer is before the returned node.
        do {
            if (before) {
                node = walker.PreviousNode();
                if (node == null) {
                    return null;
                }
            } else {
                before = true;
            }
        } while (AcceptNode(node) != 1);
        ReferenceNode = node;
        PointerBeforeReferenceNode = before;
        return node;
    }
    private Node4 MoveForward() {
        Node4 node = ReferenceNode;
        bool before = PointerBeforeReferenceNode;
        // Mirrors MoveBackward: a pointer before the reference node yields that node first. If the
        // walker runs out, null is returned and the reference node and pointer stay as they were.
        do {
            if (!before) {
                node = walker.NextNode();
                if (node == null) {
                    return null;
                }
            } else {
                before = false;
            }
        } while (AcceptNode(node) != 1);
        ReferenceNode = node;
        PointerBeforeReferenceNode = before;
        return node;
    }
    public override System.Type GetInterfaceType() {
        return typeof(INodeIterator2);
    }
    protected override void ReleaseResources(bool disposing) {
        if (disposing) {
            ReferenceNode = null;
            if (Root != null) {
                Root.OwnerDocument.GetIterators().Remove(this);
            }
        }
        base.ReleaseResources(disposing);
    }
    internal sealed class SiblingWalkerList : System.Collections.Generic.List<SiblingWalker> {
        public void AdvancePast(Node4 removedNode) {
            foreach (SiblingWalker iterator in this) {
                if ((object)iterator.Root.OwnerDocument != (object)removedNode.OwnerDocument) {
                    continue;
                }
                // Iterators whose root is the removed node, or whose reference node lies outside
                // the removed subtree, need no change.
                if ((object)removedNode == (object)iterator.Root || !XmlNodeHelper.HasAncestor(iterator.ReferenceNode, removedNode)) {
                    continue;
                }
                // NextNode moves the reference node as a side effect. The loop skips nodes inside
                // the removed subtree and, if a node remains after it, places the pointer just
                // before that node.
                if (iterator.PointerBeforeReferenceNode) {
                    Node4 next = iterator.NextNode();
                    while (next != null && XmlNodeHelper.HasAncestor(next, removedNode)) {
                        next = iterator.NextNode();
                    }
                    if (next != null) {
                        iterator.ReferenceNode = next;
                        iterator.PointerBeforeReferenceNode = true;
                        continue;
                    }
                    // No node follows the subtree, so the pointer flips to after. The reference
                    // falls back to the removed node's previous sibling, or to its parent when
                    // there is none; this reads both links, so they must still be set.
                    iterator.PointerBeforeReferenceNode = false;
                }
                if (removedNode.PreviousSibling == null) {
                    iterator.ReferenceNode = removedNode.ParentNode;
                } else {
                    iterator.ReferenceNode = removedNode.PreviousSibling;
                }
            }
        }
    }
}
