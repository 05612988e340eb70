/// <summary>
/// Computes one minimum and one maximum over every number that a node tree contributes, with X, Y,
/// widths, heights, stroke widths and scales all folded into the same range rather than kept per
/// axis. Calculate resets the state and starts the traversal with node.Accept(this); the Visit
/// overrides then break each element into points, sizes, rectangles or single values, and all of
/// them end in AddValue. Clips, path-gradient paths and gradient rectangles are followed through
/// nested Accept calls or AddRectangle, so a single Calculate covers nested geometry. Transforms
/// and fonts are visited but add nothing.
/// </summary>
internal sealed class BoundsCalculator4 : NodeVisitor8 {
    private bool hasValue;
    private float maxValue;
    private float minValue;
    /// <summary>
    /// Resets all three fields before the traversal so one instance can be reused. If nothing gets
    /// added, HasValue stays false and both GetMin and GetMax report 0.
    /// </summary>
    public void Calculate(Node5 node) {
        minValue = 0f;
        maxValue = 0f;
        hasValue = false;
        node.Accept(this);
    }
    private void AddBounds(ElementKey key) {
        AddRectangle(key.GetBounds());
    }
    /// <summary>
    /// The first value seeds both ends of the range, so a first value of 5 gives min = max = 5
    /// instead of comparing it against the reset zeros. Adding -2 and then 9 afterwards gives min
    /// -2 and max 9.
    /// </summary>
    private void AddValue(float value) {
        if (!HasValue()) {
            hasValue = true;
            minValue = value;
            maxValue = value;
            return;
        }
        if (value < GetMin()) {
            minValue = value;
        }
        if (value > GetMax()) {
            maxValue = value;
        }
    }
    /// <summary>
    /// All four edges go into the same scalar range. For example, X=1, Y=2, W=3, H=4 adds Top 2,
    /// Left 1, Right 4 and Bottom 6, which widens the range to at least 1..6.
    /// </summary>
    public void AddRectangle(System.Drawing.RectangleF rectangle) {
        AddValue(rectangle.Top);
        AddValue(rectangle.Left);
        AddValue(rectangle.Right);
        AddValue(rectangle.Bottom);
    }
    /// <summary>
    /// Empty, so a transform on a block, path or brush never shifts or scales the collected values.
    /// </summary>
    private static void VisitTransform(TransformMatrix4 transform) {
    }
    /// <summary>
    /// The clip is visited first through its own Accept. The location and the size are then added
    /// as separate raw numbers, so the size is not offset by the location.
    /// </summary>
    public override void VisitZkg(TextBlock2 block) {
        if (block.GetClip() != null) {
            block.GetClip().Accept(this);
        }
        if (block.GetTree() != null) {
            VisitTransform(block.GetTree());
        }
        if (block.GetFont() != null) {
            VisitFont(block.GetFont());
        }
        AddPoint(block.GetLocation());
        AddSize(block.GetSize());
    }
    private static void VisitFont(TextFont font) {
    }
    /// <summary>
    /// Only the stroke width, the stroke paint's geometry and the clip contribute here; each one is
    /// skipped when it is null.
    /// </summary>
    public override void VisitGraphicsPath(GraphicsPath2 path) {
        if (path.GetTree() != null) {
            VisitTransform(path.GetTree());
        }
        if (path.GetStroke() != null) {
            AddStroke(path.GetStroke());
        }
        if (path.GetStrokePaint() != null) {
            AddPaint(path.GetStrokePaint());
        }
        if (path.GetClip() != null) {
            path.GetClip().Accept(this);
        }
    }
    /// <summary>
    /// Only WrappedBrush paints are examined. A linear gradient adds its rectangle and a path
    /// gradient adds its center and then traverses its path; any other brush kind adds nothing
    /// after the empty transform visit.
    /// </summary>
    private void AddPaint(ScaledSource paint) {
        WrappedBrush brush = paint as WrappedBrush;
        if (brush == null) {
            return;
        }
        VisitTransform(brush.GetTransform());
        BrushKind kind = paint.GetSource();
        if (kind == BrushKind.LinearGradient) {
            LinearGradientSource linear = (LinearGradientSource)paint;
            AddRectangle(linear.GetRectangle());
            return;
        }
        if (kind != BrushKind.PathGradient) {
            return;
        }
        PathGradientSource pathGradient = (PathGradientSource)paint;
        AddPoint(pathGradient.GetCenter());
        pathGradient.GetPath().Accept(this);
    }
    private void AddStroke(StrokeStyle5 stroke) {
        AddValue(stroke.Width());
    }
    /// <summary>
    /// Adds every point, counting both X and Y of each point toward the shared range.
    /// </summary>
    public override void VisitUby(PointPath path) {
        for (int i = 0; i < path.GetPoints().Count; i++) {
            AddPoint(path.GetPoints()[i]);
        }
    }
    private void AddPoint(System.Drawing.PointF point) {
        AddValue(point.X);
        AddValue(point.Y);
    }
    /// <summary>
    /// All four Bezier points are added, including the control points, so the range can extend past
    /// the drawn curve itself.
    /// </summary>
    public override void VisitWzo(PathShape3 shape) {
        CubicBezier curve = shape.GetGeometry();
        AddPoint(curve.GetControlPoint1());
        curve = shape.GetGeometry();
        AddPoint(curve.GetControlPoint2());
        curve = shape.GetGeometry();
        AddPoint(curve.GetEndPoint());
        curve = shape.GetGeometry();
        AddPoint(curve.GetStartPoint());
    }
    /// <summary>
    /// The attribute bounds are added only when attributes exist, followed by the location and the
    /// size as raw numbers.
    /// </summary>
    public override void VisitHk(EditableImage image) {
        if (image.GetAttributes() != null) {
            AddBounds(image.GetAttributes());
        }
        AddPoint(image.GetLocation());
        AddSize(image.GetSize());
    }
    private void AddSize(System.Drawing.SizeF size) {
        AddValue(size.Width);
        AddValue(size.Height);
    }
    public override void VisitPty(LabeledPoint point) {
        AddPoint(point.GetPosition());
    }
    public override void VisitVqw(PositionedLabel label) {
        AddPoint(label.GetLocation());
    }
    public override void VisitMzu(TextBlock block) {
        AddPoint(block.GetPosition());
        AddSize(block.GetSize());
    }
    /// <summary>
    /// The label's scale is added as a plain value next to its coordinates.
    /// </summary>
    public override void VisitWfc(TextLabel label) {
        AddPoint(label.GetPosition());
        AddValue(label.GetScale2());
    }
    public override void VisitXhb(MultiLineLabel label) {
        AddPoint(label.GetPosition());
    }
    /// <summary>
    /// Always true, so no ElementNode6 is skipped during the traversal.
    /// </summary>
    public override bool ShouldVisitUrh(ElementNode6 node) {
        return true;
    }
    /// <summary>
    /// Only meaningful after Calculate has run and HasValue is true; otherwise it holds the reset
    /// value 0.
    /// </summary>
    public float GetMax() {
        return maxValue;
    }
    public float GetMin() {
        return minValue;
    }
    public bool HasValue() {
        return hasValue;
    }
}
