/*
 * Lays out a run of items along a line and moves items that pass the line limit into a chained
 * child segment. The segments form a list linked by parent and child; each child is one depth
 * deeper and has its position reduced by afnz(). Layout first rearranges item coordinates from the
 * segment start. Then, when afof().afqe() is set, it pushes trailing items to the child while the
 * line overflows, pulls leading items back while they fit, and recurses into the child. Balance
 * spreads leftover width across the items whose cxba() is true. A segment that loses all its items
 * unlinks itself and lifts its descendants by one depth, and the context's afnx() list is kept in
 * step with the chain.
 */
using System.Collections.Generic;

internal sealed class FlowSegment
{
    /// <summary>
    /// Counts the items with cxba() true. AppendItem and RemoveLastItem keep it current, and
    /// ArrangeItems recounts it without counting a leading item. Layout stops wrapping when it
    /// reaches zero.
    /// </summary>
    private int spaceCount;

    /// <summary>
    /// Is reduced by the width of each item removed from the front. ApplyBreakOffset adds it to
    /// afnj when it restarts the offset after a break.
    /// </summary>
    private double leadingOffset;

    /// <summary>
    /// Cache for GetLineLimit, where zero means the value has not been computed yet.
    /// </summary>
    private double lineLimit;

    private LinkedList<krn> items;

    /// <summary>
    /// Passed to every item through cxas. A child's value is its parent's value minus afnz().
    /// </summary>
    private double position;

    /// <summary>
    /// The coordinate where ArrangeItems places the first item.
    /// </summary>
    private double start;

    /// <summary>
    /// The end of the last item whose cxba() is false, set only by the list constructor. Balance
    /// stretches the root segment to this width.
    /// </summary>
    private double anchor;

    private nt context;

    private FlowSegment child;

    private FlowSegment parent;

    /// <summary>
    /// One more than the parent's depth. DetachIfEmpty and DecreaseDepth lower it when a segment in
    /// between is removed.
    /// </summary>
    private int depth;

    /// <summary>
    /// Set when an item is prepended or removed from the front, which makes TrimLeadingSpaces act.
    /// Nothing in this class clears it.
    /// </summary>
    private bool dirty;

    private bool root;

    private bool finalized;

    /// <summary>
    /// The list must not be empty, because First and Last are read directly. The first item gets
    /// cxbc(true) and the last gets cxbe(true).
    /// </summary>
    internal FlowSegment(nt context, double start, double position, LinkedList<krn> items, int depth)
    {
        this.Initialize(context, start, position, depth, items);

        items.First.Value.cxbc(true);
        items.Last.Value.cxbe(true);
        this.UpdateAnchor();
    }

    /// <summary>
    /// Used by PushLastToChild. The single item is moved to start, so a wrapped item begins at the
    /// line start.
    /// </summary>
    internal FlowSegment(nt context, double start, double position, krn item, int depth)
    {
        LinkedList<krn> itemList = new LinkedList<krn>();
        itemList.AddLast(item);
        item.cxaq(start);

        this.Initialize(context, start, position, depth, itemList);
    }

    internal LinkedList<krn> GetItems()
    {
        return this.items;
    }

    private void SetItems(LinkedList<krn> a)
    {
        this.items = a;
    }

    internal double GetPosition()
    {
        return this.position;
    }

    internal void SetPosition(double a)
    {
        this.position = a;
    }

    internal double GetStart()
    {
        return this.start;
    }

    private void SetStart(double a)
    {
        this.start = a;
    }

    internal double GetAnchor()
    {
        return this.anchor;
    }

    private void SetAnchor(double a)
    {
        this.anchor = a;
    }

    internal nt GetContext()
    {
        return this.context;
    }

    internal void SetContext(nt a)
    {
        this.context = a;
    }

    internal FlowSegment GetChild()
    {
        return this.child;
    }

    internal void SetChild(FlowSegment a)
    {
        this.child = a;
    }

    internal FlowSegment GetParent()
    {
        return this.parent;
    }

    internal void SetParent(FlowSegment a)
    {
        this.parent = a;
    }

    internal int GetDepth()
    {
        return this.depth;
    }

    private void SetDepth(int a)
    {
        this.depth = a;
    }

    internal bool IsDirty()
    {
        return this.dirty;
    }

    internal void SetDirty(bool a)
    {
        this.dirty = a;
    }

