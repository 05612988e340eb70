/*
 * Groups child CounterNodes so that they can be measured, scaled and walked as one node. Each
 * child attached through OnAttached is stored in order and given this group as its parent. Each
 * one also widens the level span, and may lower the group's order. ApplyScale and CollectItems
 * pass their work to every child in turn. FinishChildren resets each child's order once the group
 * is complete.
 */
using System;
using System.Collections.Generic;

internal class ChildGroup : CounterNode
{
    /// <summary>
    /// Decided only when the first child is attached, from whether the group's width was zero at
    /// that moment; later children reuse that decision.
    /// </summary>
    protected bool atStart;
    /// <summary>
    /// Never above zero, because it starts at 0 and only ever takes Math.Min with child levels.
    /// </summary>
    protected int minOffset;
    private int maxExtent;
    internal List<CounterNode> children = new List<CounterNode>();

    public ChildGroup()
    {
    }

    public override void OnAttached(LayoutBox7 box)
    {
        // Example: a first child with level 2 and effective level 3 gives minOffset 0 and
        // maxExtent 5. A second child with level -1 and effective level 2 gives minOffset -1 and
        // maxExtent still 5, so GetEffectiveLevel returns 6.
        if (children.Count == 0)
        {
            atStart = GetWidth() == 0;
        }

        // The cast throws if the attached box is not a CounterNode.
        var child = (CounterNode)box;
        children.Add(child);
        child.SetParent(this);
        if (atStart)
        {
            AddToTotal(child.ComputeTotalWidth());
        }

        UpdateOrder(child.GetOrder());
        int level = child.GetLevelValue();
        minOffset = Math.Min(minOffset, level);
        maxExtent = Math.Max(maxExtent, level + child.GetEffectiveLevel());
    }

    internal override int GetLevelValue() => GetLevel() + minOffset;

    internal override int GetEffectiveLevel() => maxExtent - minOffset;

    public virtual List<CounterNode> GetChildren() => children;

    /// <summary>
    /// Uses |= rather than || so that every child is scaled even after one reports a change. The
    /// group's width is then reset to the sum of the children's new widths.
    /// </summary>
    public override bool ApplyScale(double factor, int first, int second)
    {
        bool changed = false;
        int total = 0;
        for (int i = 0, count = children.Count; i < count; i++)
        {
            CounterNode child = children[i];
            changed |= child.ApplyScale(factor, first, second);
            total += child.GetWidth();
        }

        SetWidth(total);
        return changed;
    }

    /// <summary>
    /// Passes the list through each child in the order GetChildren gives and returns whatever the
    /// last child returns.
    /// </summary>
    public override List<ValueRun> CollectItems(List<ValueRun> items)
    {
        foreach (CounterNode child in GetChildren())
        {
            items = child.CollectItems(items);
        }

        return items;
    }

    public void FinishChildren()
    {
        foreach (CounterNode child in children)
        {
            child.ResetOrder();
        }
    }

    /// <summary>
    /// A negative order means unset, so the group keeps the smallest non-negative order it has
    /// seen. Example: from unset, order 4 sets it to 4, order 2 lowers it to 2, and order 7 leaves
    /// it at 2.
    /// </summary>
    private void UpdateOrder(int order)
    {
        if (order < 0)
        {
            return;
        }

        int current = GetOrder();
        if (current >= 0)
        {
            if (order < current)
            {
                SetOrder(order);
            }
        }
        else
        {
            SetOrder(order);
        }
    }
}
