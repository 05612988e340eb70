/*
 * Keeps an ordered run of TimingNode items between a start and an end time and lays them out
 * against a bound, moving items into and out of a chain of further segments when they overflow or
 * leave room. Segments link upward through the parent and downward through the next node, and the
 * owning TextFitLayout holds them in its block list and supplies bounds and options. All routines
 * go through the leading/trailing helpers, so one option flips every walk from first-to-last to
 * last-to-first. Rebalance positions the items, pushes overflowing trailing items to the parent
 * (creating it if needed), pulls items back while they fit, and then repeats this up the chain.
 */
using System.Collections.Generic;

internal sealed class SegmentNode
{
    /// <summary>
    /// Flags the leading item as visited and the trailing item as marked, which ApplyWeightedCost
    /// later tests on neighbouring items. The list must hold at least one item because First and
    /// Last are dereferenced. Limits and item links are computed once here from the initial order.
    /// </summary>
    internal SegmentNode(TextFitLayout layout, double start, double end, LinkedList<TimingNode> nodes, int depth)
    {
        this.Initialize(layout, start, end, depth, nodes);
        if (this.IsReversed())
        {
            nodes.Last.Value.SetIsVisited(true);
            nodes.First.Value.SetIsMarked(true);
        }
        else
        {
            nodes.First.Value.SetIsVisited(true);
            nodes.Last.Value.SetIsMarked(true);
        }
        this.ComputeLimits();
        this.LinkItems();
    }

    /// <summary>
    /// Builds a one-item segment, as PushToParent does for a new parent; unlike the list
    /// constructor it sets no visited or marked flags, limits or links, and places the item at the
    /// segment's start.
    /// </summary>
    internal SegmentNode(TextFitLayout layout, double start, double end, TimingNode node, int depth)
    {
        var linkedList = new LinkedList<TimingNode>();
        linkedList.AddLast(node);
        node.SetEarliestStart(start);
        this.Initialize(layout, start, end, depth, linkedList);
    }

    internal LinkedList<TimingNode> GetItems()
    {
        return this.items;
    }

    private void SetItems(LinkedList<TimingNode> value)
    {
        this.items = value;
    }

    internal double GetEndTime()
    {
        return this.endTime;
    }

    internal void SetEndTime(double value)
    {
        this.endTime = value;
    }

    internal double GetStartTime()
    {
        return this.startTime;
    }

    private void SetStartTime(double value)
    {
        this.startTime = value;
    }

    internal double GetLeftLimit()
    {
        return this.leftLimit;
    }

    private void SetLeftLimit(double value)
    {
        this.leftLimit = value;
    }

    internal double GetRightLimit()
    {
        return this.rightLimit;
    }

    private void SetRightLimit(double value)
    {
        this.rightLimit = value;
    }

    internal TextFitLayout GetOwner()
    {
        return this.owner;
    }

    internal void SetOwner(TextFitLayout value)
    {
        this.owner = value;
    }

    internal SegmentNode GetParent()
    {
        return this.parent;
    }

    internal void SetParent(SegmentNode value)
    {
        this.parent = value;
    }

    internal SegmentNode GetNextNode()
    {
        return this.nextNode;
    }

    internal void SetNextNode(SegmentNode value)
    {
        this.nextNode = value;
    }

    internal int GetLevel()
    {
        return this.level;
    }

    private void SetLevel(int value)
    {
        this.level = value;
    }

    internal bool IsDirty()
    {
        return this.dirty;
    }

    internal void SetDirty(bool value)
    {
        this.dirty = value;
    }

