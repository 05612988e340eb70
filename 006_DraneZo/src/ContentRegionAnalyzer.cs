/*
 * Splits a page's element tree into separate content regions, each rebuilt as its own group.
 * RegionCollector walks the tree and records every path, image and group clip path as a LayoutNode
 * with a draw-order number, page-space bounds, its enclosing groups and its applicable ancestor
 * state nodes. ExtractRegions may first remove one opaque, page-sized background rectangle. It
 * then makes two clustering passes through a SpatialIndex: the first rewrites each node's group
 * ancestry, and the second turns each cluster into a GroupElement2. A consumed flag on each node
 * stops later seeds from starting another cluster over nodes an earlier cluster already took.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

internal sealed partial class ContentRegionAnalyzer
{
    /// <summary>
    /// One drawable item with its draw order, page-space bounds, enclosing group stack, cloned
    /// ancestor states and transform.
    /// </summary>
    internal sealed class LayoutNode
    {
        private NodeKind kind;
        /// <summary>
        /// Each array's element [0] is a group; in stacks built by CollectPrimitives, element [1]
        /// is the original group that the rebuilt group [0] stands for.
        /// </summary>
        private Stack<GroupElement2[]> ancestors;
        private object element;
        /// <summary>
        /// Set once the node has been absorbed into a cluster; ExtractRegions skips consumed
        /// entries when picking cluster seeds.
        /// </summary>
        private bool consumed;
        private int order;
        private RectangleF bounds;
        private List<AncestorNode> clips = new List<AncestorNode>();
        private TransformMatrix2 transform = new TransformMatrix2();

        /// <summary>
        /// Takes precomputed bounds and stores the stack and transform references as given; only
        /// the clip states are cloned.
        /// </summary>
        public LayoutNode(object element, NodeKind kind, Stack<GroupElement2[]> matrixStack, TransformMatrix2 ctm, int order, RectangleF bbox, List<AncestorNode> states = null)
        {
            this.element = element;
            this.kind = kind;
            this.order = order;
            ancestors = matrixStack;
            transform = ctm;
            bounds = bbox;
            clips = CloneClips(states);
        }

        /// <summary>
        /// Folds the enclosing groups' transforms into ctm, which is changed in place, so callers
        /// pass a fresh or cloned matrix. Bounds stay empty until SetBounds is called.
        /// </summary>
        public LayoutNode(object element, NodeKind kind, Stack<GroupElement2[]> matrixStack, TransformMatrix2 ctm, int order, List<AncestorNode> states = null)
        {
            this.element = element;
            this.kind = kind;
            this.order = order;
            TransformMatrix2 mat = new TransformMatrix2();
            // For a group node the stored ancestry keeps the group itself, copied through Reverse
            // so the copy has the same top. The group is then popped from the caller's stack, so
            // the transform loop below covers only the outer groups.
            if (kind == NodeKind.Group)
            {
                ancestors = new Stack<GroupElement2[]>(matrixStack.Reverse());
                matrixStack.Pop();
            }
            else
            {
                ancestors = matrixStack;
            }
            transform = ctm;
            // Stack enumeration runs from innermost to outermost, and each transform is appended,
            // so the outer groups apply last.
            foreach (var matrices in matrixStack)
            {
                if (matrices[0].GetTransform() != null)
                {
                    mat.Multiply(matrices[0].GetTransform(), MatrixOrder.Append);
                }
            }
            transform.Multiply(mat, MatrixOrder.Append);
            clips = CloneClips(states);
        }

        public RectangleF GetBounds4()
        {
            return this.bounds;
        }

        /// <summary>
        /// A zero width or height becomes 1, so thin lines still have area in the index and in
        /// unions. For example, (10,20,50,0) becomes (10,20,50,1). Negative sizes pass through
        /// unchanged.
        /// </summary>
        public void SetBounds(RectangleF rc)
        {
            if (rc.Height.Equals(0f) || rc.Width.Equals(0f))
            {
                this.bounds = new RectangleF(rc.X, rc.Y, rc.Width.Equals(0f) ? 1f : rc.Width, rc.Height.Equals(0f) ? 1f : rc.Height);
            }
            else
            {
                bounds = rc;
            }
        }

        public Stack<GroupElement2[]> GetAncestors()
        {
            return this.ancestors;
        }

        public List<AncestorNode> GetClips()
        {
            return this.clips;
        }

        public TransformMatrix2 GetTransform()
        {
            return this.transform;
        }

        public int GetOrder()
        {
            return this.order;
        }

        public void SetOrder(int rv)
        {
            this.order = rv;
        }

        public bool IsConsumed()
        {
            return this.consumed;
        }

        public void SetConsumed(bool rv)
        {
            this.consumed = rv;
        }

        public NodeKind GetKind()
        {
            return this.kind;
        }

        public object GetElement()
        {
            return this.element;
        }

        /// <summary>
        /// Makes a per-node deep copy of each state; null or empty input gives a new empty list.
        /// </summary>
        private static List<AncestorNode> CloneClips(List<AncestorNode> states)
        {
            var cloneStates = new List<AncestorNode>();
            if (states == null || states.Count == 0)
            {
                return cloneStates;
            }

            for (int i = 0; i < states.Count; i++)
            {
                cloneStates.Add(states[i].Clone());
            }

            return cloneStates;
        }

        /// <summary>
        /// Returns the smallest rectangle covering every node's bounds, or RectangleF.Empty for an
        /// empty list. For example, (0,0,10,10) and (5,5,10,10) give the rectangle with corners 0,0
        /// and 15,15.
        /// </summary>
        internal static RectangleF UnionBounds(List<ContentRegionAnalyzer.LayoutNode> dyList)
        {
            if (dyList.Count == 0)
            {
                return System.Drawing.RectangleF.Empty;
            }

            ContentRegionAnalyzer.LayoutNode dy = dyList[0];
            int i;
            float left, top, right, bottom;
            left = dy.bounds.Left;
            top = dy.bounds.Top;
            right = dy.bounds.Right;
            bottom = dy.bounds.Bottom;
            for (i = 1; i < dyList.Count; i++)
            {
                LayoutNode item = dyList[i];
                left = Math.Min(left, item.bounds.Left);
                top = Math.Min(top, item.bounds.Top);
                right = Math.Max(right, item.bounds.Right);
                bottom = Math.Max(bottom, item.bounds.Bottom);
            }

            return RectangleF.FromLTRB(left, top, right, bottom);
        }
    }

    /// <summary>
    /// Orders nodes ascending by the counter value they got during the tree walk, which is their
    /// draw order.
    /// </summary>
    internal sealed class ZOrderComparer : IComparer<LayoutNode>
    {
        public int Compare(LayoutNode x, LayoutNode y)
        {
            return x.GetOrder().CompareTo(y.GetOrder());
        }
    }

    /// <summary>
    /// Visitor that records nodes. counter is incremented before each node, so the first node gets
    /// 1. groupStack mirrors the groups that are currently open.
    /// </summary>
    internal sealed class RegionCollector : ElementVisitor
    {
        private int counter;
        private PageLinks links;
        private Stack<GroupElement2[]> groupStack = new Stack<GroupElement2[]>();
        private List<SpatialIndex.IndexEntry> collected = new List<SpatialIndex.IndexEntry>();

        public RegionCollector(PageLinks pageLinks)
        {
            links = pageLinks;
        }

        internal List<SpatialIndex.IndexEntry> GetCollected()
        {
            return this.collected;
        }

        /// <summary>
        /// The group stack is snapshotted, so later pushes and pops during the walk don't affect
        /// this node. Bounds are the calculated path's bounds under the node's transform, which
        /// includes the enclosing group transforms.
        /// </summary>
        private void AddEntry(PathElement element, NodeKind kind)
        {
            var ge = new LayoutNode(element, kind, new Stack<GroupElement2[]>(groupStack.Reverse()), (element.GetTransform() != null) ? element.GetTransform().Clone() : new TransformMatrix2(), ++counter, CollectAncestors(element));
            var calculator = new BoundsCalculator3();
            element.Accept(calculator);
            ge.SetBounds(calculator.GetPath().GetBounds(MatrixConverter.ToMatrix(ge.GetTransform())));
            // On a negative height, the transform is multiplied by a matrix that negates Y, and
            // the bounds are recomputed from it.
            if (ge.GetBounds4().Height < 0)
            {
                ge.GetTransform().Multiply(new TransformMatrix2(1, 0, 0, -1, 0, 0));
                ge.SetBounds(calculator.GetPath().GetBounds(MatrixConverter.ToMatrix(ge.GetTransform())));
            }

            this.collected.Add(new SpatialIndex.IndexEntry(ge.GetBounds4(), ge));
        }

        public override void VisitGroupBegin(GroupElement2 group)
        {
            // The reader records the order number of the last node created before this group.
            group.SetReader(new ActionReader(System.Drawing.RectangleF.Empty, counter.ToString()));
            groupStack.Push(new GroupElement2[] { group });
            // A group becomes a node only when it has a clip path. The LayoutNode constructor pops
            // the group off the snapshot copy, not off groupStack.
            if (group.GetPath() != null)
            {
                AddEntry(group.GetPath(), NodeKind.Group);
            }
        }

        public override void VisitGroupEnd(GroupElement2 group)
        {
            // Relies on every VisitGroupBegin being matched by a VisitGroupEnd.
            groupStack.Pop();
        }

        public override void VisitPath(PathElement element)
        {
            AddEntry(element, NodeKind.Path);
        }

        public override void VisitImage(ImageElement5 image)
        {
            // The identity transform here is combined with the enclosing group transforms by the
            // constructor. The image's location and size are therefore mapped to page space.
            var ge = new LayoutNode(image, NodeKind.Image, new Stack<GroupElement2[]>(groupStack.Reverse()), new TransformMatrix2(), ++counter, CollectAncestors(image));
            ge.SetBounds(ge.GetTransform().TransformRectangle(new RectangleF(image.GetLocation(), image.GetSize())));
            RectangleF bbox = ge.GetBounds4();
            // A non-empty id is parsed as an integer link number, and its area is recorded before
            // the negative sizes below are normalised.
            if (!string.IsNullOrEmpty(image.GetId()))
            {
                this.links.GetLinkAreas().Add(new PageLinks.LinkArea(int.Parse(image.GetId()), bbox));
            }

            // A flipped rectangle is rebuilt from its min and max corners. For example, left 100
            // and right 40 give an X span from 40 to 100.
            if (ge.GetBounds4().Width < 0 || ge.GetBounds4().Height < 0)
            {
                ge.SetBounds(RectangleF.FromLTRB(Math.Min(ge.GetBounds4().Left, ge.GetBounds4().Right), Math.Min(ge.GetBounds4().Top, ge.GetBounds4().Bottom), Math.Max(ge.GetBounds4().Left, ge.GetBounds4().Right), Math.Max(ge.GetBounds4().Top, ge.GetBounds4().Bottom)));
            }

            this.collected.Add(new SpatialIndex.IndexEntry(ge.GetBounds4(), ge));
        }

        /// <summary>
        /// Walks up to the root and inserts each qualifying state at the front, so the list runs
        /// from outermost to innermost.
        /// </summary>
        private static List<AncestorNode> CollectAncestors(Element4 block)
        {
            var gStates = new List<AncestorNode>();
            for (Element4 gs = block.GetParent(); gs != null; gs = gs.GetParent())
            {
                var gsState = gs as AncestorNode;
                if (gsState != null)
                {
                    if (gsApplicable(gsState))
                    {
                        gStates.Insert(0, gsState);
                    }
                }
            }

            return gStates;
        }

        /// <summary>
        /// A state qualifies when it sets a stroke alpha, a nonzero blend mode or a fill alpha
        /// below 1. Otherwise it qualifies only when its attributes contain the looked-up key.
        /// </summary>
        private static bool gsApplicable(AncestorNode gs)
        {
            if (!gs.GetStrokeAlpha().HasValue && gs.GetBlendMode() == 0 && (!gs.GetFillAlpha().HasValue || !(gs.GetFillAlpha().Value < 1f)))
            {
                return gs.GetAttributes().ContainsKey(StringTable5.Lookup(-844737472));
            }

            return true;
        }
    }

    /// <summary>
    /// Output for one region: the rebuilt group, its page-clamped bounds and its fill colour.
    /// </summary>
    internal sealed class ExtractedBlock
    {
        private GroupElement2 element;
        private RectangleF bounds;
        private Color color;

        public ExtractedBlock(GroupElement2 element, RectangleF bbox, Color segmentColor)
        {
            this.element = element;
            bounds = bbox;
            color = segmentColor;
        }

        public GroupElement2 GetElement()
        {
            return this.element;
        }

        public RectangleF GetBounds5()
        {
            return this.bounds;
        }

        public Color GetColor()
        {
            return this.color;
        }
    }

    /// <summary>
    /// Sorts index entries by the draw order of the node each one wraps.
    /// </summary>
    internal sealed class LayoutEntryComparer : IComparer<SpatialIndex.IndexEntry>
    {
        public int Compare(SpatialIndex.IndexEntry x, SpatialIndex.IndexEntry y)
        {
            var a = (LayoutNode)x.GetValue();
            var b = (LayoutNode)y.GetValue();
            var cmp = new ContentRegionAnalyzer.ZOrderComparer();
            return cmp.Compare(a, b);
        }
    }

    /// <summary>
    /// Compares by reference against element [0] of each ancestry entry.
    /// </summary>
    private static bool ContainsGroup(GroupElement2 mat, ContentRegionAnalyzer.LayoutNode item)
    {
        bool rv = false;
        foreach (var matSet in item.GetAncestors())
        {
            if (ReferenceEquals(mat, matSet[0]))
            {
                rv = true;
                break;
            }
        }

        return rv;
    }

    /// <summary>
    /// Walks the cluster in draw order with a stack of rebuilt groups paired with their original
    /// groups. Before each node, the loop pops rebuilt groups whose original does not enclose the
    /// node. The stack then holds only groups that are still open for that node.
    /// </summary>
    private static void CollectPrimitives(
        List<ContentRegionAnalyzer.LayoutNode> entries,
        List<SpatialIndex.IndexEntry> collectPrimitivesRectangles)
    {
        entries.Sort(new ContentRegionAnalyzer.ZOrderComparer());
        Stack<GroupElement2[]> matrixStack = new Stack<GroupElement2[]>();
        ContentRegionAnalyzer.LayoutNode bc = null;
        foreach (var entry in entries)
        {
            bc = entry;
            while (matrixStack.Count > 0 && !ContainsGroup(matrixStack.Peek()[1], bc))
            {
                matrixStack.Pop();
            }

            // A group node produces no output entry. It becomes a rebuilt group whose clip path is
            // moved into page space, paired with the original group found at the top of its own
            // ancestry.
            if (bc.GetKind() == NodeKind.Group)
            {
                GroupElement2 m = new GroupElement2();
                m.SetPath((PathElement)bc.GetElement());
                if (!bc.GetTransform().IsIdentity())
                {
                    m.GetPath().ApplyTransform(bc.GetTransform());
                }

                GroupElement2[] ma = new GroupElement2[2];
                ma[0] = m;
                ma[1] = bc.GetAncestors().Peek()[0];
                matrixStack.Push(ma);
                bc.SetConsumed(true);
            }
            else
            {
                // The index key is grown by 1 on each side so that touching items fall into one
                // cluster, while the node keeps its exact bounds. ToArray lists the stack top
                // first, so the new stack has the outermost group on top.
                var rf = bc.GetBounds4();
                rf.Inflate(1, 1);
                collectPrimitivesRectangles.Add(new SpatialIndex.IndexEntry(rf, new ContentRegionAnalyzer.LayoutNode(bc.GetElement(), bc.GetKind(), new Stack<GroupElement2[]>(matrixStack.ToArray()), bc.GetTransform(), bc.GetOrder(), bc.GetBounds4(), bc.GetClips())));
                bc.SetConsumed(true);
            }
        }
    }

    /// <summary>
    /// Builds one root group. Under it, each node gets its own nested chain: one group per
    /// ancestor, outermost first, carrying that group's clip path and transform, then clones of the
    /// node's states, then the element itself. Chains are not shared between nodes, and the sort
    /// keeps siblings in draw order.
    /// </summary>
    private static GroupElement2 BuildGroup(List<ContentRegionAnalyzer.LayoutNode> entries)
    {
        ContentRegionAnalyzer.LayoutNode dy = null;
        entries.Sort(new ContentRegionAnalyzer.ZOrderComparer());
        GroupElement2 ge;
        ge = new GroupElement2();
        foreach (var group in entries)
        {
            dy = group;
            Container3 goParent = ge;
            foreach (GroupElement2[] matSet in dy.GetAncestors())
            {
                var m = new GroupElement2();
                m.SetPath(matSet[0].GetPath());
                m.ApplyTransform(matSet[0].GetTransform());
                goParent.AddChild(m);
                goParent = m;
            }

            for (int i = 0; i < dy.GetClips().Count; i++)
            {
                var es = dy.GetClips()[i].Clone();
                goParent.AddChild(es);
                goParent = es;
            }

            switch (dy.GetKind())
            {
                // The node's transform, which already includes the group transforms, is applied to
                // the path itself.
                case NodeKind.Path:
                    var gs = (PathElement)dy.GetElement();
                    gs.ApplyTransform(dy.GetTransform());
                    goParent.AddChild(gs);
                    dy.SetConsumed(true);
                    break;
                // An image keeps its own geometry and is wrapped in a new group that carries the
                // transform.
                case NodeKind.Image:
                    var ge2 = new GroupElement2();
                    ge2.ApplyTransform(dy.GetTransform());
                    var te = (ImageElement5)dy.GetElement();
                    ge2.AddChild(te);
                    goParent.AddChild(ge2);
                    dy.SetConsumed(true);
                    break;
            }
        }

        return ge;
    }

    /// <summary>
    /// Raises a negative X or Y to 0 and caps width and height at the page size, each
    /// independently. For example, (-5,10,700,50) on a 612×792 page becomes (0,10,612,50).
    /// </summary>
    private static RectangleF ClampToPage(RectangleF bbox, SizeF rc)
    {
        return bbox.X < 0 || bbox.Y < 0 || bbox.Width > rc.Width || bbox.Height > rc.Height ? new RectangleF(bbox.X < 0 ? 0 : bbox.X, bbox.Y < 0 ? 0 : bbox.Y, bbox.Width > rc.Width ? rc.Width : bbox.Width, bbox.Height > rc.Height ? rc.Height : bbox.Height) : bbox;
    }

    /// <summary>
    /// Grows a cluster until it stops changing. It queries the rectangle, queries again with the
    /// union of the results, and stops when the count stays the same. Otherwise it recurses on the
    /// new union. For example, if seed A touches B and B touches C, the first round yields A and B,
    /// the union query adds C, and the next call settles at three.
    /// </summary>
    internal List<LayoutNode> CollectNodes(RectangleF bbox, SpatialIndex quadTree)
    {
        List<LayoutNode> maxContainedEntries;
        List<object> itemsInRange = new List<object>();
        quadTree.Query(bbox, itemsInRange);
        maxContainedEntries = new List<LayoutNode>();
        foreach (var item in itemsInRange)
        {
            maxContainedEntries.Add((LayoutNode)item);
        }

        {
            RectangleF maxRect = ContentRegionAnalyzer.LayoutNode.UnionBounds(maxContainedEntries);
            int before = maxContainedEntries.Count;
            maxContainedEntries.Clear();
            itemsInRange.Clear();
            quadTree.Query(maxRect, itemsInRange);
            maxContainedEntries = new List<LayoutNode>();
            foreach (var item in itemsInRange)
            {
                maxContainedEntries.Add((LayoutNode)item);
            }

            if (before == maxContainedEntries.Count)
            {
                return maxContainedEntries;
            }

            return CollectNodes(ContentRegionAnalyzer.LayoutNode.UnionBounds(maxContainedEntries), quadTree);
        }
    }

    /// <summary>
    /// Considers only the earliest-drawn non-group node. That node becomes the background only if
    /// it passes every later check.
    /// </summary>
    private static SpatialIndex.IndexEntry FindBackground(List<SpatialIndex.IndexEntry> items, SizeF pageDimension)
    {
        SpatialIndex.IndexEntry rv = null;
        foreach (var item0 in items)
        {
            SpatialIndex.IndexEntry item = item0;
            var dyItem = (LayoutNode)item.GetValue();
            if (dyItem.GetKind() == NodeKind.Group)
            {
                continue;
            }

            if (rv == null || dyItem.GetOrder() < ((LayoutNode)rv.GetValue()).GetOrder())
            {
                rv = item;
            }
        }

        if (rv == null)
        {
            return null;
        }

        var ke = (LayoutNode)rv.GetValue();
        // It must be a path with no clip states, inside an image layer, with an opaque
        // ContextBinding fill and no mask.
        if (ke.GetKind() != NodeKind.Path || ke.GetClips().Count > 0)
        {
            return null;
        }

        var bg = (PathElement)ke.GetElement();
        var ca = bg.GetFill() as ContextBinding;
        if (!IsImageLayer(bg) || ca == null || ca.GetSource().GetAlpha() != 255 || bg.GetMask() != null)
        {
            return null;
        }

        var pageRectangle = ke.GetBounds4();
        var pageArea = pageDimension.Width * pageDimension.Height;
        var currentArea = pageRectangle.Width * pageRectangle.Height;
        // It must cover at least 60% of the page width and height and half the page area. On a
        // 612×792 page, a 400×500 rectangle passes both side checks (400≥367.2, 500≥475.2) but
        // fails on area (200000 < 242352).
        if (pageArea <= 0 || pageRectangle.Width < pageDimension.Width * 0.6f || pageRectangle.Height < pageDimension.Height * 0.6f || currentArea < pageArea * 0.5f)
        {
            return null;
        }

        return IsFullRectangle(bg, ke.GetTransform()) ? rv : null;
    }

    /// <summary>
    /// The nearest block, starting at the element itself, that has the key decides the result by a
    /// case-insensitive value match. With no such block the result is false.
    /// </summary>
    private static bool IsImageLayer(PathElement element)
    {
        for (Element4 block = element; block != null; block = block.GetParent())
        {
            if (block.GetAttributes().ContainsKey(StringTable5.Lookup(-844711908)))
            {
                return string.Equals(block.GetAttributes()[StringTable5.Lookup(-844711908)], StringTable5.Lookup(-844994159), StringComparison.OrdinalIgnoreCase);
            }
        }

        return false;
    }

    /// <summary>
    /// Accepts only one valid PathBuilder7 child whose children are all BitmapElements. Their
    /// distinct points, merged within 0.1, must number exactly four.
    /// </summary>
    private static bool IsFullRectangle(PathElement element, TransformMatrix2 ctm)
    {
        if (element.GetChildCount() != 1)
        {
            return false;
        }

        var rectangle = element[0] as PathBuilder7;
        if (rectangle == null || !rectangle.IsValid() || rectangle.GetChildCount() == 0)
        {
            return false;
        }

        List<PointF> extractPoints = new List<PointF>();
        for (var i = 0; i < rectangle.GetChildCount(); i++)
        {
            var mo = rectangle[i] as BitmapElement;
            if (mo == null)
            {
                return false;
            }

            foreach (var point in mo.GetPoints())
            {
                var pt = point;
                var found = false;
                foreach (var item in extractPoints)
                {
                    if (NearlyEqual(pt, item))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    extractPoints.Add(pt);
                }
            }
        }

        if (extractPoints.Count != 4)
        {
            return false;
        }

        var points = extractPoints.ToArray();
        // Transforms the copied array, so extractPoints is left unchanged.
        if (ctm != null && !ctm.IsIdentity())
        {
            ctm.TransformPoints(points);
        }

        var minX = points[0].X;
        var maxX = points[0].X;
        var minY = points[0].Y;
        var maxY = points[0].Y;
        for (var i = 1; i < points.Length; i++)
        {
            minX = Math.Min(minX, points[i].X);
            maxX = Math.Max(maxX, points[i].X);
            minY = Math.Min(minY, points[i].Y);
            maxY = Math.Max(maxY, points[i].Y);
        }

        // A box flat in either direction cannot be a rectangle.
        if (NearlyEqual(minX, maxX) || NearlyEqual(minY, maxY))
        {
            return false;
        }

        // Each point must lie on a min or max X (bit 1 or 2) and on a min or max Y (bit 4 or 8).
        // The sums 5, 6, 9 and 10 map to separate corner bits, and a repeated corner fails. For
        // example, (0,0), (10,0), (0,20) and (10,20) give 5, 6, 9 and 10, so the mask is 15. A
        // rotated square fails because its points are not on the min or max Y.
        var mask = 0;
        foreach (var pt in points)
        {
            int sideBit;
            if (NearlyEqual(pt.X, minX))
            {
                sideBit = 1;
            }
            else if (NearlyEqual(pt.X, maxX))
            {
                sideBit = 2;
            }
            else
            {
                return false;
            }

            if (NearlyEqual(pt.Y, minY))
            {
                sideBit |= 4;
            }
            else if (NearlyEqual(pt.Y, maxY))
            {
                sideBit |= 8;
            }
            else
            {
                return false;
            }

            int c;
            if (sideBit == 5)
            {
                c = 1;
            }
            else if (sideBit == 6)
            {
                c = 2;
            }
            else if (sideBit == 9)
            {
                c = 4;
            }
            else
            {
                c = 8;
            }

            if ((mask & c) != 0)
            {
                return false;
            }

            mask |= c;
        }

        return mask == 15;
    }

    private static bool NearlyEqual(PointF a, PointF b)
    {
        return NearlyEqual(a.X, b.X) && NearlyEqual(a.Y, b.Y);
    }

    /// <summary>
    /// Uses an absolute tolerance of 0.1 page units.
    /// </summary>
    private static bool NearlyEqual(float a, float b)
    {
        return Math.Abs(a - b) <= 0.1f;
    }

    /// <summary>
    /// True when at least 95% of the first rectangle's area lies inside the second; a zero-area
    /// rectangle gives false. For example, a 100×100 rectangle with a 96×100 overlap gives 9600 ≥
    /// 9500, so it counts.
    /// </summary>
    private static bool IsMostlyContained(RectangleF containedRect, RectangleF containerRect)
    {
        var intersection = System.Drawing.RectangleF.Intersect(containedRect, containerRect);
        var containedArea = containedRect.Width * containedRect.Height;
        var intersectionArea = intersection.Width * intersection.Height;
        return containedArea > 0 && intersectionArea >= containedArea * 0.95f;
    }

    internal List<ExtractedBlock> ExtractRegions(GroupElement2 profile, SizeF dimension, PageLinks links)
    {
        var segments = new List<ExtractedBlock>();
        var enumerator = new RegionCollector(links);
        // The walk fills the collected entries and also adds image link areas to links.
        profile.Accept(enumerator);

        SpatialIndex quadTree;
        // The background is removed before indexing so its page-sized bounds do not pull every
        // other node into one cluster. Its fill colour replaces white for regions lying on it.
        var backgroundBlockEntry = FindBackground(enumerator.GetCollected(), dimension);
        LayoutNode backgroundEntry = null;
        var backgroundColor = Color.White;
        if (backgroundBlockEntry != null)
        {
            backgroundEntry = (LayoutNode)backgroundBlockEntry.GetValue();
            backgroundColor = ((ContextBinding)((PathElement)backgroundEntry.GetElement()).GetFill()).GetSource().ToColor();
            enumerator.GetCollected().Remove(backgroundBlockEntry);
        }

        quadTree = new SpatialIndex();
        quadTree.AddItems(enumerator.GetCollected());
        // First pass: each unconsumed seed grows a cluster. CollectPrimitives marks those nodes
        // consumed and emits path and image entries with rebuilt ancestry.
        var groupEntries = new List<SpatialIndex.IndexEntry>();
        foreach (var entry in enumerator.GetCollected())
        {
            if (!((LayoutNode)entry.GetValue()).IsConsumed())
            {
                var entries = CollectNodes(entry.GetBounds(), quadTree);
                CollectPrimitives(entries, groupEntries);
            }
        }

        // Second pass over the emitted entries in draw order, using a fresh index. BuildGroup
        // marks each cluster's nodes consumed, so each cluster yields one block.
        quadTree = new SpatialIndex();
        groupEntries.Sort(new LayoutEntryComparer());
        quadTree.AddItems(new List<SpatialIndex.IndexEntry>(groupEntries));

        foreach (var entry in groupEntries)
        {
            if (!((LayoutNode)entry.GetValue()).IsConsumed())
            {
                var subEntries = CollectNodes(entry.GetBounds(), quadTree);
                var rect = ClampToPage(ContentRegionAnalyzer.LayoutNode.UnionBounds(subEntries), dimension);
                Color color = (backgroundEntry != null && IsMostlyContained(rect, backgroundEntry.GetBounds4())) ? backgroundColor : Color.White;
                var seg = new ExtractedBlock(BuildGroup(subEntries), rect, color);
                // Runs backwards so removals don't skip entries. Earlier blocks lying wholly
                // inside the new block are dropped before it is added.
                for (var j = segments.Count - 1; j >= 0; j--)
                {
                    if (seg.GetBounds5().Contains(segments[j].GetBounds5()))
                    {
                        segments.Remove(segments[j]);
                    }
                }

                segments.Add(seg);
            }
        }

        return segments;
    }
}
