/// <summary>
/// Renders a shading between two circles, each given by a centre and radius in coords, by drawing
/// 100 interpolated circles whose centre, radius and colour parameter move linearly from the start
/// circle to the end circle. Evaluate hands off to RenderPath when the context reports vector
/// output. Otherwise it builds GDI+ regions clipped to the page area and adds them to a
/// PatternRenderer. RenderPath builds the same bands as vector paths in a ShapeGroup3. Both first
/// may paint the area beyond the larger circle in its colour, then the bands from step 100
/// downward, then may fill the start circle, so later items paint over earlier ones; the extend
/// flags choose which extra fills appear.
/// </summary>
internal sealed class ShadedMarkerRenderer : PathEvaluator
{
    /// <summary>
    /// Six numbers read as start x, start y, start radius, end x, end y, end radius. The
    /// constructor does not check the length, so fewer than six makes Evaluate and RenderPath throw
    /// IndexOutOfRangeException.
    /// </summary>
    private readonly double[] coords;
    /// <summary>
    /// Index 0 extends past the start circle and index 1 past the end circle; both are read
    /// unconditionally, so the array needs two entries.
    /// </summary>
    private readonly bool[] extend;

    /// <summary>
    /// A null coordinate array, null extend flags, a domain not exactly two long or an empty
    /// function array all throw ArgumentNullException, even where the argument itself is not null.
    /// The arrays are stored as given, so later changes by the caller show up here.
    /// </summary>
    public ShadedMarkerRenderer(EvaluationHandler handler, object[] functions, object colorSpace, IBox4 bounds, double[] coordinates, bool[] extendFlags, double[] domain, IByteCursor cursor, IMatrix matrix) : base(handler, functions, colorSpace, bounds, domain, cursor, matrix)
    {
        if (coordinates == null)
            throw new System.ArgumentNullException(StringDecoder2.DecodeString(1580231808));
        if (extendFlags == null)
            throw new System.ArgumentNullException(StringDecoder2.DecodeString(1580231850));
        if (domain == null || domain.Length != 2)
            throw new System.ArgumentNullException(StringDecoder2.DecodeString(1580231831));
        if (functions.Length == 0)
            throw new System.ArgumentNullException(StringDecoder2.DecodeString(1581116218));
        this.coords = coordinates;
        this.extend = extendFlags;
    }

