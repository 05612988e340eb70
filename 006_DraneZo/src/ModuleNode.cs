/*
 * A layout node holds an ordered list of LayoutItem children and an optional NodeState that
 * records a kind, a length, start and end values and a scale factor. Its size comes from its
 * children: widths are added, the height is the tallest child's, and an optional extra width is
 * read from LayoutKey.foix. TrimContent shrinks the node according to its kind, either by reducing
 * the start and end margins or by scaling its length. Refresh then passes the scale to the
 * children and resets it. Visit and SetChildren link items back to this node through
 * __ndf0147c7ccd91b376b22d5b5.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class ModuleNode : Anchor
{
    /// <summary>
    /// This is null after the parameterless constructor, or after Refresh finds that no child
    /// changed. GetExtent then returns 0, while TrimContent and Refresh need it to be set.
    /// </summary>
    private ModuleNode.NodeState state;
    private List<LayoutItem> children = new List<LayoutItem>();
    private int rank;

    public ModuleNode() {}

    public ModuleNode(int kind, int length, int start, int end)
    {
        state = new ModuleNode.NodeState(kind, length, start, end);
    }

    internal int GetRank()
    {
        return this.rank;
    }

    internal void SetRank(int value)
    {
        this.rank = value;
    }

    public int GetExtent()
    {
        if (state != null)
        {
            return this.state.Length;
        }

        return 0;
    }

    public override void Visit(Anchor anchor)
    {
        if (anchor is LayoutItem)
        {
            // The item is added first and then handed this node; an anchor that is not a
            // LayoutItem is ignored.
            this.AddChild((LayoutItem)anchor);
            ((LayoutItem)anchor).__ndf0147c7ccd91b376b22d5b5(this);
        }
    }

    public void AddChild(LayoutItem item)
    {
        children.Add(item);
    }

    internal void InsertChild(LayoutItem item)
    {
        children.Insert(0, item);
    }

    internal void ClearChildren()
    {
        children.Clear();
    }

    /// <summary>
    /// Items whose cibo() is already set keep that link, and only the others are pointed at this
    /// node. The list itself is kept rather than copied, so later changes to the caller's list show
    /// up here.
    /// </summary>
    public void SetChildren(List<LayoutItem> items)
    {
        foreach (LayoutItem item in items)
        {
            if (item.cibo() != null)
            {
                continue;
            }

            item.__ndf0147c7ccd91b376b22d5b5(this);
        }

        this.children = items;
    }

    public List<LayoutItem> GetChildren()
    {
        return this.children;
    }

    public int GetStartMargin()
    {
        // cibv tests whether the key has a value; without one, the margin counts as 0.
        if (this.cibv(LayoutKey.fojb))
        {
            return this.cibx(LayoutKey.fojb);
        }

        return 0;
    }

    public int GetEndMargin()
    {
        if (this.cibv(LayoutKey.fojc))
        {
            return this.cibx(LayoutKey.fojc);
        }

        return 0;
    }

    /// <summary>
    /// Example: children with ciax 10 and 30 and ciay 5 and 7 give ciau(30) and ciaw(12).
    /// </summary>
    public void UpdateExtents()
    {
        int maximum = 0;
        int sum = 0;

        for (int i = 0, s = children.Count; i < s; i++)
        {
            maximum = System.Math.Max(maximum, children[i].ciax());
            sum += children[i].ciay();
        }

        this.ciau(maximum);
        this.ciaw(sum);
    }

    /// <summary>
    /// The node's kind chooses the trim; any other kind throws. Example for FO_FOLIO_SUFFIX with
    /// amount 5: integer division takes 2 from each margin, so an odd amount loses 1 overall.
    /// </summary>
    public void TrimContent(int amount)
    {
        int left = this.GetStartMargin();
        int right = this.GetEndMargin();

        switch ((PropertyName)state.Kind)
        {
            case PropertyName.FO_FOLIO_SUFFIX:
                this.cibp(LayoutKey.fojb, left - amount / 2);
                this.cibp(LayoutKey.fojc, right - amount / 2);
                break;
            case PropertyName.FO_LEADER:
                this.cibp(LayoutKey.fojb, left - amount);
                break;
            case PropertyName.FO_STATIC_CONTENT:
                // Scale has to be updated before Length because it uses the old length. Example:
                // length 100 and amount 20 multiply the scale by 80/100 = 0.8 and leave the length
                // at 80.
                state.Scale *= (float)(state.Length - amount) / (float)(state.Length);
                state.Length -= amount;
                
                // Trimming refreshes right away only after an earlier Refresh has set IsScaled.
                if (state.IsScaled)
                {
                    this.Refresh();
                }
                break;
            case PropertyName.PR_LAST_LINE_END_INDENT:
                this.cibp(LayoutKey.fojc, right - amount);
                break;
            default:
                throw new Exception();
        }
    }

    public void Refresh()
    {
        // Only kind 70 passes the scale on; other kinds leave the state untouched.
        if (state.Kind == 70)
        {
            bool changed = false;

            for (int i = 0, s = children.Count; i < s; i++)
            {
                // Using |= rather than || makes sure every child receives the call, even after one
                // has already reported a change.
                changed |= children[i].__nb306efef3cf5ca594cecfbe2(state.Scale, state.Start, state.End);
            }

            if (!changed)
            {
                // Dropping the state makes GetExtent return 0 from then on.
                state = null;
                return;
            }

            if (!state.IsScaled)
            {
                state.IsScaled = true;
            }

            // The children have already received this scale, so resetting it to 1 makes the next
            // trim start from a fresh ratio.
            state.Scale = 1;
        }
    }

    /// <summary>
    /// Example: children of 10x5 and 20x8 give 30x8, and a foix value of 4 makes it 34x8.
    /// </summary>
    internal override Size MeasureSize(bool flag)
    {
        Size total = Size.Empty, childSize;

        if (children != null)
        {
            foreach (LayoutItem child in children)
            {
                childSize = child.MeasureSize(flag);
                total.Width += childSize.Width;
                total.Height = System.Math.Max(childSize.Height, total.Height);
            }
        }

        if (this.cibv(LayoutKey.foix))
            total.Width += (int)this.cibu(LayoutKey.foix);

        return total;
    }

    private sealed class NodeState
    {
        internal int Kind, Length, Start, End;
        internal double Scale;
        internal bool IsScaled;

        internal NodeState(int kind, int length, int start, int end)
        {
            Kind = kind;
            Length = length;
            Start = start;
            End = end;
            Scale = 1;
            IsScaled = false;
        }

        public override string ToString()
        {
            // The labels do not match the field names: K shows Length, Last shows Start and Adj
            // shows End.
            return this.GetType().Name + " K:" + Length + " S:" + Scale + " Last:" + Start
                + " Adj:" + End;
        }
    }
}
