/*
 * Stores a polyline as a list of points, returns the points passed one by one through sgu, and
 * computes bounds as the box of the raw points, which is then passed through sgu.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class PolylineGeometry2:GeometryBase{

	private List<PointF> polyline;

	public PolylineGeometry2()
	{
		polyline = new List<PointF>();
	}
	public List<PointF> GetPoints()
	{
		return polyline;
	}

	public void SetPoints(List<PointF> polyline)
	{
		// The list is stored by reference, and GetPoints returns that same list, so changes by
		// either caller show up here.
		this.polyline = polyline;
	}


	public override GeometryKind GetGeometryKind()
	{
		return GeometryKind.Polyline;
	}

	/// <summary>
	/// Returns the points of this polyline in the shape local coordinate space.
	/// </summary>
    public List<PointF> GetTransformedPoints()
	{
		// A new list is built on each call, with one output point per stored point, in the same
		// order.
		List<PointF> pts = new List<PointF>();
		foreach (PointF point in polyline)
		{
			pts.Add(sgu(point));
		}
		return pts;
	}

	/// <summary>
	/// Return the bounds of this polyline
	/// </summary>
    public override RectangleF __nf2c2aceab2d812cd7cda6eed()
	{
		// An empty polyline returns a zero rectangle at the origin without going through sgu.
		if (polyline.Count == 0)
		{
			return new RectangleF(0f, 0f, 0f, 0f);
		}

		// Seeding from the first point: points (1,5) and (4,2) give x0=1, y0=2, x1=4, y1=5, so the
		// rectangle is (1,2,3,3).
		float x0 = polyline[0].X;
		float y0 = polyline[0].Y;
		float x1 = polyline[0].X;
		float y1 = polyline[0].Y;


		for (int i = 1; i < polyline.Count; i++)
		{
			x0 = System.Math.Min(x0, polyline[i].X);
			y0 = System.Math.Min(y0, polyline[i].Y);
			x1 = System.Math.Max(x1, polyline[i].X);
			y1 = System.Math.Max(y1, polyline[i].Y);
		}

        RectangleF rect = new RectangleF(x0, y0, x1 - x0, y1 - y0);

        return sgu(rect);
	}
}
