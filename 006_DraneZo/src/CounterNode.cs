/*
 * Tracks an integer total per node in a layout tree and pushes every addition up through the chain
 * of ancestors. AddPoints grows this node's Width and then hands the same amount to the parent. A
 * CounterNode parent repeats the process, a Container3 parent absorbs it through ApplyAdjustment,
 * and a node with no parent keeps it in rootTotal. The optional Counter2 breakdown holds a current
 * value that ApplyScale can rescale, adding the resulting change to the width.
 */
using System.Collections.Generic;

internal class CounterNode : LayoutBox7
{
    protected int level;

    internal int kind;

    protected int threshold;

    protected int offset;

    /// <summary>
    /// Collects amounts that reach a node with no parent, so they are not lost when there is no
    /// ancestor to receive them.
    /// </summary>
    private int rootTotal;

    protected Counter2 breakdown;

    public CounterNode()
    {
        level = 0;
        SetOrder(-1);
    }

    protected CounterNode(int level, int order)
    {
        this.level = level;
        SetOrder(order);
    }

    public Counter2 GetBreakdown()
    {
        return breakdown;
    }

    /// <summary>
    /// Replaces any existing breakdown, so values already held in it are discarded.
    /// </summary>
    public void CreateBreakdown(int start, int step, int current)
    {
        breakdown = new Counter2(start, step, current);
    }

    public void SetBreakdownValue(int value)
    {
        if (breakdown != null)
        {
            breakdown.Current = value;
        }
    }

    public void AddToTotal(int amount)
    {
        Width += amount;
    }

    public void SetLevel(int value)
    {
        level = value;
    }

    public void SetOffset(int value)
    {
        offset = value;
    }

    public int GetOffset()
    {
        return offset;
    }

    public void SetThreshold(int value)
    {
        threshold = value;
    }

    public int GetThreshold()
    {
        return threshold;
    }

    public int GetLevel()
    {
        return level;
    }

    /// <summary>
    /// Runs the base attach logic first, then lets a newly attached CounterNode copy state from
    /// this node through InheritFrom.
    /// </summary>
    public override void OnAttached(LayoutBox7 box)
    {
        base.OnAttached(box);
        if (box is CounterNode)
        {
            ((CounterNode)box).InheritFrom(this);
        }
    }

    public bool HasFlagOne()
    {
        return GetBoolProperty(TypeRegistry5.Slot10);
    }

    public bool HasFlagTwo()
    {
        return GetBoolProperty(TypeRegistry5.Slot11);
    }

    public bool HasFlagThree()
    {
        return GetBoolProperty(TypeRegistry5.Slot12);
    }

    public bool HasFlagFour()
    {
        return GetBoolProperty(TypeRegistry5.Slot33);
    }

    /// <summary>
    /// Always returns false; the only effect is the width change when a breakdown exists.
    /// </summary>
    public virtual bool ApplyScale(double factor, int rotation, int alignment)
    {
        if (breakdown != null)
        {
            SetWidth(GetWidth() + breakdown.Scale(factor));
        }
        return false;
    }

    public void AddPoints(int amount)
    {
        AddToTotal(amount);
        PropagateToParent(amount);
    }

    /// <summary>
    /// Only the immediate parent is tested, and the CounterNode branch recurses through AddPoints.
    /// A parent of any other type is neither updated nor counted in rootTotal.
    /// </summary>
    protected void PropagateToParent(int amount)
    {
        if (GetParent() is CounterNode)
        {
            ((CounterNode)GetParent()).AddPoints(amount);
            return;
        }
        if (GetParent() is Container3)
        {
            ((Container3)GetParent()).ApplyAdjustment(amount);
            return;
        }
        if (GetParent() == null)
        {
            rootTotal += amount;
        }
    }

    internal virtual int GetLevelValue()
    {
        return GetLevel();
    }

    internal virtual int GetEffectiveLevel()
    {
        return GetHeight();
    }

    /// <summary>
    /// Appends one ValueRun whose single value is this node's order and returns the same list so
    /// calls can be chained.
    /// </summary>
    public virtual List<ValueRun> CollectItems(List<ValueRun> items)
    {
        int[] values = new int[1];
        values[0] = GetOrder();
        items.Add(new ValueRun(this, values));
        return items;
    }

    public bool IsSelfOrAncestor(CounterNode other)
    {
        if (other == this)
        {
            return true;
        }
        return HasAncestor(other);
    }

    /// <summary>
    /// Stops climbing at the first parent that is not a CounterNode, so ancestors above such a box
    /// are never reached.
    /// </summary>
    public bool HasAncestor(CounterNode other)
    {
        LayoutBox7 current = GetParent();
        while (current != null)
        {
            if (current == other)
            {
                return true;
            }
            if (current is CounterNode)
            {
                current = ((CounterNode)current).GetParent();
            }
            else
            {
                current = null;
            }
        }
        return false;
    }

    internal class Counter2
    {
        internal int Start;

        internal int Step;

        internal int Current;

        public Counter2(int start, int step, int current)
        {
            Start = start;
            Step = step;
            Current = current;
        }

        /// <summary>
        /// The cast truncates toward zero. Current 10 and factor 1.5 give 15, which returns 5;
        /// factor 0.33 gives 3, which returns -7.
        /// </summary>
        internal int Scale(double factor)
        {
            int previous = Current;
            Current = (int)(Current * factor);
            return Current - previous;
        }
    }
}