    private void Initialize(nt context, double start, double position, int depth, LinkedList<krn> items)
    {
        this.SetDepth(depth);
        this.SetContext(context);
        this.SetItems(items);
        this.SetStart(start);
        this.SetPosition(position);
    }

    private void UpdateAnchor()
    {
        // Scans from the end and stops at the first item whose cxba() is false. If every item has
        // it set, the anchor stays 0.
        for (var node = this.GetItems().Last; node != null; node = node.Previous)
        {
            if (!node.Value.cxba())
            {
                this.SetAnchor(node.Value.cxat());

                break;
            }
        }
    }

    internal double GetEndPosition()
    {
        if (this.GetItems().Count == 0)
        {
            return 0.0;
        }

        return this.GetItems().Last.Value.cxat();
    }

    /// <summary>
    /// Computed on first use from the context. If afoj() is true it is afow(afof().afqa()) plus
    /// afqi() minus afom(); otherwise it is afqm() plus afqi(). A computed value of 0 is worked out
    /// again on every call.
    /// </summary>
    private double GetLineLimit()
    {
        if (this.lineLimit == 0.0)
        {
            this.lineLimit = this.GetContext().afoj()
                ? this.GetContext().afow(this.GetContext().afof().afqa())
                  + this.GetContext().afof().afqi() - this.GetContext().afom()
                : this.GetContext().afof().afqm() + this.GetContext().afof().afqi();
        }

        return this.lineLimit;
    }

    /// <summary>
    /// Also sets this segment as the item's owner through cxal, so the first item points back here
    /// after every read through this method.
    /// </summary>
    private krn GetFirstItem()
    {
        if (this.GetItems().Count == 0)
        {
            return null;
        }

        var first = this.GetItems().First.Value;
        first.cxal(this);
        return first;
    }

    private krn GetLastItem()
    {
        return this.GetItems().Count == 0
            ? null
            : this.GetItems().Last.Value;
    }

    private int GetItemCount()
    {
        return this.GetItems().Count;
    }

    internal bool IsRoot()
    {
        return this.root;
    }

    internal void SetRoot(bool a)
    {
        this.root = a;
    }

    internal bool IsFinalized()
    {
        return this.finalized;
    }

    internal void SetFinalized(bool a)
    {
        this.finalized = a;
    }

    /// <summary>
    /// Places the item so that it ends where the current first item begins. Example: a first item
    /// at 50 and a width of 12 put the new item at 38.
    /// </summary>
    private void PrependItem(krn item)
    {
        item.cxaq(this.GetFirstItem().cxap() - item.cxau());
        this.GetItems().AddFirst(item);

        this.SetDirty(true);
    }

    /// <summary>
    /// The new item becomes owned by this segment, takes this segment's position and starts at the
    /// current end. Example: an end of 120 puts it at 120.
    /// </summary>
    private void AppendItem(krn item)
    {
        item.cxal(this);
        item.cxas(this.GetPosition());
        item.cxaq(this.GetEndPosition());

        this.GetItems().AddLast(item);
        if (item.cxba())
        {
            this.spaceCount++;
        }
    }

    private void RemoveFirstItem()
    {
        // Removing the item can leave the segment empty, and DetachIfEmpty then unlinks it from
        // the chain.
        this.leadingOffset -= this.GetFirstItem().cxau();
        this.GetItems().RemoveFirst();
        this.DetachIfEmpty();

        this.SetDirty(true);
    }

    private void RemoveLastItem()
    {
        if (this.GetLastItem().cxba())
        {
            this.spaceCount--;
        }

        this.GetItems().RemoveLast();
    }

    /// <summary>
    /// Removes the item from the list returned by its cxaj().eifk() as well as from this segment.
    /// </summary>
    private void RemoveItem(krn item)
    {
        item.cxaj().eifk().Remove(item);
        this.GetItems().Remove(item);
    }

    /// <summary>
    /// Shifts every item by one running offset so that the first item lands on start. Example:
    /// start 10 and a first item at 38 give an offset of -28 for every item. ApplyBreakOffset and
    /// ApplySpacing can change the offset, and each change carries on to all later items.
    /// </summary>
    private void ArrangeItems()
    {
        this.TrimLeadingSpaces();

        this.spaceCount = 0;
        double offset = 0.0;
        var count = this.GetItems().Count;
        if (count == 0)
        {
            return;
        }

        offset += this.GetStart() - this.GetFirstItem().cxap();
        bool isFirst = true;

        for (var node = this.GetItems().First; node != null; node = node.Next)
        {
            var item = node.Value;
            if (!isFirst && item.cxba())
            {
                this.spaceCount++;
            }

            item.cxal(this);
            this.ApplyBreakOffset(node, ref offset);
            ApplySpacing(node, ref offset);
            item.cxaq(item.cxap() + offset);
            item.cxas(this.GetPosition());
            isFirst = false;
        }
    }

