/*
 * Mirrors each path command into the container's geometry as a segment object, then passes it on
 * to the base builder so the stored segments and the base path stay in step. A MoveTo becomes a
 * Point2D3, a LineTo a Point2D2 and a cubic a Transform2D. A close repeats the latest subpath
 * start as a Point2D. CreateMarkerShape uses the same segment kinds to build a fixed shape without
 * a builder.
 */
#nullable disable
internal sealed class GeometryBuilder : PathBuilderBase
{
    public GeometryBuilder(ShapeContainer container)
    {
        this.container = container;
    }

    public override void MoveTo(double x, double y)
    {
        Point2D3 item = new Point2D3(x, y);
        this.container.GetGeometry().GetSegments().Add(item);
        base.MoveTo(x, y);
    }

    public override void LineTo(double x, double y)
    {
        Point2D2 item = new Point2D2(x, y);
        this.container.GetGeometry().GetSegments().Add(item);
        base.LineTo(x, y);
    }

    public override void CubicTo(double c1x, double c1y, double c2x, double c2y, double x, double y)
    {
        Transform2D item = new Transform2D(c1x, c1y, c2x, c2y, x, y);
        this.container.GetGeometry().GetSegments().Add(item);
        base.CubicTo(c1x, c1y, c2x, c2y, x, y);
    }

    public override void ClosePath()
    {
        // If no MoveTo was recorded, no closing point is added, yet the base close still runs.
        Point2D item = FindSubpathStart(this.container.GetGeometry().GetSegments());
        bool result = item != null;
        if (result)
        {
            this.container.GetGeometry().GetSegments().Add(item);
        }
        base.ClosePath();
    }

    private static Point2D FindSubpathStart(ElementList10 points)
    {
        // Scanning backwards finds the start of the current subpath; with several MoveTo calls the
        // latest one wins.
        for (int i = points.Count - 1; i >= 0; i--)
        {
            if (points[i] is Point2D3)
            {
                Point2D3 start = (Point2D3)points[i];
                return new Point2D(start.GetX(), start.GetY());
            }
        }
        return null;
    }

    public static ShapeContainer CreateMarkerShape(ushort width, ushort height)
    {
        ShapeContainer container = new ShapeContainer();
        // The outer rectangle runs (0,0), (0,height), (width,height), (width,0) and closes back at
        // the origin.
        container.SetOffsetX(width);
        container.GetGeometry().GetSegments().Add(new Point2D3(0.0, 0.0));
        container.GetGeometry().GetSegments().Add(new Point2D2(0.0, (double)height));
        container.GetGeometry().GetSegments().Add(new Point2D2((double)width, (double)height));
        container.GetGeometry().GetSegments().Add(new Point2D2((double)width, 0.0));
        container.GetGeometry().GetSegments().Add(new Point2D(0.0, 0.0));
        // The inner rectangle is inset by this amount on every side. For width 20 and height 30
        // its corners run (5,5), (15,5), (15,25), (5,25) and close at (5,5).
        int inset = 5;
        container.GetGeometry().GetSegments().Add(new Point2D3((double)inset, (double)inset));
        container.GetGeometry().GetSegments().Add(new Point2D2((double)(width - (ushort)inset), (double)inset));
        container.GetGeometry().GetSegments().Add(new Point2D2((double)(width - (ushort)inset), (double)(height - (ushort)inset)));
        container.GetGeometry().GetSegments().Add(new Point2D2((double)inset, (double)(height - (ushort)inset)));
        container.GetGeometry().GetSegments().Add(new Point2D((double)inset, (double)inset));
        return container;
    }

    private readonly ShapeContainer container;
}
