/*
 * Keeps per-layout state: a CanvasFactory, a style-refresh flag, a current node, a scale factor,
 * an origin and a cache of one ShapeNode2 per TreeNode3. GetShape looks up cached shapes or
 * creates them through the factory. ComputeMetrics derives a shape's chord, path and segment
 * lengths and its bounding box from its points. PointAlong walks those stored segment lengths to
 * place a point on the path, and falls back to the shape's pin position when no segment lengths
 * are stored.
 */
using System;
using System.Collections.Generic;

internal sealed class LayoutContext {
    private CanvasFactory store;
    private bool useCache;
    private TreeNode3 currentId;
    private double scale;
    public Point2D Origin = new Point2D();
    /// <summary>
    /// Entries are added only by GetShape, and only when it is asked to create a shape for a node
    /// the store allows to have children.
    /// </summary>
    public System.Collections.Generic.Dictionary<TreeNode3, ShapeNode2> ShapeCache = new System.Collections.Generic.Dictionary<TreeNode3, ShapeNode2>();

    public LayoutContext(CanvasFactory factory) {
        store = factory;
        useCache = false;
        scale = 1.0;
    }

    public CanvasFactory GetStore() {
        return store;
    }
    public void SetStore(CanvasFactory value) {
        store = value;
    }

    public bool GetUseCache() {
        return useCache;
    }
    public void SetUseCache(bool value) {
        useCache = value;
    }

    public TreeNode3 GetCurrentId() {
        return currentId;
    }
    public void SetCurrentId(TreeNode3 value) {
        currentId = value;
    }

    public double GetScale() {
        return scale;
    }
    public void SetScale(double value) {
        scale = value;
    }

    /// <summary>
    /// Reads points[0] unguarded, so an empty point list throws. The chord is the straight distance
    /// from the first to the last point, for example 5 for (0,0) to (3,4). It is 0 when those two
    /// points coincide or either is null.
    /// </summary>
    public void ComputeMetrics(ShapeNode2 shape) {

        List<Point2D> points = shape.GetPoints();
        Point2D first = points[0];
        if (first != null && points[points.Count - 1] != null && (first.GetX() != points[points.Count - 1].GetX() || first.GetY() != points[points.Count - 1].GetY())) {

            double dx = points[points.Count - 1].GetX() - first.GetX();
            double dy = points[points.Count - 1].GetY() - first.GetY();
            shape.SetChordLength(Math.Sqrt(dx * dx + dy * dy));
        } else {

            shape.SetChordLength(0.0);
        }

        double totalLength = 0.0;
        List<double> segmentLengths = new List<double>();
        Point2D previous = first;
        // A null first point leaves path length, segment lengths and bounds unset.
        if (previous != null) {

            double minX = previous.GetX();
            double minY = previous.GetY();
            double maxX = minX;
            double maxY = minY;
            int count = points.Count;
            double minSize = 1.0;

            // Null points are skipped, and each segment runs from the last non-null point. The
            // segment list therefore gets one entry per non-null point after the first.
            for (int index = 1; index < count; index++) {

                Point2D current = points[index];
                if (current != null) {

                    double segX = previous.GetX() - current.GetX();
                    double segY = previous.GetY() - current.GetY();
                    double length = Math.Sqrt(segX * segX + segY * segY);
                    segmentLengths.Add(length);
                    totalLength += length;
                    previous = current;
                    minX = Math.Min(previous.GetX(), minX);
                    minY = Math.Min(previous.GetY(), minY);
                    maxX = Math.Max(previous.GetX(), maxX);
                    maxY = Math.Max(previous.GetY(), maxY);
                }
            }

            shape.SetPathLength(totalLength);
            shape.SetSegmentLengths(segmentLengths);

            shape.SetX(minX);
            shape.SetY(minY);
            // minSize keeps both sides at least 1, so a flat line from (0,0) to (10,0) gets height
            // 1.
            shape.SetWidth(Math.Max(minSize, maxX - minX));
            shape.SetHeight(Math.Max(minSize, maxY - minY));
        }
    }

    /// <summary>
    /// A cached shape has its styles re-resolved when create, useCache and CanHaveChildren all
    /// hold. Otherwise a miss returns null unless create is set and the node can have children.
    /// </summary>
    public ShapeNode2 GetShape(TreeNode3 node, bool create) {

        if (node == null) {
            return null;
        }

        ShapeNode2 shape;
        if (this.ShapeCache.TryGetValue(node, out shape)) {

            if (create && GetUseCache() && GetStore().CanHaveChildren(node)) {

                shape.SetStyles(GetStore().ResolveStyles(node, true));
            }
        } else if (create && GetStore().CanHaveChildren(node)) {
            shape = CreateShape(node);
            this.ShapeCache[node] = shape;
        }

        return shape;
    }

    public Point2D PointAlong(ShapeNode2 shape, ShapeFrame frame) {

        double x = shape.GetPinX();
        double y = shape.GetPinY();

        if (shape.GetSegmentLengths() != null && shape.GetSegmentLengths().Count > 0) {

            if (frame == null || frame.IsLocked()) {

                // A frame X of -1, 0 or 1 maps to the start, middle or end of the path. With a
                // path length of 10 and segments [4,6], X=0 gives target 5. The loop moves past
                // the 4-long segment, and fraction becomes (5-4)/6 = 1/6 along the second segment.
                double position = (frame != null) ? frame.GetX() / 2.0 : 0.0;
                List<Point2D> path = shape.GetPoints().FindAll(p => p != null);
                int pointCount = path.Count;
                double target = Math.Round((position + 0.5) * shape.GetPathLength());
                double segment = (double)shape.GetSegmentLengths()[0];
                double travelled = 0.0;
                int index = 1;

                // The index bound keeps end inside the path, so any distance beyond the last
                // segment stays on that segment.
                while (target >= Math.Round(travelled + segment) && index < pointCount - 1) {

                    travelled += segment;
                    segment = (double)shape.GetSegmentLengths()[index++];
                }

                double fraction = (segment == 0.0) ? 0.0 : (target - travelled) / segment;
                Point2D start = path[index - 1];
                Point2D end = path[index];

                if (start != null && end != null) {

                    double offset = 0.0;
                    double labelX = 0.0;
                    double labelY = 0.0;
                    if (frame != null) {

                        offset = frame.GetY();
                        Point2D label = frame.Label();
                        if (label != null) {

                            labelX = label.GetX();
                            labelY = label.GetY();
                        }
                    }

                    double dx = end.GetX() - start.GetX();
                    double dy = end.GetY() - start.GetY();
                    // (dy, -dx)/segment, after the minus applied below, is the unit normal. Frame
                    // Y shifts the point sideways by that amount, and the offset plus the label
                    // offset are multiplied by the scale.
                    double normalX = (segment == 0.0) ? 0.0 : dy / segment;
                    double normalY = (segment == 0.0) ? 0.0 : dx / segment;

                    x = start.GetX() + dx * fraction + (normalX * offset + labelX) * this.GetScale();
                    y = start.GetY() + dy * fraction - (normalY * offset - labelY) * this.GetScale();
                }

                return new Point2D(x, y);
            }
        }
        // The pin position plus the label offset is used unscaled.
        if (frame != null) {

            Point2D label = frame.Label();
            if (label != null) {

                x += label.GetX();
                y += label.GetY();
            }
        }

        return new Point2D(x, y);
    }


    private ShapeNode2 CreateShape(TreeNode3 node) {
        // Each new shape gets this context and the node's styles, resolved by the store.
        return new ShapeNode2(this, node, GetStore().ResolveStyles(node, true));
    }

}