    /// <summary>
    /// Links each item to the one before it in leading order and stores the gap between them as
    /// padding, which AddLeading and AddTrailing reuse when an item moves. The first item, and any
    /// item whose lock state differs from its predecessor's, gets no parent and zero padding.
    /// Example going forward: previous max start 40 and item min start 46 give padding 6.
    /// </summary>
    private void LinkItems()
    {
        var previousNode = null as LinkedListNode<TimingNode>;
        for (var node = this.GetLeadingNode(); node != null; node = this.GetNext(node))
        {
            var value = node.Value;
            var previous = previousNode == null ? null : previousNode.Value;
            var lockChanged = previous != null && !(previous.GetIsLocked() == value.GetIsLocked());
            value.SetParent(lockChanged ? null : previous);
            value.SetPadding(previous == null | lockChanged ? 0.0 : this.IsReversed() ? previous.GetMinStart() - value.GetMaxStart() : value.GetMinStart() - previous.GetMaxStart());
            previousNode = node;
        }
    }

    private void Initialize(TextFitLayout layout, double start, double end, int depth, LinkedList<TimingNode> nodes)
    {
        this.SetLevel(depth);
        this.SetOwner(layout);
        this.SetItems(nodes);
        this.SetStartTime(start);
        this.SetEndTime(end);
        foreach (var current in this.GetItems())
        {
            current.Attach(this);
        }
    }

    /// <summary>
    /// Going forward, the left limit becomes the end of the last non-root item; reversed, the right
    /// limit becomes the earliest start of the first non-root item. If every item is a root, the
    /// limit stays 0.
    /// </summary>
    private void ComputeLimits()
    {
        if (this.IsReversed())
        {
            var node = this.GetItems().First;
            while (node != null && node.Value.GetIsRoot())
            {
                node = node.Next;
            }
            if (node != null)
            {
                this.SetRightLimit(node.Value.GetEarliestStart());
                return;
            }
        }
        else
        {
            var node = this.GetItems().Last;
            while (node != null && node.Value.GetIsRoot())
            {
                node = node.Previous;
            }
            if (node != null)
            {
                this.SetLeftLimit(node.Value.GetEnd());
            }
        }
    }

    internal double GetLastEnd()
    {
        if (this.GetItems().Count == 0)
        {
            return 0.0;
        }

        return this.GetItems().Last.Value.GetEnd();
    }

    /// <summary>
    /// Computed lazily and cached, with 0.0 meaning not yet computed, so a bound that really is 0
    /// is recomputed on each call. With a region it depends on the owner's region edge and leading
    /// offset, otherwise on option values alone.
    /// </summary>
    private double GetRightBound()
    {
        if (this.rightBound == 0.0)
        {
            this.rightBound = this.GetOwner().HasRegion() ? this.GetOwner().GetRight(this.GetOwner().GetOptions().fthb()) + this.GetOwner().GetOptions().fthl() - this.GetOwner().GetLeadingOffset() : this.GetOwner().GetOptions().fthp() + this.GetOwner().GetOptions().fthl();
        }
        return this.rightBound;
    }

    private bool IsReversed()
    {
        return this.GetOwner().GetOptions().fthv();
    }

    private TimingNode GetLeadingItem()
    {
        return this.IsReversed() ? this.GetTail() : this.GetHead();
    }

    private TimingNode GetTrailingItem()
    {
        return this.IsReversed() ? this.GetHead() : this.GetTail();
    }

    /// <summary>
    /// The leading edge is where an item begins in the walk direction (earliest start forward, end
    /// reversed); GetTrailingEdge gives the opposite side.
    /// </summary>
    private double GetLeadingEdge(TimingNode node)
    {
        return !this.IsReversed() ? node.GetEarliestStart() : node.GetEnd();
    }

    private double GetTrailingEdge(TimingNode node)
    {
        return !this.IsReversed() ? node.GetEnd() : node.GetEarliestStart();
    }

    private double GetBound()
    {
        return !this.IsReversed() ? this.GetRightBound() : this.GetLeftBound();
    }

    private double GetLeftBound()
    {
        if (this.leftBound == 0.0)
        {
            this.leftBound = this.GetOwner().HasRegion() ? this.GetOwner().GetLeft(this.GetOwner().GetOptions().fthb()) + this.GetOwner().GetOptions().fthn() - this.GetOwner().GetLeadingOffset() : this.GetOwner().GetOptions().fthr() + this.GetOwner().GetOptions().fthn();
        }
        return this.leftBound;
    }

