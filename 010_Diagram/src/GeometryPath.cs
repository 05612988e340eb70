/*
 * Builds a figure from polylines and cubic Bezier segments, scaling every input coordinate by 72
 * as it is appended. The static From* helpers create a path, set its closed flag and append one
 * kind of geometry. Apply brackets the visit of the children between OnBeginFigure and
 * OnEndFigure, and Transform and Clone walk the same children by index.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class GeometryPath : ShapeCollection3
{
    private PointF StartPoint;
    private bool isClosed;

    public GeometryPath()
    {
    }

    public GeometryPath(PointF startPoint)
    {
        StartPoint = startPoint;
	}

    public bool Closed()
    {
        return isClosed;
    }

    public void Closed(bool value)
    {
        isClosed = value;
    }

    public PointF Origin()
    {
        return StartPoint;
	}

    public void Origin(PointF value)
    {
        StartPoint = value;
    }

    /// <summary>
    /// The visitor sees the begin call, then each child through the base collection, then the end
    /// call, so the pair nests around the figure's parts.
    /// </summary>
    public override void Apply(NodeVisitor visitor)
    {
        visitor.OnBeginFigure(this);

        base.Apply(visitor);

        visitor.OnEndFigure(this);
	}

    public static GeometryPath FromPoints(PointF[] pts, bool isClosed)
    {
        GeometryPath spline = new GeometryPath();
        spline.Closed(isClosed);
        spline.AppendPoints(pts);
        return spline;
    }

    /// <summary>
    /// The closed flag is left at its default of false.
    /// </summary>
    public static GeometryPath FromLine(PointF prefPoint, PointF curPoint)
    {
        GeometryPath spline = new GeometryPath();
        spline.AppendLine(prefPoint, curPoint);
        return spline;
    }

    public static GeometryPath FromRectangle(RectangleF rc)
    {
        GeometryPath spline = new GeometryPath();
        spline.Closed(true);
        spline.AppendRectangle(rc);
        return spline;
    }

	public static GeometryPath FromOpenPoints(PointF[] pts)
    {
        GeometryPath ns = new GeometryPath();
        ns.Closed(false);
		ns.AppendBeziers(pts);
        return ns;
    }

	public void AppendPoints(PointF[] pts)
    {
        // Example: an input point (1.5, 2) is stored as (108, 144); the scaled points become one
        // polyline.
        PointF[] gdiPts= new PointF[pts.Length];
        for (int i = 0; i < gdiPts.Length; i++)
        {
            gdiPts[i] = new PointF( (pts[i].X*72), (pts[i].Y*72));
        }

        PointPath gdiPolyline = new PointPath(gdiPts);
        Add2(gdiPolyline);
    }

    public void AppendLine(PointF prefPoint, PointF curPoint)
    {
        PointPath polyline = new PointPath();
        PointF preftmp = new PointF((prefPoint.X * 72), (prefPoint.Y * 72));
        PointF curtmp = new PointF((curPoint.X * 72), (curPoint.Y * 72));
        polyline.GetPoints().Add(preftmp);
        polyline.GetPoints().Add(curtmp);
        Add2(polyline);
    }

    public void AppendRectangle(RectangleF rc)
    {
        PointPath gpc = new PointPath();

        gpc.GetPoints().Add(new PointF(rc.Left * 72, rc.Top * 72));
        gpc.GetPoints().Add(new PointF(rc.Right * 72, rc.Top * 72));
        gpc.GetPoints().Add(new PointF(rc.Right * 72, rc.Bottom * 72));
        gpc.GetPoints().Add(new PointF(rc.Left * 72, rc.Bottom * 72));

        Add2(gpc);
    }

    /// <summary>
    /// Emits five points inset horizontally by radius, with the first point repeated at the end;
    /// for Left 0 and radius 0.25 the x values start at 18.
    /// </summary>
    public void AppendRoundedRectangle(RectangleF rc, float radius)
    {
        PointPath gpc = new PointPath();

        gpc.GetPoints().Add(new PointF((rc.Left + radius) * 72, rc.Top * 72));
        gpc.GetPoints().Add(new PointF((rc.Right - radius) * 72, rc.Top * 72));
        gpc.GetPoints().Add(new PointF((rc.Right - radius) * 72, rc.Bottom * 72));
        gpc.GetPoints().Add(new PointF((rc.Left + radius) * 72, rc.Bottom * 72));
        gpc.GetPoints().Add(new PointF((rc.Left + radius) * 72, rc.Top * 72));

        Add2(gpc);
    } 

    public void AppendBeziers(PointF[] pts)
    {
        PointF[] gdiPts = new PointF[pts.Length]; 

        for (int i = 0; i < pts.Length; i++)
        {
            gdiPts[i] = new PointF((pts[i].X * 72), (pts[i].Y * 72));
        }

        int j;
        int l = pts.Length;
        // Consecutive cubic segments share endpoints, so the index steps by 3. Seven points give
        // segments 0-3 and 3-6, four points give one, and fewer than four give none. Points past
        // the last complete group are not used, so six points still give one segment.
        for (j = 0; j < l - 3; j += 3)
        {
            Add2(new BezierSegment2(gdiPts[j], gdiPts[j + 1], gdiPts[j + 2], gdiPts[j + 3]));
        }
    }

	public void AppendCurves(ArcGeometry nurbs)
	{
		BezierSegment[] segments = nurbs.GetSegments();
		foreach (BezierSegment an in segments)
		{
            BezierSegment2 replaceNurbs = new BezierSegment2(an);
            Add2(replaceNurbs);
		}
	}

	public void AppendCurveItems(ArcGeometry nurbs)
	{
		BezierSegment[] segments = nurbs.GetSegments();
        foreach (BezierSegment an in segments)
        {
            BezierSegment2 replaceNurbs = new BezierSegment2(an);
            Add2(replaceNurbs);
        }
    }

    public void Transform(TransformMatrix m)
    {
        for (int i = 0; i < Count(); i++)
        {
            // Every child must implement IVisitor, or the cast throws.
            IVisitor geo = (IVisitor)this[i];
            geo.Accept(m);
        }
    }

    public GeometryPath Clone()
	{
		GeometryPath spline = new GeometryPath(this.StartPoint);
		// The start point is copied, so the clone keeps the same origin.
		spline.isClosed = this.isClosed;
		for (int i = 0; i < Count(); i++)
		{
			// Each child supplies its own copy through GetHandler, and the clone takes whatever
			// object that returns.
			IContextProvider figure = (IContextProvider)this[i];
			spline.Add2(figure.GetHandler());
		}
		return spline;
	}
}
