/// <summary>
/// Accepts every node in both Resolve methods. RemoveNode moves the walker off a node before
/// detaching it from its parent, so the walk can continue.
/// </summary>
internal class NodeRemovalVisitor : IBindingResolver
{
    protected virtual void RemoveNode(Node4 node, ITreeWalker walker)
    {
        Node4 parent = node.ParentNode;
        // A node without a parent is left in place, and the walker is not moved.
        if (parent != null)
        {
            Node4 next = node.NextSibling;
            if (next != null)
            {
                walker.CurrentNode2 = next;
            }
            else
            {
                walker.NextNode();
            }

            parent.RemoveChild(node);
        }
    }

    public virtual FilterResult Resolve(Node4 node)
    {
        return FilterResult.Accept;
    }

    public virtual FilterResult Resolve2(Node4 node)
    {
        return FilterResult.Accept;
    }
}
