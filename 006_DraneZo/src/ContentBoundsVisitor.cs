/*
 * Computes the page-space bounding rectangle of a node tree by walking it as a visitor and merging
 * each drawn item's rectangle into a running union. Entering a styled group pushes a combined
 * transform and a clip rectangle. Entering a graphics path pushes a transform and half a stroke
 * value. The matching leave calls pop these, so enter and leave calls must stay paired. Each
 * rectangle is inflated by the top stroke value, mapped by the top transform, intersected with the
 * top clip, and then merged. Cubic curve segments are bounded by solving for the zeros of their
 * derivative.
 */
using System.Collections.Generic;
using System.Drawing;
using DraneZo;

internal sealed class ContentBoundsVisitor : NodeVisitor8
{
    /// <summary>
    /// Half of each open path's stroke value, used to inflate every rectangle inside that path; 0
    /// when the path has none.
    /// </summary>
    private readonly Stack<float> strokeOffsets = new Stack<float>();

    private readonly Stack<TransformMatrix4> matrices = new Stack<TransformMatrix4>();

    /// <summary>
    /// Each entry is already intersected with the one below it, so only the top entry needs
    /// checking.
    /// </summary>
    private readonly Stack<RectangleF> clipRegions = new Stack<RectangleF>();

    private RectangleF bounds;

    /// <summary>
    /// False until the first rectangle survives clipping; that rectangle replaces bounds outright,
    /// because a union with the initial empty rectangle would stretch the result out to the origin.
    /// </summary>
    private bool hasBounds;

    private BezierBoundsSolver bezierSolver;

    private readonly Page page;

    internal ContentBoundsVisitor(Page page)
    {
        this.page = page;
    }

    public override void EnterEos(SizedItem element)
    {
    }

    public override void LeaveEos(SizedItem element)
    {
    }

    public override void EnterRwd(StyledElement3 element)
    {
        // LeaveRwd pops both stacks, so each group adds exactly one entry to each stack and the
        // two depths stay equal.
        PushMatrix(element);
        PushClip(element);
    }

    private void PushMatrix(IDocumentHolder2 holder)
    {
        TransformMatrix4 matrix = holder.GetTree();
        if (matrix == null)
        {
            matrix = new TransformMatrix4();
        }

        // The result of ffsu on the element's matrix gets the parent's matrix appended, so the top
        // entry maps straight to the outermost space; a null matrix is treated as identity.
        if (matrices.Count > 0)
        {
            TransformMatrix4 matrix2 = matrices.Peek();
            TransformMatrix4 matrix3 = matrix.ffsu();
            matrix3.ffsh(matrix2, System.Drawing.Drawing2D.MatrixOrder.Append);
            matrices.Push(matrix3);
        }
        else
        {
            matrices.Push(matrix);
        }
    }

    private void PushClip(IDocumentHolder2 holder)
    {
        if (holder.__n9706d7f453362f6b42adca51() != null)
        {
            // A separate visitor measures the clip node, so this visitor's stacks and running
            // bounds are not disturbed.
            ContentBoundsVisitor clipVisitor = new ContentBoundsVisitor(page);
            RectangleF clipBounds = clipVisitor.MeasureBounds(holder.__n9706d7f453362f6b42adca51());
            // Flips the y axis against the media box height, so y becomes Height - y; with a
            // height of 792, a clip from y 100 to 200 maps to 692 down to 592.
            Matrix matrix = new Matrix(1.0, 0.0, 0.0, -1.0, 0.0, page.MediaBox.Height);
            DraneZo.Rectangle rectangle = matrix.Transform(new DraneZo.Rectangle(clipBounds.X, clipBounds.Y, clipBounds.X + clipBounds.Width, clipBounds.Y + clipBounds.Height, true));
            clipBounds = new RectangleF((float)rectangle.LLX, (float)rectangle.LLY, (float)rectangle.Width, (float)rectangle.Height);
            // A nested clip is narrowed by its parent's clip, so content can never escape an outer
            // clip.
            if (clipRegions.Count > 0)
            {
                RectangleF rectangleF = clipRegions.Peek();
                rectangleF.Intersect(clipBounds);
                clipRegions.Push(rectangleF);
            }
            else
            {
                clipRegions.Push(clipBounds);
            }
        }
        else
        {
            // Without a clip, pushes a rectangle starting at float.MinValue with infinite size, so
            // intersecting with it leaves any rectangle unchanged and the clip stack keeps the
            // same depth as the matrix stack.
            clipRegions.Push(new RectangleF(float.MinValue, float.MinValue, float.PositiveInfinity, float.PositiveInfinity));
        }
    }

