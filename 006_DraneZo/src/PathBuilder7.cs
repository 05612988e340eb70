/*
 * Static factory in which each method creates a GraphicsPath2, adds one ClosedPath to it first,
 * and then fills that path. Shapes are built from point arrays, from arcs made by ArcFactory or
 * ArcPathBuilder, or from a mix of arcs and PointPath legs. ConvertToBezierCurves turns a point
 * sequence into cubic control points through GetBezierSegment. CreatePathFromSegments splits typed
 * points into runs and passes each run to AddSegmentPoints.
 */
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Фабрика графических примитивов.
/// </summary>
internal sealed class PathBuilder7
{
	internal static GraphicsPath2 CreatePathFromPoints(PointF[] pps, bool isClosed)
	{
		GraphicsPath2 historyPath = new GraphicsPath2();
		ClosedPath path = ClosedPath.FromPoints(pps, isClosed);
		historyPath.__nd6f7ae8947d1241514759a3e(path);
		return historyPath;
	}

	/// <summary>
	/// All polygons become separate ClosedPath figures inside the same GraphicsPath2; an empty
	/// array gives an empty container.
	/// </summary>
	internal static GraphicsPath2 CreatePathsFromPolygons(PointF[][] pps, bool isClosed)
	{
		GraphicsPath2 historyPath = new GraphicsPath2();
		foreach (PointF[] pps2 in pps)
		{
			ClosedPath path = ClosedPath.FromPoints(pps2, isClosed);
			historyPath.__nd6f7ae8947d1241514759a3e(path);
		}
		return historyPath;
	}

	internal static GraphicsPath2 CreateClosedPath(PointF[] pps)
	{
		GraphicsPath2 historyPath = new GraphicsPath2();
		ClosedPath path = ClosedPath.FromPolyline(pps);
		historyPath.__nd6f7ae8947d1241514759a3e(path);
		return historyPath;
	}

	/// <summary>
	/// The path is added to the container first and receives the arc afterwards; no straight legs
	/// are added.
	/// </summary>
	internal static GraphicsPath2 CreateCornerArcPath(RectangleF r, PointF p1, PointF p2)
	{
		GraphicsPath2 historyPath = new GraphicsPath2();
		ClosedPath path = new ClosedPath();
		historyPath.__nd6f7ae8947d1241514759a3e(path);
		ArcPathBuilder arc = new ArcFactory().CreateArc(r, p1, p2);
		path.AddSegments(arc);
		return historyPath;
	}

	internal static GraphicsPath2 CreateCornerRadiusPath(RectangleF r, float l, float w)
	{
		GraphicsPath2 historyPath = new GraphicsPath2();
		ClosedPath path = new ClosedPath();
		historyPath.__nd6f7ae8947d1241514759a3e(path);
		ArcPathBuilder arc = new ArcPathBuilder(r, (double)l, (double)w);
		path.AddSegments(arc);
		return historyPath;
	}

	internal static GraphicsPath2 CreateEllipsePath(RectangleF r)
	{
		GraphicsPath2 historyPath = new GraphicsPath2();
		ClosedPath path = new ClosedPath();
		historyPath.__nd6f7ae8947d1241514759a3e(path);
		ArcPathBuilder arc = new ArcPathBuilder(r);
		path.AddSegments(arc);
		return historyPath;
	}

	/// <summary>
	/// After the clockwise arc, a two-point leg runs from the arc's corner point back to its start
	/// point.
	/// </summary>
	internal static GraphicsPath2 CreateRoundedRectanglePath(RectangleF r, PointF p1, PointF p2)
	{
		GraphicsPath2 historyPath = new GraphicsPath2();
		ClosedPath path = new ClosedPath();
		historyPath.__nd6f7ae8947d1241514759a3e(path);
		ArcPathBuilder arc = new ArcFactory().CreateArc(r, p1, p2, ArcDirection.Clockwise);
		path.AddSegments(arc);
		PointPath subPath = new PointPath();
		subPath.GetPoints().Add(arc.GetCornerPoint());
		subPath.GetPoints().Add(arc.StartPoint());
		path.__nd6f7ae8947d1241514759a3e(subPath);
		return historyPath;
	}

	/// <summary>
	/// Same shape as CreateRoundedRectanglePath, but the arc comes from two float values instead of
	/// two points.
	/// </summary>
	internal static GraphicsPath2 CreateRoundedRectangleRadiusPath(RectangleF r, float l, float w)
	{
		GraphicsPath2 historyPath = new GraphicsPath2();
		ClosedPath path = new ClosedPath();
		historyPath.__nd6f7ae8947d1241514759a3e(path);
		ArcPathBuilder arc = new ArcPathBuilder(r, (double)l, (double)w);
		path.AddSegments(arc);
		PointPath subPath = new PointPath();
		subPath.GetPoints().Add(arc.GetCornerPoint());
		subPath.GetPoints().Add(arc.StartPoint());
		path.__nd6f7ae8947d1241514759a3e(subPath);
		return historyPath;
	}