    public override ITransaction Evaluate(IPageContext2 context, double opacity, bool flag, System.Nullable<RenderFlags2> flags = default)
    {
        // Vector output goes to RenderPath; every other mode continues below and builds raster
        // regions.
        if (context.Resources() == RenderFlags2.Vector)
            return RenderPath(context, opacity, flag);
        PatternRenderer renderer = new PatternRenderer();
        float startX = (float) coords[0];
        float startY = (float) coords[1];
        float startRadius = (float) coords[2];
        float endX = (float) coords[3];
        float endY = (float) coords[4];
        float endRadius = (float) coords[5];
        float startValue = (float) values[0];
        float endValue = (float) values[1];
        TransformMatrix5 matrix = PathEvaluator.BuildPathValue(context, target, flag) as TransformMatrix5;

        // The cast to byte truncates: opacity 1.0 gives 255, and 0.5 gives 127 (127.5 cut down).
        int alpha = (byte) (opacity * 255);
        // Each quantity advances by one hundredth of its total change per step; for example start
        // radius 10 and end radius 60 give radiusStep 0.5, so step 40 has radius 30.
        int steps = 100;
        float valueStep = (endValue - startValue) / steps;
        float xStep = (endX - startX) / steps;
        float yStep = (endY - startY) / steps;
        float radiusStep = (endRadius - startRadius) / steps;
        // True when the start circle is the larger one; it decides which end counts as outer and
        // which as inner for the extend logic.
        bool shrinking = startRadius > endRadius;
        bool solidFill = false;
        // solidFill holds only when fully opaque and the smaller circle is either a point or
        // extended; then whole disks can be stacked instead of rings, since each opaque disk hides
        // what it covers.
        if (alpha == 255)
        {
            if (!shrinking)
            {
                if (startRadius == 0 || extend[0])
                    solidFill = true;
            }
            else
            {
                if (endRadius == 0 || extend[1])
                    solidFill = true;
            }
        }

        if (extend[0] || extend[1])
        {
            // Nonzero exactly when the larger circle's radius is nonzero; with that radius zero
            // there is no outside region to paint.
            if ((shrinking ? startRadius : endRadius) * 9 != 0)
            {
                // Only the flag on the larger circle's side triggers this fill, which paints the
                // area around the circles in the colour at that end.
                if (extend[0] && shrinking || extend[1] && !shrinking)
                {
                    float outerValue = shrinking ? startValue : endValue;
                    ColorValue5 outerColor = (ColorValue5) (object) EvaluateAt(outerValue, 0);
                    System.Drawing.SolidBrush outerBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(alpha, (int) outerColor.GetRed(), (int) outerColor.GetGreen(), (int) outerColor.GetBlue()));
                    System.Drawing.Drawing2D.GraphicsPath ellipse = null;
                    if (!solidFill)
                    {
                        // Built only when rings follow; the end circle becomes a second figure of
                        // the area path, and because a new GraphicsPath fills in alternate mode,
                        // its overlap with the area is left as a hole for the bands.
                        ellipse = new System.Drawing.Drawing2D.GraphicsPath();
                        ellipse.AddEllipse(endX - endRadius, endY - endRadius, endRadius * 2, endRadius * 2);
                        ellipse.Transform(matrix.Produce());
                    }

                    System.Drawing.Drawing2D.GraphicsPath area;
                    // When the third and fourth option values are both nonzero, the four values
                    // are used as x, y, width and height of a rectangle, moved through the same
                    // matrix; otherwise the path from MakeFloatPoint(context) is the area.
                    if (options.GetBottom() != 0 && options.GetLeft() != 0)
                    {
                        area = new System.Drawing.Drawing2D.GraphicsPath();
                        area.AddRectangle(new System.Drawing.RectangleF(options.GetTop(), options.GetRight(), options.GetBottom(), options.GetLeft()));
                        area.Transform(matrix.Produce());
                    }
                    else
                    {
                        area = MakeFloatPoint(context).Produce();
                    }

                    if (!solidFill)
                        area.AddPath(ellipse, false);

                    renderer.Add(new RegionFill(new System.Drawing.Region(area), outerBrush));
                }
            }
        }

        if (solidFill)
        {
            // Steps run from 100 down to 1, so the disk at step 100 (the end circle) is added
            // first and disks nearer the start are added later on top; step 0, the start circle
            // itself, is not drawn here.
            for (int step = steps; step > 0; step--)
            {
                float radius = startRadius + radiusStep * step;
                // Zero-radius circles are skipped; this happens at a step where the interpolated
                // circle collapses to a point.
                if (radius != 0)
                {
                    float centerX = startX + xStep * step;
                    float centerY = startY + yStep * step;
                    ColorValue5 color = (ColorValue5) (object) EvaluateAt(startValue + valueStep * step, 0);
                    FillEllipse(context, centerX, centerY, radius, alpha, color, matrix.Produce(), renderer);
                }
            }
        }
        else
        {
            float inset = 0;
            // Each band is a ring between the circle at this step and the circle one step earlier,
            // coloured by this step's value. The loop stops at 2, so the band between step 0 and
            // step 1 is not drawn by it.
            for (int step = steps; step > 1; step--)
            {
                float radius = startRadius + radiusStep * step;
                if (radius != 0)
                {
                    float centerX = startX + xStep * step;
                    float centerY = startY + yStep * step;
                    int previous = step - 1;
                    float innerRadius = startRadius + radiusStep * previous - inset;
                    float innerX = startX + xStep * previous;
                    float innerY = startY + yStep * previous;
                    ColorValue5 color = (ColorValue5) (object) EvaluateAt(startValue + valueStep * step, 0);
                    FillEllipse(context, centerX, centerY, radius, innerX, innerY, innerRadius, alpha, color, matrix.Produce(), renderer);
                }
            }

            // Runs when the flag for the smaller circle's side is set, and fills the start circle
            // with the start colour.
            if (extend[0] && !shrinking || extend[1] && shrinking)
            {
                // A zero start radius is replaced by one step of radius so the fill is visible;
                // radii 0 and 50 give a disk of radius 0.5.
                if (startRadius == 0)
                    startRadius = radiusStep;
                ColorValue5 startColor = (ColorValue5) (object) EvaluateAt(startValue, 0);
                System.Drawing.Color fillColor = System.Drawing.Color.FromArgb(alpha, (int) startColor.GetRed(), (int) startColor.GetGreen(), (int) startColor.GetBlue());
                System.Drawing.Drawing2D.GraphicsPath startPath = new System.Drawing.Drawing2D.GraphicsPath();
                startPath.AddEllipse(startX - startRadius, startY - startRadius, startRadius * 2, startRadius * 2);
                System.Drawing.SolidBrush startBrush = new System.Drawing.SolidBrush(fillColor);
                startPath.Transform(matrix.Produce());
                renderer.Add(new RegionFill(new System.Drawing.Region(startPath), startBrush));
            }
        }

