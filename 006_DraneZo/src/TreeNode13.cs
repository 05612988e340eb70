/*
 * Fragment with a depth, a ScopeBuilder and an ordered list of children, which sends itself to
 * visitors through VisitParagraph. AddChild also links each new child into a chain through the
 * fragments' parent and child references. The children can therefore be reached from the list or
 * by following those links.
 */
using System.Collections.Generic;

internal sealed class TreeNode13 : Fragment
{
    private readonly List<Fragment> children;

    public readonly int depth;

    public readonly ScopeBuilder context;

    private Fragment parent;

    private Fragment child;

    public TreeNode13(int depth, ScopeBuilder context)
    {
        this.depth = depth;
        this.children = new List<Fragment>();
        this.context = context;
    }

    public IReadOnlyList<Fragment> GetChildren()
    {
        return this.children;
    }

    /// <summary>
    /// For A then B: A takes this node's parent as its parent and, if that parent exists, becomes
    /// its child. B then gets A as its parent, and A gets B as its child. SetParent has to be
    /// called before the first AddChild, or the first child is linked to null.
    /// </summary>
    public void AddChild(Fragment fragment)
    {
        if (this.children.Count == 0)
        {
            fragment.SetParent(this.GetParent());
            fragment.SetChild(null);
            if (this.GetParent() != null)
            {
                this.GetParent().SetChild(fragment);
            }
        }
        else
        {
            Fragment last = this.children[this.children.Count - 1];
            last.SetChild(fragment);
            fragment.SetParent(last);
        }

        this.children.Add(fragment);
    }

    public Fragment GetParent()
    {
        return this.parent;
    }

    public void SetParent(Fragment value)
    {
        this.parent = value;
    }

    public Fragment GetChild()
    {
        return this.child;
    }

    public void SetChild(Fragment value)
    {
        this.child = value;
    }

    public void Accept(IVisitor2 visitor)
    {
        visitor.VisitParagraph(this);
    }
}