    private void ApplyBreakOffset(LinkedListNode<krn> node, ref double offset)
    {
        // Acts only on an item that follows an item with cxbi() true.
        if (node == null || node.Previous == null || !node.Previous.Value.cxbi())
        {
            return;
        }

        if (!node.Value.cxbi() && this.IsRoot())
        {
            // When the current item lacks cxbi() and this is the root segment, the running offset
            // is replaced, not added to, by afnj plus leadingOffset.
            offset = this.GetContext().afnj + this.leadingOffset;
        }
    }

    /// <summary>
    /// Needs at least two items, and a trailing cxba() item is left out of both the width and the
    /// count. When more than 1.0 of width is free, each item from the second on moves by one step
    /// for every cxba() item before it. Example: limit 100, content end 90 and two cxba() items
    /// give a step of 5. Items after the first cxba() item then move 5 and those after the second
    /// move 10, so the content ends at 100.
    /// </summary>
    private void DistributeSpace(double limit)
    {
        if (this.GetItemCount() < 2)
        {
            return;
        }

        var last = this.GetLastItem();
        double contentEnd = last.cxat();
        int spaces = this.spaceCount;
        if (last.cxba())
        {
            spaces--;
            contentEnd = last.cxap();
        }

        double extra = limit - contentEnd;
        if (extra <= 1.0)
        {
            return;
        }

        double step = extra / spaces;
        double shift = 0.0;

        for (var node = this.GetItems().First.Next; node != null; node = node.Next)
        {
            var item = node.Value;
            item.cxaq(item.cxap() + shift);
            if (node.Value.cxba())
            {
                shift += step;
            }
        }
    }

    /// <summary>
    /// Runs only when dirty is set. It removes leading cxba() items while at least two items
    /// remain, so the segment is never emptied here.
    /// </summary>
    private void TrimLeadingSpaces()
    {
        if (!this.IsDirty())
        {
            return;
        }

        while (true)
        {
            if (this.GetItems().Count >= 2 && this.GetFirstItem().cxba())
            {
                this.RemoveItem(this.GetFirstItem());

                continue;
            }

            break;
        }
    }

    /// <summary>
    /// Adds the current item's cxbk() to the offset under four conditions. The previous item has
    /// cxbd(), the current item has cxbb(), and neither item has cxba().
    /// </summary>
    private static void ApplySpacing(LinkedListNode<krn> node, ref double offset)
    {
        if (node == null || node.Previous == null || !node.Previous.Value.cxbd())
        {
            return;
        }

        if (node.Value.cxbb() && !node.Previous.Value.cxba() && !node.Value.cxba())
        {
            offset += node.Value.cxbk();
        }
    }

    internal void Layout()
    {
        this.ArrangeItems();

        if (this.GetContext().afof().afqe())
        {
            while (this.IsOverflowing())
            {
                // With no cxba() item to break at, an overflowing line is kept as it is.
                if (this.spaceCount == 0)
                {
                    break;
                }

                // Moves trailing items to the child until the new last item has cxba() or only one
                // item remains. If the last item already has cxba(), only that item moves.
                do
                {
                    if (this.GetLastItem().cxba())
                    {
                        this.PushLastToChild();
                        break;
                    }

                    this.PushLastToChild();
                    if (this.GetLastItem().cxba())
                    {
                        break;
                    }
                }
                while (this.GetItemCount() > 1);
            }

            // After wrapping, leading items of the child are pulled back while they still fit
            // before the line limit.
            while (this.CanPullFromChild())
            {
                this.PullFromChild();
            }
        }

        if (this.GetChild() != null)
        {
            // The recursion lays out the whole chain, so items pushed here are handled by the
            // child's own wrap and pull.
            this.GetChild().Layout();
        }
    }