	/// <summary>
	/// Only the arc's start point is appended after the arc, with no corner point.
	/// </summary>
	internal static GraphicsPath2 CreateQuarterArcPath(RectangleF r, PointF p1, PointF p2)
	{
		GraphicsPath2 historyPath = new GraphicsPath2();
		ClosedPath path = new ClosedPath();
		historyPath.__nd6f7ae8947d1241514759a3e(path);
		ArcPathBuilder arc = new ArcFactory().CreateArc(r, p1, p2, ArcDirection.Clockwise);
		path.AddSegments(arc);
		PointPath subPath = new PointPath();
		subPath.GetPoints().Add(arc.StartPoint());
		path.__nd6f7ae8947d1241514759a3e(subPath);
		return historyPath;
	}

	/// <summary>
	/// Half of size is the inset along each edge, and each corner arc sits in a box of full size.
	/// The outline runs top, right, bottom, left, closing at the top start. With r (0,0,100,50) and
	/// size (20,10), the top runs from (10,0) to (90,0), and the first arc runs in box (80,0,20,10)
	/// to (100,5).
	/// </summary>
	internal static GraphicsPath2 CreateBeveledRectPath(RectangleF r, SizeF size)
	{
		GraphicsPath2 historyPath = new GraphicsPath2();
		ClosedPath path6 = new ClosedPath();
		historyPath.__nd6f7ae8947d1241514759a3e(path6);
		SizeF sizeF = new SizeF(size.Width / 2f, size.Height / 2f);
		PointPath path7 = new PointPath();
		path7.GetPoints().Add(new PointF(r.Left + sizeF.Width, r.Top));
		path7.GetPoints().Add(new PointF(r.Right - sizeF.Width, r.Top));
		path6.__nd6f7ae8947d1241514759a3e(path7);
		ArcFactory factory = new ArcFactory();
		ArcPathBuilder path8 = factory.CreateArc(new RectangleF(r.Right - size.Width, r.Top, size.Width, size.Height), new PointF(r.Right - sizeF.Width, r.Top), new PointF(r.Right, r.Top + sizeF.Height));
		path6.AddSegments(path8);
		PointPath path9 = new PointPath();
		path9.GetPoints().Add(new PointF(r.Right, r.Bottom - sizeF.Height));
		path6.__nd6f7ae8947d1241514759a3e(path9);
		ArcPathBuilder path10 = factory.CreateArc(new RectangleF(r.Right - size.Width, r.Bottom - size.Height, size.Width, size.Height), new PointF(r.Right, r.Bottom - sizeF.Height), new PointF(r.Right - sizeF.Width, r.Bottom));
		path6.AddSegments(path10);
		PointPath path11 = new PointPath();
		path11.GetPoints().Add(new PointF(r.Left + sizeF.Width, r.Bottom));
		path6.__nd6f7ae8947d1241514759a3e(path11);
		ArcPathBuilder path12 = factory.CreateArc(new RectangleF(r.Left, r.Bottom - size.Height, size.Width, size.Height), new PointF(r.Left + sizeF.Width, r.Bottom), new PointF(r.Left, r.Bottom - sizeF.Height));
		path6.AddSegments(path12);
		PointPath path13 = new PointPath();
		path13.GetPoints().Add(new PointF(r.Left, r.Top + sizeF.Height));
		path6.__nd6f7ae8947d1241514759a3e(path13);
		ArcPathBuilder path14 = factory.CreateArc(new RectangleF(r.Left, r.Top, size.Width, size.Height), new PointF(r.Left, r.Top + sizeF.Height), new PointF(r.Left + sizeF.Width, r.Top));
		path6.AddSegments(path14);
		return historyPath;
	}

