/*
 * Layout node in a parent tree that keeps depth, weight, offset, size and an optional ScaleState
 * tracker. It reads fixed width, fixed height, visibility and collapse from flags on the
 * ArgumentSet base. Grow adds to this node's size and then pushes the same amount up the parent
 * chain. GraphNodeBase and ActionResult2 parents grow in turn, and a node with no parent keeps the
 * amount in pendingGrowth. AdvanceTime shifts the position by the tracker's change, and the
 * ancestor queries walk the parent chain by reference.
 */
using System.Collections.Generic;

internal class GraphNodeBase : ArgumentSet
{

    public GraphNodeBase()
    {
        this.depth = 0;
        // A default node starts at depth 0 and level -1.
        this.SetLevel(-1);
    }

    protected GraphNodeBase(int edgelevel, int level)
    {
        this.depth = edgelevel;
        this.SetLevel(level);
    }

    public GraphNodeBase.ScaleState GetTracker()
    {
        return this.tracker;
    }

    public void CreateTracker(int x, int size, int phase)
    {
        this.tracker = new GraphNodeBase.ScaleState(x, size, phase);
    }

    /// <summary>
    /// Does nothing when no tracker has been created.
    /// </summary>
    public void SetTrackerRemaining(int px)
    {
        if ((this.tracker != null))
        {
            this.tracker.Remaining = px;
        }
    }

    public void AddSize(int px)
    {
        this.size += px;
    }

    public void SetDepth(int edgelevel)
    {
        this.depth = edgelevel;
    }

    public void SetOffset(int dashX)
    {
        this.Offset = dashX;
    }

    public int GetOffset()
    {
        return this.Offset;
    }

    public void SetWeight(int angle)
    {
        this.weight = angle;
    }

    public int GetWeight()
    {
        return this.weight;
    }

    public int GetDepth()
    {
        return this.depth;
    }

    public override void Accept(ArgumentSet other)
    {
        base.Accept(other);
        // After the base handling, a GraphNodeBase peer adopts this node in turn.
        if ((other is GraphNodeBase))
        {
            ((GraphNodeBase)other).Adopt(this);
        }
    }

    /// <summary>
    /// Each of these four queries reads one PropertyRegistry flag id, shown in its return line.
    /// </summary>
    public bool IsFixedWidth()
    {
        return this.HasFlag(PropertyRegistry.EnabledFlagId);
    }

    public bool IsFixedHeight()
    {
        return this.HasFlag(PropertyRegistry.VisibleFlagId);
    }

    public bool IsVisible()
    {
        return this.HasFlag(PropertyRegistry.ActiveFlagId);
    }

    public bool IsCollapsed()
    {
        return this.HasFlag(PropertyRegistry.ShowBorderId);
    }

    public virtual bool AdvanceTime(double len, int CRD, int NMG)
    {
        if ((this.tracker != null))
        {
            // Position moves by the tracker's change in Remaining, which is usually negative. The
            // method returns false in every case.
            this.SetPosition((this.GetPosition() + this.tracker.Advance(len)));
        }

        return false;
    }

    public void Grow(int px)
    {
        this.AddSize(px);
        this.PropagateGrowth(px);
    }

    protected void PropagateGrowth(int px)
    {
        // A non-null parent of any other type receives nothing, so growth stops there.
        if ((this.GetParent() is GraphNodeBase))
        {
            ((GraphNodeBase)this.GetParent()).Grow(px);
        }
        else if ((this.GetParent() is ActionResult2))
        {
            ((ActionResult2)this.GetParent()).Grow(px);
        }
        else if ((this.GetParent() == null))
        {
            this.pendingGrowth += px;
        }
    }

    internal virtual int ComputeDepth()
    {
        return this.GetDepth();
    }

    internal virtual int MeasureWidth()
    {
        return this.MeasureContentWidth();
    }

    public virtual System.Collections.Generic.List<MatchBranch> CollectItems(System.Collections.Generic.List<MatchBranch> justifyComponents)
    {
        // The indent is passed to MatchBranch in a one-element array. The same list is returned
        // after one entry is appended.
        int[] indent = new int[1];
        indent[0] = this.GetIndent();
        justifyComponents.Add(new MatchBranch(this, indent));
        return justifyComponents;
    }

    public bool IsSelfOrDescendant(GraphNodeBase parent)
    {
        GraphNodeBase testItem = parent;
        // Reference comparison: a node counts as its own descendant.
        if ((object)testItem != (object)this)
        {
            return this.HasAncestor(parent);
        }
        return true;
    }

    public bool HasAncestor(GraphNodeBase parent)
    {
        // The walk checks each parent and ends at the first parent that is not a GraphNodeBase, or
        // at the root.
        ArgumentSet testItem = this.GetParent();
        while ((testItem != null))
        {
            if ((object)testItem == (object)parent)
            {
                return true;
            }

            if ((testItem is GraphNodeBase))
            {
                testItem = ((GraphNodeBase)testItem).GetParent();
            }
            else
            {
                testItem = null;
            }
        }

        return false;
    }

    internal class ScaleState
    {

        public ScaleState(int x, int size, int phase)
        {
            this.Position = x;
            this.Length = size;
            this.Remaining = phase;
        }

        /// <summary>
        /// Scales Remaining by val, truncating toward zero, and returns the change. For example,
        /// Remaining 100 with val 0.75 becomes 75 and returns -25.
        /// </summary>
        internal int Advance(double val)
        {
            int ret = this.Remaining;
            this.Remaining = (int)(this.Remaining * val);
            return this.Remaining - ret;
        }

        internal int Position;

        internal int Length;

        internal int Remaining;
    }

    protected int depth;

    internal int ordinal;

    protected int weight;

    protected int Offset;

    private int pendingGrowth;

    protected GraphNodeBase.ScaleState tracker;
}