    private LinkedListNode<TimingNode> GetLeadingNode()
    {
        return !this.IsReversed() ? this.GetItems().First : this.GetItems().Last;
    }

    private LinkedListNode<TimingNode> GetTrailingNode()
    {
        return !this.IsReversed() ? this.GetItems().Last : this.GetItems().First;
    }

    private LinkedListNode<TimingNode> GetNext(LinkedListNode<TimingNode> node)
    {
        return !this.IsReversed() ? node.Next : node.Previous;
    }

    private LinkedListNode<TimingNode> GetPrevious(LinkedListNode<TimingNode> node)
    {
        return !this.IsReversed() ? node.Previous : node.Next;
    }

    /// <summary>
    /// Sign for distances along the walk, so a shift of 10 raises earliest starts by 10 going
    /// forward and lowers them by 10 reversed.
    /// </summary>
    private double GetDirection()
    {
        return !this.IsReversed() ? 1.0 : -1.0;
    }

    private double GetTrailingEnd()
    {
        if (this.GetItems().Count == 0)
        {
            return 0.0;
        }
        return this.GetTrailingEdge(this.GetTrailingItem());
    }

    private double GetLimit()
    {
        return !this.IsReversed() ? this.GetLeftLimit() : this.GetRightLimit();
    }

    /// <summary>
    /// ExceedsBound and IsWithinBound both compare strictly, so a position exactly on the bound
    /// neither exceeds it nor is within it.
    /// </summary>
    private bool ExceedsBound(double position)
    {
        return !this.IsReversed() ? position > this.GetBound() : position < this.GetBound();
    }

    private bool IsWithinBound(double position)
    {
        return !this.IsReversed() ? position < this.GetBound() : position > this.GetBound();
    }

    private TimingNode GetHead()
    {
        if (this.GetItems().Count == 0)
        {
            return null;
        }
        return this.GetItems().First.Value;
    }

    private TimingNode GetTail()
    {
        if (this.GetItems().Count == 0)
        {
            return null;
        }
        return this.GetItems().Last.Value;
    }

    private int GetCount()
    {
        return this.GetItems().Count;
    }

    internal bool IsLocked()
    {
        return this.locked;
    }

    internal void SetLocked(bool value)
    {
        this.locked = value;
    }

    internal bool IsDetached()
    {
        return this.detached;
    }

    internal void SetDetached(bool value)
    {
        this.detached = value;
    }

    /// <summary>
    /// Places a node in front of the current leading item and assumes the segment is not empty. The
    /// leading item's padding is kept only if that item was linked to this node. Example going
    /// forward: leading min start 100, padding 5 and node offset 20 give earliest start 75. Marking
    /// dirty makes the next PositionItems trim and reposition.
    /// </summary>
    private void AddLeading(TimingNode node)
    {
        node.Attach(this);
        var leading = this.GetLeadingItem();
        double padding = leading.GetParent() == node ? leading.GetPadding() : 0.0;
        if (this.IsReversed())
        {
            double position = leading.GetMaxStart() + padding;
            node.SetEarliestStart(node.GetOffset() >= 0.0 ? position : position - node.GetOffset());
            this.GetItems().AddLast(node);
        }
        else
        {
            double position = leading.GetMinStart() - padding;
            node.SetEarliestStart(node.GetOffset() >= 0.0 ? position - node.GetOffset() : position);
            this.GetItems().AddFirst(node);
        }
        this.SetDirty(true);
    }

    /// <summary>
    /// Places a node after the trailing item, keeping the node's padding only if it was linked to
    /// that item. Example going forward: trailing max start 50 and padding 4 give earliest start 54
    /// for offset 12, or 57 for offset -3. Roots are counted so rootCount stays in step with
    /// RemoveTrailing.
    /// </summary>
    private void AddTrailing(TimingNode node)
    {
        node.Attach(this);
        node.UpdateFinish(this.GetEndTime());
        var trailing = this.GetTrailingItem();
        double padding = node.GetParent() == trailing ? node.GetPadding() : 0.0;
        if (this.IsReversed())
        {
            double position = trailing.GetMinStart() - padding;
            node.SetEarliestStart(node.GetOffset() >= 0.0 ? position - node.GetOffset() : position);
            this.GetItems().AddFirst(node);
        }
        else
        {
            double position = trailing.GetMaxStart() + padding;
            node.SetEarliestStart(node.GetOffset() >= 0.0 ? position : position - node.GetOffset());
            this.GetItems().AddLast(node);
        }
        if (node.GetIsRoot())
        {
            this.rootCount++;
        }
    }

