/*
 * Holds the per-shape records used by line building and the visitor that gathers them. The
 * collector walks styled elements, keeping stacks of open elements and of their clip items, and
 * adds clip shapes and visited paths through AddShape. When the outermost element closes with
 * line-break checking on, groups that have a recorded break line are split. LayoutNode carries
 * bounds, draw order and a marked flag, and the comparers sort by that order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed partial class LineLayout2
{
    /// <summary>
    /// Sorts ascending by Order(); both arguments must be LayoutNode.
    /// </summary>
    internal sealed class OrderComparer : IComparer<Object>
    {
        public int Compare(Object x, Object y)
        {
            return ((LayoutNode)x).Order().CompareTo(((LayoutNode)y).Order());
        }
    }

    /// <summary>
    /// Compares items by the order of the LayoutNode each carries as data.
    /// </summary>
    internal sealed class EntryComparer : IComparer<SpatialPartitioner.Item>
    {
        public int Compare(SpatialPartitioner.Item x, SpatialPartitioner.Item y)
        {
            var first = (LayoutNode)x.GetData();
            var second = (LayoutNode)y.GetData();
            return new OrderComparer().Compare(first, second);
        }
    }

    internal sealed partial class LayoutNode
    {
        private ShapeKind kind;
        /// <summary>
        /// Elements that were open when the shape was recorded; IsPending searches it.
        /// </summary>
        private Stack<StyledElement3> pending = null;
        /// <summary>
        /// Draw order the comparers use to sort merged items.
        /// </summary>
        private int order;
        private RectangleF bounds = new RectangleF();
        private TransformMatrix4 context = new TransformMatrix4();
        private object item = null;
        /// <summary>
        /// BuildLines skips nodes with this set.
        /// </summary>
        private bool marked = false;

        public LayoutNode(Object item, ShapeKind kind, Stack<StyledElement3> pending, TransformMatrix4 context, int order, RectangleF bounds)
        {
            this.item = item;
            this.kind = kind;
            this.order = order;
            this.pending = pending;
            this.context = context;
            this.bounds = bounds;
        }

        public RectangleF Bounds()
        {
            return this.bounds;
        }

        public void SetBounds(RectangleF r)
        {
            // A zero width or height becomes 1, so a horizontal line at (10, 20) of width 50 is
            // stored as 50 by 1 and keeps a non-zero extent.
            if (r.Height == 0 || r.Width == 0)
            {
                bounds = new RectangleF(r.X, r.Y, r.Width == 0 ? 1 : r.Width, r.Height == 0 ? 1 : r.Height);
            }
            else
            {
                bounds = r;
            }
        }

        public Stack<StyledElement3> Pending()
        {
            return pending;
        }

        public TransformMatrix4 Context()
        {
            return context;
        }

        public int Order()
        {
            return order;
        }

        public void SetOrder(int z)
        {
            order = z;
        }

        public bool IsMarked()
        {
            return marked;
        }

        public void SetMarked(bool i)
        {
            marked = i;
        }

        public ShapeKind Owner()
        {
            return kind;
        }

        public Object Item()
        {
            return item;
        }

        /// <summary>
        /// Smallest rectangle covering all node bounds, or Empty for an empty list; e.g.
        /// (0,0,10,10) and (5,5,10,10) give left 0, top 0, right 15, bottom 15.
        /// </summary>
        internal static RectangleF UnionBounds(List<Object> list) {
            if (list.Count == 0) {
                return RectangleF.Empty;
            }
            float left = ((LayoutNode)list[0]).Bounds().Left;
            float top = ((LayoutNode)list[0]).Bounds().Top;
            float right = ((LayoutNode)list[0]).Bounds().Right;
            float bottom = ((LayoutNode)list[0]).Bounds().Bottom;
            for (int i = 1; i < list.Count; i++) {
                RectangleF bounds = ((LayoutNode)list[i]).Bounds();
                left = Math.Min(left, bounds.Left);
                top = Math.Min(top, bounds.Top);
                right = Math.Max(right, bounds.Right);
                bottom = Math.Max(bottom, bounds.Bottom);
            }
            return RectangleF.FromLTRB(left, top, right, bottom);
        }
    }
    internal sealed partial class LayoutCollector : NodeVisitor8
    {
        /// <summary>
        /// Elements currently entered; its count reaching zero marks the end of the outermost
        /// element.
        /// </summary>
        private readonly Stack<StyledElement3> elements = new Stack<StyledElement3>();
        /// <summary>
        /// Clip item of each open element that has a clip, popped in step with elements.
        /// </summary>
        private readonly Stack<SpatialPartitioner.Item> clipItems = new Stack<SpatialPartitioner.Item>();
        private readonly List<List<SpatialPartitioner.Item>> groups = new List<List<SpatialPartitioner.Item>>();
        private readonly List<SpatialPartitioner.Item> entries = new List<SpatialPartitioner.Item>();
        /// <summary>
        /// Items that end a line, paired by index with breakLines.
        /// </summary>
        private readonly List<SpatialPartitioner.Item> breakItems = new List<SpatialPartitioner.Item>();
        /// <summary>
        /// Shapes recorded for each break item, added to a new group when the groups are split.
        /// </summary>
        private readonly List<List<SpatialPartitioner.Item>> breakLines = new List<List<SpatialPartitioner.Item>>();
        private int counter = 0;
        private bool checkLineBreaks;

        internal LayoutCollector(bool xhtmlCheckLineBreaks)
        {
            checkLineBreaks = xhtmlCheckLineBreaks;
        }

        internal List<List<SpatialPartitioner.Item>> Groups() {
            return groups;
        }

        private static RectangleF ComputeBounds(PathRecorder3 recorder, GraphicsPath2 path, ShapeKind kind, TransformMatrix4 transform) {
            using (Matrix matrix = MatrixConverter.bvlf(transform)) {
                RectangleF bounds = recorder.GetPath().GetBounds(matrix);
                RectangleF rectangleF = bounds;
                bool flag = rectangleF.Width == 0f;
                bool flag2 = rectangleF.Height == 0f;
                // Widening applies only to stroked paths whose eypn() value exceeds 1 and whose
                // bounds are flat on one axis.
                if (kind == ShapeKind.Path && path.__n667b7d698a93aeaba841b06a() != null && path.__n667b7d698a93aeaba841b06a().eypn() > 1f && (flag || flag2)) {
                    Pen pen = PenFactory.CreatePen(path.__n667b7d698a93aeaba841b06a(), matrix);
                    try {
                        // The recorded path is cloned so that widening leaves it unchanged. For
                        // example, a vertical line at x 10 widened by a 4-unit pen gives about x 8
                        // and width 4. Only the flat axis takes the widened values, and only when
                        // they exceed 1.
                        GraphicsPath graphicsPath = (GraphicsPath)recorder.GetPath().Clone();
                        try {
                            graphicsPath.Widen(pen, matrix);
                            RectangleF bounds2 = graphicsPath.GetBounds();
                            if (flag && bounds2.Width > 1f) {
                                rectangleF.X = bounds2.X;
                                rectangleF.Width = bounds2.Width;
                            }
                            if (flag2 && bounds2.Height > 1f) {
                                rectangleF.Y = bounds2.Y;
                                rectangleF.Height = bounds2.Height;
                            }
                        }
                        finally {
                            ((IDisposable)graphicsPath)?.Dispose();
                        }
                    }
                    finally {
                        ((IDisposable)pen)?.Dispose();
                    }
                }
                return rectangleF;
            }
        }

        public override void EnterRwd(StyledElement3 element)
        {
            // Every element gets a fill key with an empty rectangle and the current counter as
            // text.
            element.SetFill(new ElementKey(RectangleF.Empty, this.counter.ToString()));
            elements.Push(element);
            if (element.__n9706d7f453362f6b42adca51() != null)
            {
                AddShape(element.__n9706d7f453362f6b42adca51(), ShapeKind.Clip);
                // Expects AddShape to have appended the clip item to the end of groups[0].
                clipItems.Push(groups[0][groups[0].Count - 1]);
            }
        }

        public override void LeaveRwd(StyledElement3 element)
        {
            // Enter and Leave calls must pair up, since both stacks are popped without checks.
            elements.Pop();
            if (element.__n9706d7f453362f6b42adca51() != null)
            {
                clipItems.Pop();
            }

            if (checkLineBreaks &&
                elements.Count == 0 && breakItems.Count > 0)
            {
                // Example: with groups g0, g1, g2 and a non-empty break line for g1's last item, a
                // copy of g1 without its last item is inserted at index 2 and given that line.
                // That gives g0, g1, the copy, g2, and the extra i++ plus the loop step then move
                // on to g2.
                for (int i = 1; i < groups.Count; i++)
                {
                    // Each group's last item is looked up in breakItems to find its break line.
                    var curLn = breakLines[breakItems.IndexOf(groups[i][groups[i].Count - 1])];
                    if (curLn.Count > 0)
                    {
                        int current = i++;
                        if (current == groups.Count - 1)
                        {
                            groups.Add(CloneLine(groups[i - 1], groups[i - 1].Count - 1));
                        }
                        else
                        {
                            groups.Insert(i, CloneLine(groups[i - 1], groups[i - 1].Count - 1));
                        }
                        groups[i].AddRange(curLn);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the first z items, so z = Count - 1 drops the last; each is rewrapped in a new
        /// LayoutNode.
        /// </summary>
        private static List<SpatialPartitioner.Item> CloneLine(List<SpatialPartitioner.Item> list, int z)
        {
            if (list == null)
                return null;

            var result = new List<SpatialPartitioner.Item>();
            for (int i = 0; i < z; i++)
            {
                var node = (LayoutNode)list[i].GetData();
                result.Add(new SpatialPartitioner.Item(node.Bounds(), new LayoutNode(node)));
            }

            return result;
        }

        /// <summary>
        /// Every visited path is recorded as a Path shape.
        /// </summary>
        public override void __ndfabf5684f0b686e72731600(GraphicsPath2 path)
        {
            AddShape(path, ShapeKind.Path);
        }
    }
}
