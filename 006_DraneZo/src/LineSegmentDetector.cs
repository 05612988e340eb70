/*
 * Walks a GraphicsPath2 as a visitor and checks that its pieces join up. The first piece of each
 * new subpath must start where the previous piece ended, and the path must finish where it began.
 * CheckAlignment creates a fresh visitor for each call and returns the combined result.
 */
using System;
using System.Linq;

internal sealed class LineSegmentDetector : NodeVisitor8
{

    private System.Drawing.PointF start = new System.Drawing.Point();
    private System.Drawing.PointF current = new System.Drawing.Point();
    private System.Drawing.PointF last = new System.Drawing.Point();

    private bool pathStarted = false;
    private bool subpathStarted = false;
    private bool aligned = true;

    private LineSegmentDetector()
    { }

    public static bool CheckAlignment(GraphicsPath2 path)
    {
        LineSegmentDetector visitor = new LineSegmentDetector();
        path.__n8434553e4cedd6c23429b2a2(visitor);

        // A closed path counts as aligned whatever the visit found.
        return visitor.aligned || path.IsClosed();
    }

    public override void __ndfabf5684f0b686e72731600(GraphicsPath2 path)
    {
        this.pathStarted = true;
    }

    public override void EnterDwp(ClosedPath subpath)
    {
        this.subpathStarted = true;
    }

    public override void VisitUby(PointPath points)
    {
        // Empty point lists are skipped entirely, leaving the start flags and last unchanged.
        if (points.GetPoints().Count <= 0) return;

        // The first piece of the path sets both start and current.
        if (this.pathStarted)
        {
            this.start = points.GetPoints()[0];
            this.current = this.start;
        }

        // A gap at a subpath start clears aligned for good, since it is only ever combined with
        // &=.
        if (this.subpathStarted && !this.pathStarted)
        {
            this.current = points.GetPoints()[0];
            this.aligned &= this.last.Equals(this.current);
        }
        this.pathStarted = false;
        this.subpathStarted = false;

        this.last = points.GetPoints()[points.GetPoints().Count - 1];

    }
    public override void VisitWzo(PathShape3 shape)
    {
        CubicBezier seg;
        if (this.pathStarted)
        {
            this.start = (seg = shape.GetGeometry()).GetStartPoint();
            this.current = this.start;
        }

        if (this.subpathStarted && !this.pathStarted)
        {
            this.current = (seg = shape.GetGeometry()).GetStartPoint();
            this.aligned &= this.last.Equals(this.current);
        }
        this.pathStarted = false;
        this.subpathStarted = false;
        this.last = (seg = shape.GetGeometry()).GetEndPoint();
    }
    public override void LeaveDwp(ClosedPath subpath)
    {
        // A closed subpath ends back at its first point, so last moves there.
        if (subpath.IsClosed())
        {
            this.last = this.current;
        }
    }
    public override void LeaveAajf(GraphicsPath2 path)
    {
        // The final endpoint must equal the path's first point.
        this.aligned &= this.last.Equals(this.start);
    }
}