    public override void LeaveRwd(StyledElement3 element)
    {
        PopMatrix();
        PopClip();
    }

    private void PopMatrix()
    {
        matrices.Pop();
    }

    private void PopClip()
    {
        clipRegions.Pop();
    }

    public override void VisitZkg(TextBlock2 element)
    {
        // Text that is empty or whitespace-only adds nothing to the bounds.
        if (element.GetText().Trim().Length <= 0)
        {
            return;
        }

        // The text's own matrix sits on top for just this one rectangle and is popped right after.
        PushMatrix(element);
        PointF location = element.GetLocation();
        float x = location.X;
        location = element.GetLocation();
        float y = location.Y;
        // The box top is raised by the font value divided by the ffsz component of the text
        // matrix, or by 1 when there is no matrix; a value of 10 with ffsz 2 raises it by 5.
        float offset = element.GetFont().foak();
        float scale = ((!(element.GetTree() == null)) ? element.GetTree().ffsz() : 1f);
        IncludeBounds(new RectangleF(new PointF(x, y - offset / scale), element.GetSize()));
        PopMatrix();
    }

    public override void __ndfabf5684f0b686e72731600(GraphicsPath2 element)
    {
        PushMatrix(element);
        if (element.__n667b7d698a93aeaba841b06a() != null)
        {
            // A stroke value of 4 inflates every rectangle inside this path by 2 on each side.
            strokeOffsets.Push(element.__n667b7d698a93aeaba841b06a().eypn() / 2f);
        }
        else
        {
            strokeOffsets.Push(0f);
        }
    }

    public override void LeaveAajf(GraphicsPath2 element)
    {
        // Pops in the reverse of the order used on entry.
        strokeOffsets.Pop();
        PopMatrix();
    }

    public override void EnterDwp(ClosedPath element)
    {
    }

    public override void LeaveDwp(ClosedPath element)
    {
    }

    public override void VisitUby(PointPath element)
    {
        PointF point = PointF.Empty;
        // Each point is added as a zero-size rectangle, which still widens the union.
        foreach (PointF layoutPoint in element.GetPoints())
        {
            point = layoutPoint;
            IncludeBounds(point);
        }
    }

    public override void VisitWzo(PathShape3 element)
    {
        RectangleF curveBounds = GetBezierSolver().GetCurveBounds(element);
        IncludeBounds(curveBounds);
    }

    public override void VisitHk(EditableImage element)
    {
        IncludeImageBounds(element.GetBounds());
    }

    public override void VisitPty(LabeledPoint element)
    {
        IncludeBounds(element.GetPosition());
    }

    public override void VisitVqw(PositionedLabel element)
    {
        IncludeBounds(element.GetLocation());
    }

    public override void VisitMzu(TextBlock element)
    {
        IncludeBounds(element.GetBounds());
    }

    public override void VisitWfc(TextLabel element)
    {
        IncludeBounds(element.GetBounds());
    }

    public override void VisitXhb(MultiLineLabel element)
    {
        IncludeBounds(element.GetBounds());
    }

    public override void VisitVem(VisitorAcceptor2 element)
    {
        IncludeBounds(element.GetBounds());
    }

    public override void VisitYt(LabelShape2 element)
    {
        IncludeBounds(element.GetBounds());
    }

    /// <summary>
    /// Returns true for every element, with no filtering.
    /// </summary>
    public override bool ShouldVisitUrh(ElementNode6 element)
    {
        return true;
    }

    public RectangleF MeasureBounds(Node5 node)
    {
        // Only the running bounds are reset here; the stacks depend on balanced enter and leave
        // calls. If nothing survives clipping, the result is RectangleF.Empty.
        bounds = RectangleF.Empty;
        hasBounds = false;
        if (node == null)
        {
            return RectangleF.Empty;
        }

        node.__n8434553e4cedd6c23429b2a2(this);
        return bounds;
    }