    /// <summary>
    /// Subtracts the item's offset from removedOffset, which feeds the lock shift and stops
    /// IsUnchanged from reporting true. If this empties the segment, RemoveIfEmpty unlinks it from
    /// the chain and from the owner's blocks.
    /// </summary>
    private void RemoveLeading()
    {
        this.removedOffset -= this.GetLeadingItem().GetOffset();
        if (this.IsReversed())
        {
            this.GetItems().RemoveLast();
        }
        else
        {
            this.GetItems().RemoveFirst();
        }
        this.RemoveIfEmpty();
        this.SetDirty(true);
    }

    /// <summary>
    /// Mirrors the root count of AddTrailing; it neither marks the segment dirty nor removes it
    /// when empty.
    /// </summary>
    private void RemoveTrailing()
    {
        if (this.GetTrailingItem().GetIsRoot())
        {
            this.rootCount--;
        }
        if (this.IsReversed())
        {
            this.GetItems().RemoveFirst();
            return;
        }
        this.GetItems().RemoveLast();
    }

    /// <summary>
    /// Drops the node from its graph's collection as well as from this list, unlike the leading and
    /// trailing removals.
    /// </summary>
    private void RemoveItem(TimingNode node)
    {
        _ = node.GetGraph().cewe().Remove(node);
        _ = this.GetItems().Remove(node);
    }

    /// <summary>
    /// Sets unchanged and returns early when nothing can have moved, which Rebalance uses to skip
    /// overflow pushing. Otherwise the first shift aligns the leading item's leading edge with the
    /// start time, e.g. start 10 and leading earliest start 4 give a shift of 6 for every item. The
    /// lock and weighted-cost steps may then replace or extend the shift item by item.
    /// </summary>
    private void PositionItems()
    {
        this.unchanged = false;
        this.TrimLeadingRoots();
        double shift = 0.0;
        if (this.GetItems().Count == 0)
        {
            return;
        }
        if (this.IsUnchanged())
        {
            this.unchanged = true;
            return;
        }
        shift += this.GetStartTime() - this.GetLeadingEdge(this.GetLeadingItem());
        int index = 1;
        for (var node = this.GetLeadingNode(); node != null; node = this.GetNext(node))
        {
            var value = node.Value;
            // The leading item is not counted as a root here, only the ones after it.
            if (index != 1 && value.GetIsRoot())
            {
                this.rootCount++;
            }
            value.Attach(this);
            this.ApplyLockOffset(node, ref shift);
            this.ApplyWeightedCost(node, ref shift);
            value.SetEarliestStart(value.GetEarliestStart() + shift);
            value.UpdateFinish(this.GetEndTime());
            index++;
        }
    }

