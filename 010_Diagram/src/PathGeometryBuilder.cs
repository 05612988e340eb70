/*
 * Builds a GraphicsPath by visiting a geometry. Visit(ShapeGeometry) must come first, because it
 * creates the path with the geometry's fill mode and every other visit adds to that path. Figures
 * are started and, when marked closed, closed. Point paths add straight lines and Bezier segments
 * add curves with their coordinates multiplied by 72. GetPath returns the path built so far.
 */
using System.Drawing.Drawing2D;

internal sealed class PathGeometryBuilder : NodeVisitor
{
	private GraphicsPath path;

	public PathGeometryBuilder()
	{
	}

	public override void Visit(ShapeGeometry segment)
	{
		// Each ShapeGeometry visit replaces the path, so GetPath returns only the most recently
		// visited geometry.
		path = new GraphicsPath(segment.GetFillMode());
	}

	public override void OnBeginFigure(GeometryPath segment)
	{
		path.StartFigure();
	}

	public override void OnEndFigure(GeometryPath segment)
	{
		// An open figure is left unclosed, so no closing segment is drawn back to its start.
		if (segment.Closed())
		{
			path.CloseFigure();
		}
	}

	public override void Visit(PointPath segment)
	{
		// load the points and put in the path
		System.Drawing.PointF[] points = segment.GetPoints().ToArray(typeof (System.Drawing.PointF)) as System.Drawing.PointF[];

		// AddLines joins the points in order. The list must hold only PointF values, or the
		// ToArray conversion above throws.
		path.AddLines(points);
	}

	public override void Visit(BezierSegment2 segment)
	{
		// Each coordinate is multiplied by 72; for example, a point at (1, 0.5) becomes (72, 36).
		System.Drawing.PointF start = new System.Drawing.PointF(segment.gmr().quj().X * 72, segment.gmr().quj().Y * 72);
		System.Drawing.PointF controlPt1 = new System.Drawing.PointF(segment.gmr().quk().X * 72, segment.gmr().quk().Y * 72);
		System.Drawing.PointF controlPt2 = new System.Drawing.PointF(segment.gmr().qul().X * 72, segment.gmr().qul().Y * 72);
		System.Drawing.PointF end = new System.Drawing.PointF(segment.gmr().qum().X * 72, segment.gmr().qum().Y * 72);
		path.AddBezier(start, controlPt1, controlPt2, end);
	}

	public GraphicsPath GetPath()
	{
		return path;
	}
}