	/// <summary>
	/// Builds the cubic from point i to point i+1, so i+1 must be a valid index. The neighbour
	/// before is clamped to 0 and the one after to i+1. Control 1 is P[i] +
	/// curvature·(P[i+1]−P[i−1])/3, and control 2 is P[i+1] − curvature·(P[i+2]−P[i])/3. For
	/// (0,0),(10,0),(20,0) with i 0 and curvature 0.5, the result is
	/// (0,0),(1.667,0),(6.667,0),(10,0).
	/// </summary>
	private static PointF[] GetBezierSegment(PointF[] oldpoints, int i, float curvature)
	{
		int j = i - 1;
		if (j < 0)
		{
			j = 0;
		}
		int k = i;
		int l = i + 1;
		int m = i + 2;
		if (m > oldpoints.Length - 1)
		{
			m = l;
		}
		PointF cmS = oldpoints[k];
		PointF nmS = oldpoints[l];
		PointF end = new PointF(curvature * (oldpoints[l].X - oldpoints[j].X), curvature * (oldpoints[l].Y - oldpoints[j].Y));
		PointF start = new PointF(curvature * (oldpoints[m].X - oldpoints[k].X), curvature * (oldpoints[m].Y - oldpoints[k].Y));
		PointF first = new PointF((end.X + 3f * cmS.X) / 3f, (end.Y + 3f * cmS.Y) / 3f);
		PointF second = new PointF((3f * nmS.X - start.X) / 3f, (3f * nmS.Y - start.Y) / 3f);
		PointF[] array = new PointF[4];
		array[0] = cmS;
		array[1] = first;
		array[2] = second;
		array[3] = nmS;
		return array;
	}

	/// <summary>
	/// Open input gives n−1 segments and closed input gives n, written into 3·segments+1 points.
	/// Each segment's end slot is overwritten by the next segment's identical start point.
	/// </summary>
	internal static PointF[] ConvertToBezierCurves(PointF[] inpoints, bool isClosed, float curvature)
	{
		int num = inpoints.Length - 1;
		if (isClosed)
		{
			num++;
		}
		PointF[] array = new PointF[num * 3 + 1];
		PointF[] array2;
		// The padded copy puts the last point in front and the first two at the end, so every
		// segment, including the wrap-around, has real neighbours. For p0..p3 this gives
		// [p3,p0,p1,p2,p3,p0,p1], and the loop index is shifted by one.
		if (isClosed)
		{
			array2 = new PointF[inpoints.Length + 3];
			inpoints.CopyTo(array2, 1);
			array2[0] = inpoints[inpoints.Length - 1];
			array2[inpoints.Length + 1] = array2[1];
			array2[inpoints.Length + 2] = array2[2];
		}
		else
		{
			array2 = inpoints;
		}
		for (int i = 0; i < num; i++)
		{
			int i2 = isClosed ? (i + 1) : i;
			PointF[] array3 = GetBezierSegment(array2, i2, curvature);
			array[i * 3] = array3[0];
			array[i * 3 + 1] = array3[1];
			array[i * 3 + 2] = array3[2];
			array[i * 3 + 3] = array3[3];
		}
		return array;
	}

	/// <summary>
	/// Points are grouped into runs of one type, and a run is flushed on a new Start, on a change
	/// of type, and at the last point. When the type changes, the new run begins with the previous
	/// point so the segments connect. A Start point joins the run that follows it. Points before
	/// the first Start are dropped, and types must be at least as long as pts.
	/// </summary>
	internal static GraphicsPath2 CreatePathFromSegments(PointF[] pts, PathPointType[] types, bool isClosed)
	{
		GraphicsPath2 historyPath = new GraphicsPath2();
		ClosedPath path = new ClosedPath();
		historyPath.__nd6f7ae8947d1241514759a3e(path);
		path.SetClosed(isClosed);
		List<PointF> list = null;
		PathPointType b = PathPointType.Start;
		for (int i = 0; i < pts.Length; i++)
		{
			if (types[i] == PathPointType.Start)
			{
				if (b != PathPointType.Start)
				{
					AddSegmentPoints(path, list, b);
				}
				list = new List<PointF>();
				b = PathPointType.Start;
			}
			if (b != PathPointType.Start && b != types[i])
			{
				AddSegmentPoints(path, list, b);
				list = new List<PointF>();
				if (i > 0)
				{
					list.Add(pts[i - 1]);
				}
			}
			if (list != null)
			{
				list.Add(pts[i]);
			}
			b = types[i];
			if (i == pts.Length - 1)
			{
				AddSegmentPoints(path, list, b);
			}
		}
		return historyPath;
	}

	/// <summary>
	/// Only Line and Bezier runs are added; a null run or any other type adds nothing.
	/// </summary>
	private static void AddSegmentPoints(ClosedPath path, List<PointF> currentPath, PathPointType pointType)
	{
		if (currentPath != null)
		{
			if (pointType == PathPointType.Line)
			{
				path.AddPointArray(currentPath.ToArray());
			}
			else if (pointType == PathPointType.Bezier)
			{
				path.AddBeziers(currentPath.ToArray());
			}
		}
	}
}