    /// <summary>
    /// True only when no flag or removed offset shows a change and each item reports its current
    /// state as its initial one.
    /// </summary>
    private bool IsUnchanged()
    {
        if (this.IsLocked() || this.IsDetached() || this.IsDirty() || this.removedOffset != 0.0)
        {
            return false;
        }
        foreach (var current in this.GetItems())
        {
            if (!current.IsCurrentInitial())
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Where a locked run begins (reversed only) or ends inside a locked segment, the shift is
    /// replaced rather than added to. The new value is the owner's ftef plus removedOffset in the
    /// walk direction. For a reversed run start whose graph is not anchored and that has a
    /// predecessor, it is instead the gap from the item's end to the predecessor's earliest start.
    /// </summary>
    private void ApplyLockOffset(LinkedListNode<TimingNode> node, ref double shift)
    {
        var previous = node == null ? null : this.GetPrevious(node);
        if (this.IsReversed() && node != null && node.Value.GetIsLocked() && (previous == null || !previous.Value.GetIsLocked()) && this.IsLocked())
        {
            shift = IsGraphAnchored(node.Value) || previous == null ? this.GetDirection() * (this.GetOwner().ftef + this.removedOffset) : previous.Value.GetEarliestStart() - node.Value.GetEnd();
        }
        if (node != null && previous != null && previous.Value.GetIsLocked() && (!node.Value.GetIsLocked() & this.IsLocked()))
        {
            shift = this.GetDirection() * (this.GetOwner().ftef + this.removedOffset);
        }
    }

    private static bool IsGraphAnchored(TimingNode node)
    {
        return node.GetGraph().cewf().blwm().fvdw();
    }

    /// <summary>
    /// Spreads the free space between the trailing edge and a bound over the gaps after root items.
    /// A trailing root is left out of the count and measured by its leading edge. Nothing happens
    /// with fewer than two items, a surplus of 1 or less, or no roots. Example going forward: bound
    /// 200, trailing edge 170 and rootCount 3 give step 10; items after the first root move 10,
    /// those after the second 20, and the leading item never moves.
    /// </summary>
    private void DistributeSurplus(double bound)
    {
        if (this.GetCount() < 2)
        {
            return;
        }
        double trailingEdge = this.GetTrailingEdge(this.GetTrailingItem());
        if (this.GetTrailingItem().GetIsRoot())
        {
            this.rootCount--;
            trailingEdge = this.GetLeadingEdge(this.GetTrailingItem());
        }
        double surplus =
            (bound - trailingEdge) * this.GetDirection();
        if (surplus <= 1.0)
        {
            return;
        }
        if (this.rootCount <= 0)
        {
            return;
        }
        var step = surplus / this.rootCount;
        double offset = 0.0;
        var node = this.GetNext(this.GetLeadingNode());
        while (node != null)
        {
            var value = node.Value;
            value.SetEarliestStart(value.GetEarliestStart() + this.GetDirection() * offset);
            if (node.Value.GetIsRoot())
            {
                offset += step;
            }
            node = this.GetNext(node);
        }
    }

    /// <summary>
    /// Runs only after a change; leading roots are dropped from the list and the graph while at
    /// least two items remain, so one item always stays.
    /// </summary>
    private void TrimLeadingRoots()
    {
        if (!this.IsDirty())
        {
            return;
        }
        while (this.GetItems().Count >= 2 && this.GetLeadingItem().GetIsRoot())
        {
            this.RemoveItem(this.GetLeadingItem());
        }
    }

    /// <summary>
    /// The flags come from the list constructor, which sets visited on a leading item and marked on
    /// a trailing one. Where such a pair of non-root items meets, the item's weighted cost is added
    /// to the running shift, so it carries on to later items unless a lock offset replaces the
    /// shift.
    /// </summary>
    private void ApplyWeightedCost(LinkedListNode<TimingNode> node, ref double shift)
    {
        var previous = this.GetPrevious(node);
        if (previous != null && previous.Value.GetIsMarked() && node.Value.GetIsVisited() && !previous.Value.GetIsRoot() && !node.Value.GetIsRoot())
        {
            shift += this.GetDirection() * node.Value.ComputeWeightedCost();
        }
    }

    /// <summary>
    /// Positions must be current before the overflow checks. When PositionItems reports unchanged,
    /// the overflow loop is skipped and only pulling may run, and only when CanRebalanceUnchanged
    /// holds. Each overflow pass pushes non-root trailing items until a root becomes the trailing
    /// item or one item is left, or pushes a trailing root alone. The same steps then run for each
    /// parent up the chain.
    /// </summary>
    internal void Rebalance()
    {
        this.PositionItems();
        bool flag = this.unchanged && this.CanRebalanceUnchanged();
        if (this.GetOwner().GetOptions().fthf() && (!this.unchanged || flag))
        {
            while (!this.unchanged && this.IsOverflowing())
            {
                // With no roots there is no break point to push at, so the overflow stays.
                if (this.rootCount == 0)
                {
                    break;
                }
                do
                {
                    if (this.GetTrailingItem().GetIsRoot())
                    {
                        this.PushToParent();
                        break;
                    }
                    this.PushToParent();
                } while (!this.GetTrailingItem().GetIsRoot() && this.GetCount() > 1);
            }
            // When a parent empties during a pull, RemoveIfEmpty points this segment's parent at
            // the next segment up, so pulling continues from there.
            while (this.CanPullFromParent())
            {
                this.PullFromParent();
            }
        }
        if (this.GetParent() != null)
        {
            this.GetParent().Rebalance();
        }
    }

    /// <summary>
    /// True only when the parent is non-empty, locked and starts with a locked item, and this
    /// segment holds at least one non-root item.
    /// </summary>
    private bool CanRebalanceUnchanged()
    {
        return this.GetParent() != null && this.GetParent().GetCount() > 0 && this.GetParent().IsLocked() && this.GetParent().GetLeadingItem().GetIsLocked() && this.HasNonRootItems();
    }

    private bool HasNonRootItems()
    {
        foreach (var current in this.GetItems())
        {
            if (!current.GetIsRoot())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Works only with the fthd option. With a region, the surplus is measured to the region bound
    /// when this segment has a parent or is the owner's only block; otherwise only a locked segment
    /// distributes it, up to its limit from ComputeLimits.
    /// </summary>
    internal void ApplySurplus()
    {
        if (!this.GetOwner().GetOptions().fthd())
        {
            return;
        }
        if (this.GetOwner().HasRegion() && (this.GetParent() != null || this.GetOwner().GetBlocks().Count == 1))
        {
            this.DistributeSurplus(this.GetBound());
            return;
        }
        if (this.IsLocked())
        {
            this.DistributeSurplus(this.GetLimit());
        }
    }

    /// <summary>
    /// Example going forward: trailing end 150, parent leading width 30 and bound 190 give 180,
    /// which is below 190, so an item can be pulled. An empty segment's trailing end counts as 0.
    /// </summary>
    private bool CanPullFromParent()
    {
        return this.GetParent() != null && this.GetParent().GetCount() > 0 && this.IsWithinBound(this.GetTrailingEnd() + this.GetDirection() * this.GetParent().GetLeadingWidth());
    }

    /// <summary>
    /// If this segment already ends in a root and the parent's leading item is also a root, that
    /// root is discarded from the parent and its graph instead of moved, and the parent is marked
    /// dirty. Otherwise the parent's leading item moves to this segment's trailing end, and
    /// RemoveLeading may delete the parent if it empties.
    /// </summary>
    private void PullFromParent()
    {
        if (this.GetTrailingItem().GetIsRoot() && this.GetParent().GetCount() > 1 && this.GetParent().GetLeadingItem().GetIsRoot())
        {
            var root = this.GetParent().GetLeadingItem();
            this.GetParent().RemoveItem(root);
            this.GetParent().SetDirty(true);
            return;
        }
        var node = this.GetParent().GetLeadingItem();
        node.Attach(this.GetParent());
        this.GetParent().RemoveLeading();
        this.AddTrailing(node);
    }

    /// <summary>
    /// Tests the trailing edge of the last non-root item, ignoring trailing roots. A two-item
    /// segment whose trailing item is a span or a root never counts as overflowing, so it is not
    /// split.
    /// </summary>
    private bool IsOverflowing()
    {
        if (this.GetCount() < 2)
        {
            return false;
        }
        var node = this.GetTrailingNode();
        while (node != null && node.Value.GetIsRoot())
        {
            node = this.GetPrevious(node);
        }
        return node != null && this.ExceedsBound(this.GetTrailingEdge(node.Value)) && (this.GetCount() != 2 || (!this.GetTrailingItem().GetIsSpan() && !this.GetTrailingItem().GetIsRoot()));
    }

    /// <summary>
    /// With no parent, a new one is made one level higher with an end time one line step below this
    /// segment's; it is added to the owner's blocks and linked back through its next node.
    /// </summary>
    private void PushToParent()
    {
        var item = this.GetTrailingItem();
        if (this.GetParent() != null)
        {
            this.GetParent().AddLeading(item);
        }
        else
        {
            this.SetParent(new SegmentNode(this.GetOwner(), this.GetStartTime(), this.GetEndTime() - this.GetOwner().GetLineStep(), item, this.GetLevel() + 1));
            this.GetOwner().GetBlocks().Add(this.GetParent());
            this.GetParent().SetNextNode(this);
        }
        this.RemoveTrailing();
    }

    /// <summary>
    /// The room a pull needs: the offset of a leading root, or the summed offsets of items up to
    /// the first root. Example: offsets 5 and 7 followed by a root give 12.
    /// </summary>
    private double GetLeadingWidth()
    {
        if (this.GetLeadingItem().GetIsRoot())
        {
            return this.GetLeadingItem().GetOffset();
        }
        double width = 0.0;
        var node = this.GetLeadingNode();
        while (node != null)
        {
            if (node.Value.GetIsRoot())
            {
                break;
            }
            width += node.Value.GetOffset();
            node = this.GetNext(node);
        }
        return width;
    }

    /// <summary>
    /// Unlinks an empty segment. Each segment above drops one level and takes over the end time of
    /// the one below, the parent also takes this segment's next node, and the next node's parent
    /// skips over this one. The segment then leaves the owner's blocks.
    /// </summary>
    private void RemoveIfEmpty()
    {
        if (this.GetCount() != 0)
        {
            return;
        }
        if (this.GetParent() != null)
        {
            this.GetParent().ShiftUp();
            this.GetParent().SetDetached(true);
            this.GetParent().SetEndTime(this.GetEndTime());
            this.GetParent().SetLevel(this.GetLevel());
            this.GetParent().SetNextNode(this.GetNextNode());
        }
        if (this.GetNextNode() != null)
        {
            this.GetNextNode().SetParent(this.GetParent());
        }
        _ = this.GetOwner().GetBlocks().Remove(this);
    }

    /// <summary>
    /// Recurses to the top first, so each parent copies this segment's end time before this segment
    /// overwrites its own from its next node. A next node must be set, as PushToParent does.
    /// </summary>
    private void ShiftUp()
    {
        if (this.GetParent() != null)
        {
            this.GetParent().ShiftUp();
        }
        this.SetLevel(this.GetLevel() - 1);
        this.SetEndTime(this.GetNextNode().GetEndTime());
        this.SetDetached(true);
    }

    /// <summary>
    /// Recomputes each item's finish from the current end time, so items follow end-time changes
    /// such as those made by ShiftUp or RemoveIfEmpty.
    /// </summary>
    internal void UpdateAllStartTimes()
    {
        foreach (var current in this.GetItems())
        {
            current.UpdateFinish(this.GetEndTime());
        }
    }

    /// <summary>
    /// Both bounds are cached by their getters, and 0 means not yet computed.
    /// </summary>
    private double rightBound;
    private double leftBound;
    private LinkedList<TimingNode> items;
    private double endTime;
    private double startTime;
    private double leftLimit;
    private double rightLimit;
    private TextFitLayout owner;
    private SegmentNode parent;
    private SegmentNode nextNode;
    private int level;
    private bool dirty;
    private bool locked;
    private bool detached;
    /// <summary>
    /// Root count used to divide the surplus and to stop overflow pushing; raised by AddTrailing
    /// and PositionItems, lowered by RemoveTrailing and DistributeSurplus.
    /// </summary>
    private int rootCount;
    /// <summary>
    /// Running negative sum of the offsets of items removed from the leading end.
    /// </summary>
    private double removedOffset;
    /// <summary>
    /// Set by PositionItems and read by Rebalance to choose between pushing and pulling only.
    /// </summary>
    private bool unchanged;
}
