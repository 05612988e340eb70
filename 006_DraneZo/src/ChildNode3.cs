/*
 * Keeps an ordered list of child nodes and threads them into a linked chain as they are added,
 * through each node's parent and next links. Depth and Context are only stored. Attach passes this
 * node to the visitor's Visit.
 */
using System.Collections.Generic;

internal sealed class ChildNode3 : ILinkedNode
{
    private readonly List<ILinkedNode> children;
    public readonly int Depth;
    public readonly CompositeNode2 Context;
    private ILinkedNode parent;
    private ILinkedNode next;

    public ChildNode3(int depth, CompositeNode2 context)
    {
        Depth = depth;
        children = new List<ILinkedNode>();
        Context = context;
    }

    public List<ILinkedNode> GetChildren()
    {
        return children;
    }

    /// <summary>
    /// The first child takes over this node's parent link and becomes that parent's next. Each
    /// later child is chained after the current last child, so its parent link points to that
    /// preceding sibling. Adding A then B gives A.next = B and B.parent = A.
    /// </summary>
    public void AddChild(ILinkedNode child)
    {
        if (children.Count == 0)
        {
            child.SetParent(GetParent());
            child.SetNext(null);
            if (GetParent() != null)
            {
                GetParent().SetNext(child);
            }
        }
        else
        {
            ILinkedNode last = children[children.Count - 1];
            last.SetNext(child);
            child.SetParent(last);
        }
        children.Add(child);
    }

    public ILinkedNode GetParent()
    {
        return parent;
    }

    public void SetParent(ILinkedNode value)
    {
        parent = value;
    }

    public ILinkedNode GetNext()
    {
        return next;
    }

    public void SetNext(ILinkedNode value)
    {
        next = value;
    }

    public void Attach(ContentVisitorBase visitor)
    {
        visitor.Visit(this);
    }
}