    private void IncludeImageBounds(RectangleF rectangle)
    {
        if (strokeOffsets.Count > 0)
        {
            float num = strokeOffsets.Peek();
            rectangle = RectangleF.Inflate(rectangle, num, num);
        }

        if (matrices.Count > 0)
        {
            TransformMatrix4 matrix = matrices.Peek();
            // Here the rectangle is rebuilt from four components of the top matrix rather than
            // transformed, so the image's own rectangle and its inflation are not used when a
            // matrix is present.
            rectangle = new RectangleF(matrix.ffta(), matrix.fftb(), matrix.ffsw(), matrix.ffsz());
        }

        bool flag = ApplyClip(ref rectangle);
        if (hasBounds && flag)
        {
            bounds = RectangleF.Union(bounds, rectangle);
        }
        else if (flag)
        {
            bounds = rectangle;
            hasBounds = true;
        }
    }

    private void IncludeBounds(RectangleF rectangle)
    {
        if (strokeOffsets.Count > 0)
        {
            float num = strokeOffsets.Peek();
            rectangle = RectangleF.Inflate(rectangle, num, num);
        }

        if (matrices.Count > 0)
        {
            // Text, labels and points go through ffse on the top matrix instead.
            rectangle = matrices.Peek().ffse(rectangle);
        }

        bool flag = ApplyClip(ref rectangle);
        if (hasBounds && flag)
        {
            bounds = RectangleF.Union(bounds, rectangle);
        }
        else if (flag)
        {
            bounds = rectangle;
            hasBounds = true;
        }
    }

    private bool ApplyClip(ref RectangleF rectangle)
    {
        if (clipRegions.Count > 0)
        {
            RectangleF clip = clipRegions.Peek();
            rectangle = RectangleF.Intersect(rectangle, clip);
            // RectangleF.Intersect returns Empty at the origin when there is no overlap, which
            // marks the item as fully clipped; a zero-size point inside the clip keeps its own
            // position and passes.
            if (rectangle.IsEmpty && rectangle.X == 0f && rectangle.Y == 0f)
            {
                return false;
            }
        }

        return true;
    }

    private void IncludeBounds(PointF location)
    {
        IncludeBounds(new RectangleF(location, SizeF.Empty));
    }

    private BezierBoundsSolver GetBezierSolver()
    {
        // The solver is created on first use and then reused for every curve.
        return bezierSolver ?? (bezierSolver = new BezierBoundsSolver());
    }

    /// <summary>
    /// Bounds a cubic Bézier by its end points plus each point where dx/dt or dy/dt is zero for t
    /// in [0,1]; roots and rootCount are scratch state that is refilled on each call.
    /// </summary>
    private sealed class BezierBoundsSolver
    {
        private int rootCount;

        private ylg roots;

        public RectangleF GetCurveBounds(PathShape3 shape)
        {
            if (shape == null)
            {
                return RectangleF.Empty;
            }

            CubicBezier curve = shape.GetGeometry();
            return GetCurveBounds(curve.GetStartPoint(), curve.GetControlPoint1(), curve.GetControlPoint2(), curve.GetEndPoint());
        }

        public RectangleF GetCurveBounds(PointF start, PointF control1, PointF control2, PointF end)
        {
            // A curve collapsed to a single point returns a zero-size rectangle at that point,
            // without solving.
            if (start == control1 && start == control2 && start == end)
            {
                return new RectangleF(start, SizeF.Empty);
            }

            // Clears roots left over from the previous curve.
            rootCount = 0;
            FindExtrema(start, control1, control2, end);
            return GetEnclosingRectangle(GetCurvePoints(start, control1, control2, end));
        }

        private static double Evaluate(double p0, double p1, double p2, double p3, double t)
        {
            // Power-basis form of the cubic Bézier, expanded from its Bernstein form and evaluated
            // at t.
            double cubic = p3 - 3d * p2 + 3d * p1 - p0;
            double quadratic = 3d * p2 - 6d * p1 + 3d * p0;
            double linear = 3d * p1 - 3d * p0;
            return cubic * t * t * t + quadratic * t * t + linear * t + p0;
        }

