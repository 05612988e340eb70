/*
 * A list of IGraphicsState2 elements that is itself an IGraphicsState2, so stacks can sit inside
 * one another, and the explicit interface members identify it as a stack rather than a holder.
 * Subclasses supply cloning, containment, matching and closed-state checks. The base adds
 * null-returning access helpers, a forward scan for elements that can have children, and
 * re-parenting of elements against a layout. LastItem, ItemAt and RenderChildren treat elements as
 * WxyHolderBase.
 */
using System.Collections.Generic;
using System.Text;

internal abstract class NodeStack : List<IGraphicsState2>, IGraphicsState2
{
    public abstract NodeStack Clone();

    public abstract bool CanContain(NodeStack other);

    public abstract bool MatchesCore(NodeStack other, bool loose, OperatorRange range);

    public abstract bool MatchesCore(NodeStack other);

    public abstract bool IsClosed();

    internal int _lastLineIndex = -1;

    public NodeStack()
    {
    }

    public NodeStack(List<IGraphicsState2> items)
        : base(items)
    {
    }

    public virtual void OnFinished(bool value)
    {
    }

    public bool Matches(NodeStack other)
    {
        if (MatchesCore(other))
        {
            return true;
        }

        Clone();

        return false;
    }

    public bool Matches(NodeStack other, bool loose, OperatorRange range)
    {
        if (MatchesCore(other, loose, range))
        {
            return true;
        }

        Clone();

        return false;
    }

    /// <summary>
    /// Each holder's parent becomes whatever the layout resolves for a NestedNode built from the
    /// layout and the holder's current parent; the foreach cast throws if an element is not a
    /// WxyHolderBase.
    /// </summary>
    public void RenderChildren(ILayoutNode2 layout)
    {
        foreach (WxyHolderBase holder in this)
        {
            holder.SetParentNode(layout.Resolve(new NestedNode(layout, holder.GetParentNode())));
        }
    }

    public WxyHolderBase LastItem()
    {
        if (Count == 0)
        {
            return null;
        }

        return (WxyHolderBase)this[Count - 1];
    }

    /// <summary>
    /// Returns null on an empty stack instead of throwing, otherwise removes and returns the last
    /// element.
    /// </summary>
    public IGraphicsState2 Pop()
    {
        if (Count == 0)
        {
            return null;
        }

        IGraphicsState2 result = this[Count - 1];

        RemoveAt(Count - 1);

        return result;
    }

    /// <summary>
    /// Any index outside 0..Count-1 returns null rather than throwing.
    /// </summary>
    public WxyHolderBase ItemAt(int i)
    {
        if (i >= Count)
        {
            return null;
        }
        else if (i < 0)
        {
            return null;
        }

        return (WxyHolderBase)this[i];
    }

    protected int FindFirstMatch()
    {
        if (Count == 0)
        {
            return -1;
        }

        return FindMatchFrom(0);
    }

    /// <summary>
    /// Scans forward from i to the first element that can have children. If one is found after i,
    /// the index just before it is returned; otherwise i is returned. For example, with [a, b, C]
    /// where only C can have children, i=0 stops at j=2 and returns 1. Out-of-range i gives -1.
    /// </summary>
    internal int FindMatchFrom(int i)
    {
        if (Count == 0 || i < 0 || i >= Count)
        {
            return -1;
        }

        WxyHolderBase currentItem = null;

        int j = i;

        for (int forCount = Count; j < forCount; j++)
        {
            currentItem = ItemAt(j);

            if (currentItem.CanHaveChildren())
            {
                break;
            }
        }

        if (j != i)
        {
            if ((currentItem != null) && (currentItem.CanHaveChildren()))
            {
                return (j - 1);
            }

            return i;
        }

        return i;
    }

    public override string ToString()
    {
        // Elements are joined with a decoded separator between consecutive items and wrapped in a
        // decoded prefix and suffix.
        StringBuilder builder = new StringBuilder(StringDecoder2.GetString(1579546845));

        for (int i = 0; i < Count; i++)
        {
            builder.Append(this[i]);

            if (i != Count - 1)
            {
                builder.Append(StringDecoder2.GetString(1580704150));
            }
        }

        builder.Append(StringDecoder2.GetString(1580268343));

        return builder.ToString();
    }

    WxyHolderBase IGraphicsState2.AsHolder()
    {
        return null;
    }

    NodeStack IGraphicsState2.AsStack()
    {
        return this;
    }

    bool IGraphicsState2.IsHolder()
    {
        return false;
    }

    bool IGraphicsState2.IsStack()
    {
        return true;
    }
}
