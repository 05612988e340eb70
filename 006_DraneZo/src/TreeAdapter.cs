/// <summary>
/// Adapts INode and IRankedItem to NodeTree by forwarding each call to a node method that does not
/// always share its name: flag reads GetWidth, depth GetHeight, length GetKind, child count
/// GetDepth and node type GetIndex. SetAttribute stores the two tokens' priorities as width and
/// height, using 0 for a null token. Tokens are built as TextSpan2 and wrapped as WrappedNode, and
/// GetNodeToken unwraps only a WrappedNode, returning null otherwise. Most getters answer a null
/// node with -1, 0 or null, but the parent lookup and the parent and type setters call the node
/// directly.
/// </summary>
internal class TreeAdapter : NodeTree
{
    public override INode CreateNode(INode node)
    {
        if (node == null)
            return null;
        return node.GetNext();
    }

    public override INode CreateNodeFromToken(IRankedItem token)
    {
        return new WrappedNode(token);
    }

    public override IRankedItem CreateToken(int priority, string text)
    {
        return new TextSpan2(priority, text);
    }

    public override IRankedItem CloneToken(IRankedItem token)
    {
        return new TextSpan2(token);
    }

    public override void SetAttribute(INode node, IRankedItem first, IRankedItem second)
    {
        if (node == null)
            return;
        int width = 0;
        int height = 0;
        if (first != null)
        {
            width = first.GetPriority();
        }

        if (second != null)
        {
            height = second.GetPriority();
        }

        node.SetWidth(width);
        node.SetHeight(height);
    }

    public override int GetNodeFlag(INode node)
    {
        if (node == null)
            return -1;
        return node.GetWidth();
    }

    public override int GetNodeDepth(INode node)
    {
        if (node == null)
            return -1;
        return node.GetHeight();
    }

    public override string GetNodeText(INode node)
    {
        if (node == null)
            return null;
        return node.GetName();
    }

    public override int GetNodeLength(INode node)
    {
        if (node == null)
            return 0;
        return node.GetKind();
    }

    public override IRankedItem GetNodeToken(INode node)
    {
        WrappedNode wrapped = node as WrappedNode;
        if (wrapped == null)
        {
            return null;
        }

        return wrapped.GetInner();
    }

    public override INode GetChildNode(INode node, int index)
    {
        if (node == null)
            return null;
        int childIndex = index;
        return node.GetChild(childIndex);
    }

    public override int GetChildCount(INode node)
    {
        if (node == null)
            return 0;
        return node.GetDepth();
    }

    public override INode __n539ef286950fbab6e40c187a(INode node)
    {
        return node.GetParent();
    }

    public override void SetNodeSibling(INode node, INode parent)
    {
        INode target = node;
        INode value = parent;
        target.SetParent(value);
    }

    public override int GetNodeType(INode node)
    {
        INode target = node;
        return target.GetIndex();
    }

    public override void SetNodeType(INode node, int type)
    {
        INode target = node;
        int index = type;
        target.SetIndex(index);
    }

    public override void __n7fb411cacddba1da5631ee51(INode node, int start, int end, INode other)
    {
        if (node == null)
            return;
        int first = start;
        int second = end;
        node.__n7fb411cacddba1da5631ee51(first, second, other);
    }
}
