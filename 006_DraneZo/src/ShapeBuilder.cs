/*
 * Builds a path gradient whose outline, chosen by the kind field, is a rectangle or circle made
 * from the render context's bounds, or a copy of the context's paint path. Rectangle and circle
 * outlines are mapped from the context bounds onto the owner rectangle. The gradient center is the
 * middle of the bounds after the options' inset.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ShapeBuilder : IRenderable8
{
    private Margins5 margins;
    private Mode kind;

    /// <summary>
    /// The copy keeps the kind and takes a clone of the options. GetOptions first creates options
    /// here if none exist yet.
    /// </summary>
    public IRenderable8 Clone()
    {
        var obj = new ShapeBuilder();
        obj.SetKind(GetKind());
        obj.SetOptions(GetOptions().Clone());
        return obj;
    }

    public LayoutBase2 Render(RectangleF owner, RenderContext6 context, bool isCanvas)
    {
        var pointF = GetCenter(context.GetBounds());
        var source = new PathGradientSource(CreatePath(context, owner), pointF);
        if (isCanvas)
        {
            source.SetTransform(GeometryFactory2.Create(context, pointF));
        }

        return source;
    }

    /// <summary>
    /// Moves rf1's corner to the origin, scales by the width and height ratios, then moves to rf2's
    /// corner; Append makes the steps apply in that order. With rf1 (10,10,20,20) and rf2
    /// (0,0,100,50), the point (20,20) becomes (10,10) and then (50,25). A zero-size rf1 gives
    /// infinite or NaN scale factors rather than an exception.
    /// </summary>
    private static TransformMatrix4 CreateMapping(RectangleF rf1, RectangleF rf2)
    {
        var obj = new TransformMatrix4();
        obj.ffsg(-rf1.X, -rf1.Y, MatrixOrder.Append);
        obj.ffsf(rf2.Width / rf1.Width, rf2.Height / rf1.Height, MatrixOrder.Append);
        obj.ffsg(rf2.X, rf2.Y, MatrixOrder.Append);
        return obj;
    }

    private PointF GetCenter(RectangleF cropBox)
    {
        var rectangleF = GetOptions().InsetRectangle(cropBox);
        return new PointF(rectangleF.Left + (float)((double)rectangleF.Width / 2.0),
            rectangleF.Top + (float)((double)rectangleF.Height / 2.0));
    }

    private GraphicsPath2 CreatePath(RenderContext6 context, RectangleF bounds)
    {
        // Any kind other than the three handled here throws ArgumentOutOfRangeException before
        // mapping.
        GraphicsPath2 graphicsPath = GetKind() switch
        {
            Mode.Path => CreatePaintPath(context),
            Mode.Circle => CreateCirclePath(context),
            Mode.Rectangle => CreateRectanglePath(context),
            _ => throw new ArgumentOutOfRangeException(),
        };
        ApplyMapping(context, graphicsPath, bounds);
        return graphicsPath;
    }

    private static GraphicsPath2 CreateRectanglePath(RenderContext6 context)
    {
        var graphicsPath = new GraphicsPath2();
        graphicsPath.AddChild(ClosedPath.FromRectangle(context.GetBounds()));
        return graphicsPath;
    }

    private static GraphicsPath2 CreatePaintPath(RenderContext6 context)
    {
        // A deep copy is returned, so the gradient's path is separate from the context's paint;
        // without paint an empty path is used.
        return context.GetPaint() != null ? context.GetPaint().DeepCopy() : new GraphicsPath2();
    }

    private static GraphicsPath2 CreateCirclePath(RenderContext6 context)
    {
        var closedPath = new ClosedPath();
        var rectangleF = context.GetBounds();
        var pointF = new PointF(rectangleF.Left + (float)((double)rectangleF.Width / 2.0),
            rectangleF.Top + (float)((double)rectangleF.Height / 2.0));
        // The radius is half the diagonal of the bounds, so the circle passes through their
        // corners. For example, bounds (0,0,6,8) give center (3,4), radius 5 and box
        // (-2,-1,10,10).
        var num = (float)Math.Sqrt((rectangleF.Left - pointF.X) * (rectangleF.Left - pointF.X) +
                                   (rectangleF.Top - pointF.Y) * (rectangleF.Top - pointF.Y));
        var rectangle = new RectangleF(pointF.X - num, pointF.Y - num, num * 2f, num * 2f);
        closedPath.AddSegments(new ArcPathBuilder(rectangle));
        var graphicsPath = new GraphicsPath2();
        graphicsPath.AddChild(closedPath);
        return graphicsPath;
    }

    private void ApplyMapping(RenderContext6 context, GraphicsPath2 graphicsPath, RectangleF bounds)
    {
        // Paint paths keep their own coordinates; only the generated rectangle and circle outlines
        // are mapped.
        if (GetKind() != Mode.Path)
        {
            var matrix = CreateMapping(context.GetBounds(), bounds);
            graphicsPath.ApplyMatrix(matrix);
        }
    }

    public bool __n755fc460ecbe2a04444ab365()
    {
        return true;
    }

    public Margins5 GetOptions()
    {
        margins ??= new Margins5();
        return margins;
    }

    public void SetOptions(Margins5 value)
    {
        margins = value;
    }

    public Mode GetKind()
    {
        return kind;
    }

    public void SetKind(Mode value)
    {
        kind = value;
    }
}
