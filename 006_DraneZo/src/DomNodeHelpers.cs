/// <summary>
/// Offers null-tolerant checks on DOM nodes: a type test, a node-type code match that is false for
/// null, and an ancestor test. The ancestor test walks parent links from the parent upward, so a
/// node never counts as its own descendant.
/// </summary>
internal static class DomNodeHelpers {
    public static bool IsOfType<T>(Node3 node) where T : Node3 {
        return node is T;
    }
    public static bool HasNodeType(Node3 node, ushort nodeType) {
        if (node == null) {
            return false;
        }
        return node.NodeType == nodeType;
    }
    public static bool IsDescendantOf(Node3 node, Node3 ancestor) {
        for (Node3 current = node.ParentNode; current != null; current = current.ParentNode) {
            if (object.ReferenceEquals(current, ancestor)) {
                return true;
            }
        }
        return false;
    }
}