        /// <summary>
        /// These three coefficients give the derivative B'(t) = a t² + b t + c, with a = 3(p3 - 3p2
        /// + 3p1 - p0), b = 6(p2 - 2p1 + p0) and c = 3(p1 - p0).
        /// </summary>
        private static double GetQuadraticCoefficient(double p0, double p1, double p2, double p3)
        {
            return 3d * p3 - 9d * p2 + 9d * p1 - 3d * p0;
        }

        private static double GetLinearCoefficient(double p0, double p1, double p2)
        {
            return 6d * p2 - 12d * p1 + 6d * p0;
        }

        private static double GetConstantCoefficient(double p0, double p1)
        {
            return 3d * p1 - 3d * p0;
        }

        private static double GetDiscriminant(double a, double b, double c)
        {
            return b * b - 4d * a * c;
        }

        private static double SolveQuadratic(double a, double b, double c, bool positiveRoot)
        {
            double discriminant = GetDiscriminant(a, b, c);
            double sign = positiveRoot ? 1d : -1d;
            // Quadratic formula; positiveRoot selects the + branch of the square root.
            return (-b + System.Math.Sqrt(discriminant) * sign) / (2d * a);
        }

        /// <summary>
        /// Worked example with start (0,0), controls (0,10) and (10,10), end (10,0). For x, a=-60,
        /// b=60 and c=0, with roots 0 and 1. For y, a=0, b=-60 and c=30, with the single root 0.5,
        /// where Evaluate gives y 7.5. The box is therefore 10 wide and 7.5 tall, even though the
        /// controls reach 10.
        /// </summary>
        private void FindExtrema(PointF start, PointF control1, PointF control2, PointF end)
        {
            double ax = GetQuadraticCoefficient(start.X, control1.X, control2.X, end.X);
            double bx = GetLinearCoefficient(start.X, control1.X, control2.X);
            double cx = GetConstantCoefficient(start.X, control1.X);
            double ay = GetQuadraticCoefficient(start.Y, control1.Y, control2.Y, end.Y);
            double by = GetLinearCoefficient(start.Y, control1.Y, control2.Y);
            double cy = GetConstantCoefficient(start.Y, control1.Y);
            AddRoots(ax, bx, cx);
            AddRoots(ay, by, cy);
        }

        private List<PointF> GetCurvePoints(PointF start, PointF control1, PointF control2, PointF end)
        {
            // The end points are always included, so the list is never empty and the min and max
            // below are always set.
            List<PointF> points = new List<PointF> { start, end };
            for (int index = 0; index < rootCount; index++)
            {
                double t = roots[index];
                double x = Evaluate(start.X, control1.X, control2.X, end.X, t);
                double y = Evaluate(start.Y, control1.Y, control2.Y, end.Y, t);
                points.Add(new PointF((float)x, (float)y));
            }

            return points;
        }

        private static RectangleF GetEnclosingRectangle(List<PointF> points)
        {
            float minX = float.MaxValue;
            float minY = float.MaxValue;
            float maxX = float.MinValue;
            float maxY = float.MinValue;
            foreach (PointF point in points)
            {
                minX = System.Math.Min(point.X, minX);
                minY = System.Math.Min(point.Y, minY);
                maxX = System.Math.Max(point.X, maxX);
                maxY = System.Math.Max(point.Y, maxY);
            }

            return new RectangleF(minX, minY, maxX - minX, maxY - minY);
        }

        private void AddRoots(double a, double b, double c)
        {
            double discriminant = GetDiscriminant(a, b, c);
            // A negative discriminant means this coordinate has no turning point, so it adds no
            // root.
            if (discriminant < 0d)
            {
                return;
            }

            // When a is zero, the equation becomes b t + c = 0; if b is also zero, the derivative
            // is constant and adds no root.
            if (a == 0d)
            {
                if (b != 0d)
                {
                    AddRoot(-c / b);
                }

                return;
            }

            // A double root is added only once.
            if (discriminant == 0d)
            {
                AddRoot(SolveQuadratic(a, b, c, true));
                return;
            }

            AddRoot(SolveQuadratic(a, b, c, true));
            AddRoot(SolveQuadratic(a, b, c, false));
        }

        private void AddRoot(double t)
        {
            // Roots outside [0,1] lie off the drawn segment and are dropped.
            if (t < 0d || t > 1d)
            {
                return;
            }

            roots[rootCount] = t;
            rootCount++;
        }
    }
}
