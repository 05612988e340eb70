/*
 * Splits a tree of GroupElement2 nodes into separate placed subtrees by grouping leaves that
 * overlap on the page. LayoutCollector walks the tree through Accept and records LayoutItem
 * entries into groups. ComputeLayout then clusters each group twice with FitItems, first over the
 * raw entries and then over the merged and ordered ones. BuildTree turns each cluster into a fresh
 * subtree and marks its Path and Image leaves done, so those leaves are not clustered again. Each
 * subtree is paired with its cluster's bounds clamped to the page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed partial class LayoutEngine
{
    /// <summary>
    /// Copies a stack of entries into a list, top entry first, with each value wrapped in a new
    /// LayoutItem built from it. For pushes a, b, c the result is c, b, a.
    /// </summary>
    private static List<SpatialIndex.IndexEntry> CopyStack(Stack<SpatialIndex.IndexEntry> stateStack)
    {
        if (stateStack == null) return null;
        var states = new List<SpatialIndex.IndexEntry>();
        // Building a Stack from a stack reverses it, so the pops below yield bottom to top, and
        // the Reverse afterwards restores top-first order.
        var stack = new Stack<SpatialIndex.IndexEntry>(stateStack);
        while(stack.Count>0)
        {
            var state = (LayoutItem)stack.Pop().GetValue();
            states.Add( new SpatialIndex.IndexEntry(state.GetBounds6(), new LayoutItem(state)));
        }
        states.Reverse();
        return states;
    }

    /// <summary>
    /// Compares by reference against every parent in the item's parent stack.
    /// </summary>
    private bool IsAncestor(GroupElement2 element, LayoutItem state)
    {
        foreach (var ancestor in state.GetNodes())
        {
            if (ancestor==element)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Builds a new root holding one ancestor chain per leaf. For each ancestor in GetNodes, a new
    /// group copies that ancestor's clip and transform, so leaves never share the original group
    /// objects.
    /// </summary>
    private GroupElement2 BuildTree(List<object> leaves)
    {
        // Sorts the caller's list in place by item order, so children are added in order.
        leaves.Sort(new OrderComparer());
        var leaf = (LayoutItem)null;
        var root = new GroupElement2();

        foreach (LayoutItem nextLeaf in leaves)
        {
            leaf = nextLeaf;
            var current = root;
            foreach (var ancestor in leaf.GetNodes())
            {
                var parent = new GroupElement2();
                parent.SetClip(ancestor.GetClip());
                parent.SetTransform(ancestor.GetTransform());
                current.AddChild(parent);
                current = parent;
            }

            // A Path payload is attached as is, with the item's transform. An Image payload gets
            // its own wrapping group for the transform. Any other kind adds only the empty
            // ancestor chain and is not marked done.
            if (leaf.GetKind() == ItemKind.Path)
            {
                var rawText = (PathElement)leaf.GetPayload();
                rawText.SetTransform(leaf.GetStyle());
                current.AddChild(rawText);
                leaf.MarkDone(true);
            }
            else if (leaf.GetKind() == ItemKind.Image)
            {
                var image = new GroupElement2();
                image.SetTransform(leaf.GetStyle());
                var im = (ImageElement5)leaf.GetPayload();
                image.AddChild(im);
                current.AddChild(image);
                leaf.MarkDone(true);
            }
        }

        return root;
    }

    /// <summary>
    /// Clamps the box to the page rectangle from (0,0) to (width,height). For example, box left -5,
    /// top 10, right 15, bottom 40 on a 12 by 100 page becomes left 0, top 10, right 12, bottom 40.
    /// </summary>
    private static System.Drawing.RectangleF ClipToPage(System.Drawing.RectangleF correctedBbox,System.Drawing.SizeF pageSize)
    {
        return System.Drawing.RectangleF.FromLTRB(
            Math.Max(0f,correctedBbox.Left),
            Math.Max(0f,correctedBbox.Top),
            Math.Min(pageSize.Width,correctedBbox.Right),
            Math.Min(pageSize.Height,correctedBbox.Bottom));
    }

    /// <summary>
    /// Grows a cluster until it stops gaining items. It queries the box, takes the union of the
    /// hits and queries again. If the second query finds more items, it recurses with the union of
    /// those. For example, 2 hits whose union then yields 3 means one more round on the union of
    /// the 3.
    /// </summary>
    internal List<object> FitItems(System.Drawing.RectangleF bbox, SpatialIndex filter)
    {
        var subset = new List<object>();
        filter.Query(bbox, subset);
        var newbbox = LayoutItem.UnionBounds(subset);
        var count = subset.Count;
        subset.Clear();
        filter.Query(newbbox, subset);
        if(count==subset.Count)
            return subset;
        return FitItems(LayoutItem.UnionBounds(subset), filter);
    }

    /// <summary>
    /// Groups are handled last to first, and within each group there are two clustering passes.
    /// Parts gathered as G1a, G1b, G0a, G0b come back reversed as G0b, G0a, G1b, G1a.
    /// </summary>
    internal List<PlacedNode> ComputeLayout(GroupElement2 root, SizeF pageSize,bool doAdjust)
    {
        var parts = new List<PlacedNode>();

        var iterator = new LayoutCollector(doAdjust);
        root.Accept(iterator);

        for (int i=iterator.GetGroups().Count-1;i>=0;i--)
        {
            var sibling1 = iterator.GetGroups()[i];
            var filter1 = new SpatialIndex();
            // The index is built from a copy, so whatever Build does to its list leaves sibling1
            // unchanged for the loop below.
            filter1.Build(new List<SpatialIndex.IndexEntry>(sibling1));

            var sibling2 = new List<SpatialIndex.IndexEntry>();
            foreach (var item in sibling1)
            {
                // Only items not yet placed by an earlier BuildTree start a new cluster. The
                // clusters found are handed to MergeItems, which fills sibling2.
                if (!((LayoutItem)item.GetValue()).IsDone())
                {
                    var leaves = FitItems(item.GetBounds(), filter1);
                    MergeItems(leaves,sibling2);
                }
            }

            var filter2 = new SpatialIndex();
            // Sorting by item order before indexing fixes the order in which the second pass
            // visits entries and starts clusters.
            sibling2.Sort(new EntryComparer());
            filter2.Build(new List<SpatialIndex.IndexEntry>(sibling2));

            foreach (var item in sibling2)
            {
                if (!((LayoutItem)item.GetValue()).IsDone())
                {
                    var leaves = FitItems(item.GetBounds(), filter2);
                    // Each cluster becomes a subtree, and its bounds are the union of its leaves
                    // clamped to the page.
                    parts.Add(new PlacedNode(BuildTree(leaves), ClipToPage(LayoutItem.UnionBounds(leaves),pageSize)));
                }
            }
        }
        parts.Reverse();
        return parts;
    }

    internal sealed class OrderComparer : IComparer<object>
    {
        public int Compare(object a, object b)
        {
            return ((LayoutItem)a).GetOrder().CompareTo(((LayoutItem)b).GetOrder());
        }
    }

    internal sealed partial class LayoutCollector : ElementVisitor
    {
        /// <summary>
        /// Groups currently open during the walk, innermost on top.
        /// </summary>
        private readonly Stack<GroupElement2> nodeStack = new Stack<GroupElement2>();
        /// <summary>
        /// Clip entries of the open groups that have a clip, pushed in VisitStart and popped in
        /// VisitEnd.
        /// </summary>
        private readonly Stack<SpatialIndex.IndexEntry> stateStack = new Stack<SpatialIndex.IndexEntry>();
        /// <summary>
        /// Lists of entries that ComputeLayout clusters one list at a time. VisitStart reads the
        /// last entry of the first list.
        /// </summary>
        private readonly List<List<SpatialIndex.IndexEntry>> groups = new List<List<SpatialIndex.IndexEntry>>();
        private readonly List<SpatialIndex.IndexEntry> pendingEntries = new List<SpatialIndex.IndexEntry>();
        /// <summary>
        /// Parallel to branches: the entry at an index in branchRoots owns the branch at the same
        /// index.
        /// </summary>
        private readonly List<SpatialIndex.IndexEntry> branchRoots = new List<SpatialIndex.IndexEntry>();
        private readonly List<List<SpatialIndex.IndexEntry>> branches = new List<List<SpatialIndex.IndexEntry>>();
        private int groupCounter;
        private bool adjust;

        internal LayoutCollector(bool doAdjust)
        {
            adjust = doAdjust;
        }

        internal List<List<SpatialIndex.IndexEntry>> GetGroups()
        {
            return groups;
        }

        /// <summary>
        /// Measures a path under the item's transform. A Path item drawn with a stroke wider than 1
        /// whose box is flat in one direction, such as a horizontal line with height 0, takes its
        /// extent in that direction from the stroked outline instead. This happens only when the
        /// outline is wider than 1.
        /// </summary>
        private static RectangleF ComputeBounds(BoundsCalculator3 path, PathElement e, ItemKind element, TransformMatrix2 matrix)
        {
            RectangleF bounds;
            using (var transform = MatrixConverter.ToMatrix(matrix))
            {
                bounds = path.GetPath().GetBounds(transform);
                var zeroWidth = bounds.Width == 0f;
                var zeroHeight = bounds.Height == 0f;

                if (element == ItemKind.Path)
                {
                    if (e.GetStroke() != null && e.GetStroke().GetWidth() > 1f)
                    {
                        if (zeroWidth || zeroHeight)
                        {
                            // Widen changes the path it is called on, so it works on a clone and
                            // leaves the element's path untouched.
                            using (var pen = PenFactory.CreatePen(e.GetStroke(), transform))
                            using (var clone = (GraphicsPath)path.GetPath().Clone())
                            {
                                clone.Widen(pen, transform);
                                var vector = clone.GetBounds();
                                if (zeroWidth && vector.Width > 1f)
                                {
                                    bounds.X = vector.X;
                                    bounds.Width = vector.Width;
                                }

                                if (zeroHeight && vector.Height > 1f)
                                {
                                    bounds.Y = vector.Y;
                                    bounds.Height = vector.Height;
                                }
                            }
                        }
                    }
                }
            }

            return bounds;
        }

        /// <summary>
        /// Each group gets an ActionReader labelled with the current groupCounter value before it
        /// is pushed as open.
        /// </summary>
        public override void VisitStart(GroupElement2 buoy)
        {
            buoy.SetAction(
                new ActionReader(RectangleF.Empty, groupCounter.ToString())
            );
            nodeStack.Push(buoy);
            if (buoy.GetClip() != null)
            {
                AddEntry(buoy.GetClip(), ItemKind.Clip);
                // AddEntry must leave groups[0] non-empty, or this index is -1 and throws. The
                // entry taken is the last one in that list.
                stateStack.Push(groups[0][groups[0].Count-1]);
            }
        }

        public override void VisitEnd(GroupElement2 buoy)
        {
            nodeStack.Pop();
            if (buoy.GetClip() != null)
            {
                stateStack.Pop();
            }

            // Runs once, when the outermost group closes. Each group from index 1 on must end with
            // an entry found in branchRoots, otherwise IndexOf gives -1 and the lookup throws.
            if (adjust && nodeStack.Count == 0 && branchRoots.Count > 0)
            {
                for (var i = 1; i < groups.Count; i++)
                {
                    var branch = branches[branchRoots.IndexOf(groups[i][groups[i].Count - 1])];
                    if (branch.Count > 0)
                    {
                        var isLast = i == groups.Count - 1;
                        // A non-empty branch adds a new group right after group i. It holds copies
                        // of all of group i's entries except the last, followed by the branch
                        // entries. The extra increment steps over that new group.
                        i++;
                        if (isLast)
                        {
                            groups.Add(CopyStates(groups[i - 1], groups[i - 1].Count - 1));
                        }
                        else
                        {
                            groups.Insert(i, CopyStates(groups[i - 1], groups[i - 1].Count - 1));
                        }

                        groups[i].AddRange(branch);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the first count entries, each wrapped in a new LayoutItem built from its value.
        /// VisitEnd passes Count - 1, so the last entry is left out.
        /// </summary>
        private static List<SpatialIndex.IndexEntry> CopyStates(List<SpatialIndex.IndexEntry> stateStack,int count)
        {
            if (stateStack == null) return null;
            var states = new List<SpatialIndex.IndexEntry>(); ;
            for (var i=0;i<count;i++)
            {
                var state = (LayoutItem)stateStack[i].GetValue();
                states.Add(new SpatialIndex.IndexEntry(state.GetBounds6(), new LayoutItem(state)));
            }
            return states;
        }

        public override void VisitLeaf(PathElement e)
        {
            AddEntry(e, ItemKind.Path);
        }
    }

    internal sealed partial class LayoutItem
    {
        /// <summary>
        /// Transform handed to BuildTree for the item's payload. The constructor replaces the
        /// initial instance.
        /// </summary>
        private readonly TransformMatrix2 style = new TransformMatrix2();
        private ItemKind kind;
        private Stack<GroupElement2> parents;
        private object payload;
        private bool done;
        private int order;
        private System.Drawing.RectangleF bounds;

        public LayoutItem(object element, ItemKind type, Stack<GroupElement2> parents, TransformMatrix2 state, int ordinal, System.Drawing.RectangleF bbox)
        {
            payload = element;
            kind = type;
            order = ordinal;
            this.parents = parents;
            style = state;
            bounds = bbox;
        }

        public RectangleF GetBounds6()
        {
            return bounds;
        }

        /// <summary>
        /// A zero width or height becomes 1, so a point or line still has extent. For example, X 3,
        /// Y 4, width 0, height 7 is stored as width 1, height 7.
        /// </summary>
        public void SetBounds(RectangleF value)
        {
            if (value.Height == 0 || value.Width == 0)
            {
                var rectangleF = new RectangleF(value.X, value.Y,
                    value.Width == 0 ? 1f : value.Width,
                    value.Height == 0 ? 1f : value.Height
                );
                bounds = rectangleF;
            }
            else
            {
                bounds = value;
            }
        }

        public Stack<GroupElement2> GetNodes()
        {
            return parents;
        }

        public TransformMatrix2 GetStyle()
        {
            return style;
        }

        public int GetOrder()
        {
            return order;
        }

        public void SetOrder(int value)
        {
            order = value;
        }

        public bool IsDone()
        {
            return done;
        }

        public void MarkDone(bool value)
        {
            done = value;
        }

        public ItemKind GetKind()
        {
            return kind;
        }

        public object GetPayload()
        {
            return payload;
        }

        /// <summary>
        /// Returns Empty for an empty list. Otherwise it returns the min and max of all edges:
        /// boxes (0,0,10,10) and (5,-2,10,4) give left 0, top -2, right 15, bottom 10.
        /// </summary>
        internal static RectangleF UnionBounds(List<object> leaves)
        {
            if (leaves.Count == 0)
                return System.Drawing.RectangleF.Empty;
            var bbox = ((LayoutItem)leaves[0]).GetBounds6();
            var left = bbox.Left;
            var top = bbox.Top;
            var right = bbox.Right;
            var bottom = bbox.Bottom;
            for (var i = 1; i < leaves.Count; i++)
            {
                bbox = ((LayoutItem)leaves[i]).GetBounds6();
                left = Math.Min(left, bbox.Left);
                top = Math.Min(top, bbox.Top);
                right = Math.Max(right, bbox.Right);
                bottom = Math.Max(bottom, bbox.Bottom);
            }
            return System.Drawing.RectangleF.FromLTRB(left, top, right, bottom);
        }
    }

    /// <summary>
    /// A subtree built from one cluster, paired with that cluster's page-clamped bounds.
    /// </summary>
    internal sealed class PlacedNode
    {
        private GroupElement2 node;
        private System.Drawing.RectangleF bounds;

        public PlacedNode(GroupElement2 part, System.Drawing.RectangleF bbox)
        {
            node = part;
            bounds = bbox;
        }

        public GroupElement2 GetNode()
        {
            return node;
        }

        public System.Drawing.RectangleF GetBounds7()
        {
            return bounds;
        }
    }

    /// <summary>
    /// Orders index entries by the order of their LayoutItem values, as OrderComparer does.
    /// </summary>
    internal sealed class EntryComparer : IComparer<SpatialIndex.IndexEntry>
    {
        public int Compare(SpatialIndex.IndexEntry a, SpatialIndex.IndexEntry b)
        {
            var e1 = (LayoutItem)a.GetValue();
            var e2 = (LayoutItem)b.GetValue();
            return new OrderComparer().Compare(e1, e2);
        }
    }

}