    /// <summary>
    /// Does nothing unless afof().afqc() is true. With afoj() true, a segment that has a child, or
    /// the only segment in afnx(), is stretched to the line limit. Otherwise only the root segment
    /// is stretched, to its anchor.
    /// </summary>
    internal void Balance()
    {
        if (!this.GetContext().afof().afqc())
        {
            return;
        }

        if (this.GetContext().afoj() && (this.GetChild() != null || this.GetContext().afnx().Count == 1))
        {
            this.DistributeSpace(this.GetLineLimit());

            return;
        }

        if (this.IsRoot())
        {
            this.DistributeSpace(this.GetAnchor());
        }
    }

    private bool CanPullFromChild()
    {
        // Allows a pull when this segment's end plus the child's leading width stays strictly
        // below the limit.
        return this.GetChild() != null && this.GetChild().GetItemCount() > 0 && this.GetEndPosition() + this.GetChild().GetLeadingWidth() < this.GetLineLimit();
    }

    private void PullFromChild()
    {
        var item = this.GetChild().GetFirstItem();
        // Removing the item can empty the child and detach it before the item is appended here.
        this.GetChild().RemoveFirstItem();
        this.AppendItem(item);
    }

    /// <summary>
    /// Ignores trailing cxba() items and compares the end of the last other item with the line
    /// limit. With exactly two items, overflow also requires the last item to have neither cxaz()
    /// nor cxba().
    /// </summary>
    private bool IsOverflowing()
    {
        if (this.GetItemCount() < 2)
        {
            return false;
        }

        LinkedListNode<krn> node = this.GetItems().Last;
        while (node != null && node.Value.cxba())
        {
            node = node.Previous;
        }

        if (node == null)
        {
            return false;
        }

        double end = node.Value.cxat();

        return end > this.GetLineLimit() && (this.GetItemCount() != 2 || (!this.GetLastItem().cxaz() && !this.GetLastItem().cxba()));
    }

    /// <summary>
    /// The last item is read before it is removed. It goes to the front of an existing child, or
    /// becomes the only item of a new child one depth deeper. A new child gets this position minus
    /// afnz() and is added to afnx().
    /// </summary>
    private void PushLastToChild()
    {
        if (this.GetChild() != null)
        {
            this.GetChild().PrependItem(this.GetLastItem());
        }
        else
        {
            this.SetChild(new FlowSegment(this.GetContext(), this.GetStart(), this.GetPosition() - this.GetContext().afnz(), this.GetLastItem(), this.GetDepth() + 1));

            this.GetContext().afnx().Add(this.GetChild());
            this.GetChild().SetParent(this);
        }

        this.RemoveLastItem();
    }

    /// <summary>
    /// Returns the width of the first item alone if it has cxba(). Otherwise it returns the total
    /// width before the first cxba() item, so widths 20 and 15 followed by a cxba() item give 35.
    /// </summary>
    private double GetLeadingWidth()
    {
        if (this.GetFirstItem().cxba())
        {
            return this.GetFirstItem().cxau();
        }

        double width = 0.0;
        foreach (var item in this.GetItems())
        {
            if (item.cxba())
            {
                break;
            }

            width += item.cxau();
        }

        return width;
    }

    /// <summary>
    /// Splices out an emptied segment. Its child takes over its position and depth and links to its
    /// parent, and every deeper descendant moves up one depth. It is called only from
    /// RemoveFirstItem on a child segment, so a parent exists.
    /// </summary>
    private void DetachIfEmpty()
    {
        if (this.GetItemCount() != 0)
        {
            return;
        }

        if (this.GetChild() != null)
        {
            this.GetChild().DecreaseDepth();
            this.GetChild().SetFinalized(true);
            this.GetChild().SetPosition(this.GetPosition());
            this.GetChild().SetDepth(this.GetDepth());

            this.GetParent().SetChild(this.GetChild());
            this.GetChild().SetParent(this.GetParent());
        }
        else
        {
            this.GetParent().SetChild(null);
        }

        this.GetContext().afnx().Remove(this);
    }

    /// <summary>
    /// Recurses first, so each descendant copies its parent's position before the parent's own
    /// position changes.
    /// </summary>
    private void DecreaseDepth()
    {
        if (this.GetChild() != null)
        {
            this.GetChild().DecreaseDepth();
        }

        this.SetDepth(this.GetDepth() - 1);
        this.SetPosition(this.GetParent().GetPosition());
        this.SetFinalized(true);
    }

    /// <summary>
    /// Items do not follow changes to position on their own, so this copies the current position to
    /// each item.
    /// </summary>
    internal void RefreshPositions()
    {
        foreach (var item in this.GetItems())
        {
            item.cxas(this.GetPosition());
        }
    }
}
