/*
 * Node for a for-in statement that keeps its left side, its iterated right side and its body, all
 * set once by the constructor through private setters. Transform hands the three children to the
 * enumerator, the visitor dispatch routes to VisitProperty, and With builds a replacement only
 * when a child has changed.
 */
using System.Runtime.CompilerServices;

internal sealed class ForInNode : FillableResource
{
    private ElementBase left;
    private ListBackedPropertyHost right;
    private FillableResource body;
    public ForInNode(ElementBase a, ListBackedPropertyHost b, FillableResource c)
      : base(NodeKind5.ForInStatement)
    {
        this.SetLeft (a);
        this.SetRight (b);
        this.SetBody (c);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ElementBase GetLeft()
    {
        return this.left;
    }

    private void SetLeft(ElementBase a)
    {
        this.left = a;
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost GetRight()
    {
        return this.right;
    }

    private void SetRight(ListBackedPropertyHost a)
    {
        this.right = a;
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal FillableResource GetBody()
    {
        return this.body;
    }

    private void SetBody(FillableResource a)
    {
        this.body = a;
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static ForInNode Create(ElementBase a, ListBackedPropertyHost b, FillableResource c)
    {
        return new ForInNode(a, b, c);
    }

    internal override ElementBase Transform(ref ExpressionContext.NodeEnumerator a)
    {
        // Children are passed in source order (left, right, body), with right and body cast to
        // ElementBase so all three share one type.
        return a.NextOfThree(this.GetLeft(),
                    (ElementBase)this.GetRight(),
                    (ElementBase)this.GetBody());
    }

    protected internal override object __n8434553e4cedd6c23429b2a2(NodeVisitor a)
    {
        return a.VisitProperty(this);
    }

    public ForInNode With(ElementBase a, ListBackedPropertyHost b, FillableResource c)
    {
        // Each child is compared by reference. When all three are the same instances, the existing
        // node is returned, so unchanged subtrees keep their identity.
        if ((object)a == (object)this.GetLeft() &&
            (object)b == (object)this.GetRight() &&
            (object)c == (object)this.GetBody())
        {
            return this;
        }

        return Create(a, b, c);
    }
}
