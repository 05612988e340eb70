/// <summary>
/// Syntax node for a class body whose member list is never null, because a null argument is
/// replaced by an empty list. Visit dispatches to the visitor's method for this node, and Transform
/// hands the items to the enumerator. WithItems returns this same node when a.ajpp on the current
/// items is true, and otherwise builds a new node.
/// </summary>
internal sealed class ClassBodyNode : Expression4
{
    public ClassBodyNode(NodeList<ClassMember> a)
        : base(NodeKind2.ClassBody)
    {
        this.SetItems(a);
    }

    private void SetItems(NodeList<ClassMember> a)
    {
        if (a == null)
        {
            this.items = new NodeList<ClassMember>();
            return;
        }
        this.items = a;
    }

    internal NodeList<ClassMember> GetItems()
    {
        return this.items;
    }

    private static ClassBodyNode Create(NodeList<ClassMember> a)
    {
        return new ClassBodyNode(a);
    }

    internal override Expression4 Transform(ref NodeSequence.NodeEnumerator a)
    {
        return a.TakeFromList<ClassMember>(this.GetItems());
    }

    protected internal override object Visit(IVisitor2 a)
    {
        return a.__n0699d5b0803a91cd64f306b8(this);
    }

    public ClassBodyNode WithItems(NodeList<ClassMember> a)
    {
        if (a.ajpp(this.GetItems()))
        {
            return this;
        }
        return ClassBodyNode.Create(a);
    }

    private NodeList<ClassMember> items;
}