        return renderer;
    }

    /// <summary>
    /// Both ellipses go into one GraphicsPath, whose default alternate fill mode leaves their
    /// overlap unfilled, giving a ring; with innerRadius zero only the outer disk is used. The path
    /// is moved through matrix and intersected with the region from MakeFloatPoint(context), so
    /// nothing is painted outside that area.
    /// </summary>
    private void FillEllipse(IPageContext2 context, float x, float y, float radius, float innerX, float innerY, float innerRadius, int alpha, ColorValue5 color, System.Drawing.Drawing2D.Matrix matrix, PatternRenderer renderer)
    {
        System.Drawing.Color fillColor = System.Drawing.Color.FromArgb(alpha, (int) color.GetRed(), (int) color.GetGreen(), (int) color.GetBlue());
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        path.AddEllipse(x - radius, y - radius, radius * 2, radius * 2);
        if (innerRadius != 0)
            path.AddEllipse(innerX - innerRadius, innerY - innerRadius, innerRadius * 2, innerRadius * 2);
        System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(fillColor);
        path.Transform(matrix);
        System.Drawing.Region region = new System.Drawing.Region(MakeFloatPoint(context).Produce());
        region.Intersect(path);
        renderer.Add(new RegionFill(region, brush));
    }

    /// <summary>
    /// Disk form of the method above, used when solidFill allows full disks, with the same colour,
    /// transform and clipping steps.
    /// </summary>
    private void FillEllipse(IPageContext2 context, float x, float y, float radius, int alpha, ColorValue5 color, System.Drawing.Drawing2D.Matrix matrix, PatternRenderer renderer)
    {
        System.Drawing.Color fillColor = System.Drawing.Color.FromArgb(alpha, (int) color.GetRed(), (int) color.GetGreen(), (int) color.GetBlue());
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        path.AddEllipse(x - radius, y - radius, radius * 2, radius * 2);
        System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(fillColor);
        path.Transform(matrix);
        System.Drawing.Region region = new System.Drawing.Region(MakeFloatPoint(context).Produce());
        region.Intersect(path);
        renderer.Add(new RegionFill(region, brush));
    }

    /// <summary>
    /// Vector counterpart of the ring FillEllipse: the outer ellipse and, when innerRadius is
    /// nonzero, the inner one are built as Bézier curves in one PathShape2, transformed by matrix
    /// and added to group with a solid brush. No clipping is applied here.
    /// </summary>
    private void AddEllipseRing(IPageContext2 context, float x, float y, float radius, float innerX, float innerY, float innerRadius, int alpha, ColorValue5 color, TransformMatrix4 matrix, ShapeGroup3 group)
    {
        ColorValue9 fillColor = new ColorValue9(alpha, (int) color.GetRed(), (int) color.GetGreen(), (int) color.GetBlue());
        PathShape2 outer = new PathShape2();
        AddEllipseCurves(outer, x - radius, y - radius, radius * 2, radius * 2);
        if (innerRadius != 0)
        {
            PathShape2 inner = new PathShape2();
            AddEllipseCurves(inner, innerX - innerRadius, innerY - innerRadius, innerRadius * 2, innerRadius * 2);
            outer.AddPath(inner);
        }

        GraphicsPath2 path = outer.Produce();
        SolidFillBrush brush = new SolidFillBrush(fillColor);
        path.ApplyMatrix(matrix);
        group.AddItem(new ContentPainter(path, brush));
    }

    /// <summary>
    /// Approximates an ellipse in the given box with four cubic Bézier curves, starting at the
    /// middle of the left edge and passing through the top, right and bottom midpoints. 0.5522848
    /// is the usual control-point distance for a quarter circle as a fraction of the radius; a
    /// width of 2 puts the horizontal controls 0.5522848 from the centre.
    /// </summary>
    public static void AddEllipseCurves(PathShape2 shape, float x, float y, float width, float height)
    {
        float kappaX = width / 2 * 0.5522848F;
        float kappaY = height / 2 * 0.5522848F;
        float right = x + width;
        float bottom = y + height;
        float centerX = x + width / 2;
        float centerY = y + height / 2;
        shape.MoveTo(x, centerY);
        shape.CurveTo(x, centerY - kappaY, centerX - kappaX, y, centerX, y);
        shape.CurveTo(centerX + kappaX, y, right, centerY - kappaY, right, centerY);
        shape.CurveTo(right, centerY + kappaY, centerX + kappaX, bottom, centerX, bottom);
        shape.CurveTo(centerX - kappaX, bottom, x, centerY + kappaY, x, centerY);
    }

    public override IByteCursor Duplicate()
    {
        // MemberwiseClone is shallow, so the copy shares the coords and extend arrays and any
        // reference fields of the base class.
        IByteCursor copy = (IByteCursor) MemberwiseClone();
        return copy;
    }

    public ITransaction RenderPath(IPageContext2 context, double opacity, bool flag)
    {
        ShapeGroup3 group = new ShapeGroup3();
        float startX = (float) coords[0];
        float startY = (float) coords[1];
        float startRadius = (float) coords[2];
        float endX = (float) coords[3];
        float endY = (float) coords[4];
        float endRadius = (float) coords[5];
        float startValue = (float) values[0];
        float endValue = (float) values[1];
        // The matrix from BuildPathValue is copied into a TransformMatrix4 so it can be applied to
        // the vector paths.
        IMatrix source = PathEvaluator.BuildPathValue(context, target, flag);
        TransformMatrix4 matrix = new TransformMatrix4(source.GetM11(), source.GetM12(), source.GetM21(), source.GetM22(), source.GetOffsetX(), source.GetOffsetY());
        int alpha = (byte) (opacity * 255);
        int steps = 100;
        float valueStep = (endValue - startValue) / steps;
        float xStep = (endX - startX) / steps;
        float yStep = (endY - startY) / steps;
        float radiusStep = (endRadius - startRadius) / steps;
        bool shrinking = startRadius > endRadius;
        if (extend[0] || extend[1])
        {
            // Same outer-fill test as in Evaluate; here the end circle and the area are joined
            // into one path, so how their overlap is filled depends on that path's fill rule.
            if ((shrinking ? startRadius : endRadius) * 9 != 0f)
            {
                if (extend[0] && shrinking || extend[1] && !shrinking)
                {
                    float outerValue = shrinking ? startValue : endValue;
                    ColorValue5 outerColor = (ColorValue5) (object) EvaluateAt(outerValue, 0);
                    SolidFillBrush outerBrush = new SolidFillBrush(new ColorValue9(alpha, (int) outerColor.GetRed(), (int) outerColor.GetGreen(), (int) outerColor.GetBlue()));
                    PathShape2 shape = new PathShape2();
                    AddEllipseCurves(shape, endX - endRadius, endY - endRadius, endRadius * 2, endRadius * 2);
                    GraphicsPath2 path = shape.Produce();
                    path.ApplyMatrix(matrix);
                    if (options.GetBottom() != 0f && options.GetLeft() != 0f)
                    {
                        shape = new PathShape2();
                        shape.AddRect(options.GetTop(), options.GetRight(), options.GetBottom(), options.GetLeft());
                        shape.Produce().ApplyMatrix(matrix);
                    }
                    else
                    {
                        shape = MakeDoublePoint(context);
                    }

                    path.AddChildrenFrom(shape.Produce());
                    group.AddItem(new ContentPainter(path, outerBrush));
                }
            }
        }

        // Unlike the raster loop, the inner circle is taken two steps back, so each ring spans two
        // step widths and overlaps the next ring by one. The last ring, at step 2, has the start
        // circle as its inner edge, which leaves a full disk when the start radius is zero.
        for (int step = steps; step > 1; step--)
        {
            float radius = startRadius + radiusStep * step;
            if (radius != 0)
            {
                float centerX = startX + xStep * step;
                float centerY = startY + yStep * step;
                int inner = step - 2;
                float innerRadius = startRadius + radiusStep * inner;
                float innerX = startX + xStep * inner;
                float innerY = startY + yStep * inner;
                ColorValue5 color = (ColorValue5) (object) EvaluateAt(startValue + valueStep * step, 0);
                AddEllipseRing(context, centerX, centerY, radius, innerX, innerY, innerRadius, alpha, color, matrix, group);
            }
        }

        // Same start-circle fill as in Evaluate, built from vector curves.
        if (extend[0] && !shrinking || extend[1] && shrinking)
        {
            if (startRadius == 0f)
                startRadius = radiusStep;

            ColorValue5 startColor = (ColorValue5) (object) EvaluateAt(startValue, 0);
            ColorValue9 fillColor = new ColorValue9(alpha, (int) startColor.GetRed(), (int) startColor.GetGreen(), (int) startColor.GetBlue());
            PathShape2 startShape = new PathShape2();
            AddEllipseCurves(startShape, startX - startRadius, startY - startRadius, startRadius * 2, startRadius * 2);
            GraphicsPath2 startPath = startShape.Produce();
            SolidFillBrush startBrush = new SolidFillBrush(fillColor);
            startPath.ApplyMatrix(matrix);
            group.AddItem(new ContentPainter(startPath, startBrush));
        }

        return group;
    }

    /// <summary>
    /// Writes 13 points: a start point and four cubic Bézier segments of three points each, going
    /// from the left midpoint over the top, right and bottom back to it, so points needs at least
    /// 13 entries. 0.2761424 is half of 0.5522848 and is applied to the full width and height,
    /// giving the same control offsets as AddEllipseCurves. PointF is a struct, so each array
    /// element is changed in place.
    /// </summary>
    internal static void FillMarkerPoints(System.Drawing.RectangleF rect, System.Drawing.PointF[] points)
    {
        float factor = 0.2761424F;
        System.Drawing.SizeF offset = new System.Drawing.SizeF(rect.Width * factor, rect.Height * factor);
        System.Drawing.PointF center = new System.Drawing.PointF((rect.Left + rect.Right) / 2, (rect.Top + rect.Bottom) / 2);
        points[0].X = rect.Left;
        points[1].X = rect.Left;
        points[11].X = rect.Left;
        points[12].X = rect.Left;
        points[5].X = rect.Right;
        points[6].X = rect.Right;
        points[7].X = rect.Right;
        points[2].X = center.X - offset.Width;
        points[10].X = center.X - offset.Width;
        points[4].X = center.X + offset.Width;
        points[8].X = center.X + offset.Width;
        points[3].X = center.X;
        points[9].X = center.X;
        points[2].Y = rect.Top;
        points[3].Y = rect.Top;
        points[4].Y = rect.Top;
        points[8].Y = rect.Bottom;
        points[9].Y = rect.Bottom;
        points[10].Y = rect.Bottom;
        points[7].Y = center.Y + offset.Height;
        points[11].Y = center.Y + offset.Height;
        points[1].Y = center.Y - offset.Height;
        points[5].Y = center.Y - offset.Height;
        points[0].Y = center.Y;
        points[6].Y = center.Y;
        points[12].Y = center.Y;
    }
}
