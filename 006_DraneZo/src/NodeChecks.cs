/// <summary>
/// Static predicates on OpcodeEntry nodes. There is a runtime type test that yields false for null,
/// a NodeType comparison that also yields false for null, and an ancestor test. The ancestor test
/// walks ParentNode links upward by reference and never counts the node itself.
/// </summary>
internal static class NodeChecks
{
    public static bool IsOfType<T>(OpcodeEntry node) where T : OpcodeEntry
    {
        return node is T;
    }

    public static bool HasNodeType(OpcodeEntry node, ushort nodeTypeValue)
    {
        if (node != null)
        {
            return node.NodeType == nodeTypeValue;
        }
        return false;
    }

    public static bool IsAncestor(OpcodeEntry node, OpcodeEntry ancestor)
    {
        for (OpcodeEntry nextParent = node.ParentNode; nextParent != null; nextParent = nextParent.ParentNode)
        {
            if ((object)nextParent == (object)ancestor)
            {
                return true;
            }
        }
        return false;
    }
}
