/*
 * Holds a four-point GDI+ path, fills and outlines it through a render context, and tests whether
 * a point lies inside it. The static Empty instance has no points, so Draw and Contains return
 * early for it. Dispose releases the path once, and the finalizer only marks the instance as
 * disposed.
 */
using Aspose.Cells;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PathShape6 : IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool disposed;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private GraphicsPath path = new GraphicsPath();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static byte[] pathTypes = new byte[4] { 0, 1, 1, 1 };

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static readonly PathShape6 Empty = new PathShape6();

	protected PathShape6()
	{
	}

	public PathShape6(PointF p1, PointF p2, PointF p3, PointF p4, bool closeFigure)
	{
		// The shared type table is cloned so that setting the close flag 0x80 on the last point
		// leaves other instances unchanged.
		byte[] array = (byte[])pathTypes.Clone();
		if (closeFigure)
		{
			array[3] |= 0x80;
		}
		path = new GraphicsPath(new PointF[4] { p1, p2, p3, p4 }, array);
	}

	~PathShape6()
	{
		this.ReleaseResources(false);
	}

	public void Dispose()
	{
		this.ReleaseResources(true);
		GC.SuppressFinalize(this);
	}

	protected void ReleaseResources(bool disposing)
	{
		if (!disposed)
		{
			if (disposing)
			{
				path.Dispose();
			}
			disposed = true;
		}
	}

	public void Draw(RenderContext context, LinePen pen, Brush brush, ChartBuilder lineFormat)
	{
		if (lineFormat == null || path.PointCount == 0)
		{
			return;
		}
		Brush createdBrush = null;
		if (lineFormat.GetFormat().acqc())
		{
			// When acqc() is true, a brush built from the path bounds replaces the passed one, and
			// only that created brush is disposed.
			brush = createdBrush = BrushFactory.avxc(lineFormat.GetFormat(), RectangleHelper.GetPathBounds(path), 0.5f);
		}
		try
		{
			if ((int)lineFormat.GetFormat().acpu() != 0)
			{
				context.FillPath(brush, path);
			}
		}
		finally
		{
			if (createdBrush != null)
			{
				createdBrush.Dispose();
			}
		}
		if (lineFormat.GetLayout().bgxr())
		{
			PointF[] pathPoints = path.PathPoints;
			if (pathPoints.Length >= 4)
			{
				context.DrawLine(pen, pathPoints[0], pathPoints[1]);
				context.DrawLine(pen, pathPoints[1], pathPoints[2]);
				context.DrawLine(pen, pathPoints[2], pathPoints[3]);
				context.DrawLine(pen, pathPoints[3], pathPoints[0]);
			}
		}
	}

	public bool Contains(PointF point)
	{
		int pointCount = path.PointCount;
		PointF[] pathPoints = path.PathPoints;
		if (pointCount == 0 || pathPoints.Length == 0)
		{
			return false;
		}
		return IsPointInPolygon(point, pathPoints);
	}

	public static bool IsPointInPolygon(PointF point, PointF[] points)
	{
		int crossings = 0;
		for (int i = 1; i < points.Length; i++)
		{
			if (CrossesEdge(point, points[i], points[i - 1]))
			{
				crossings++;
			}
		}
		if (CrossesEdge(point, points[points.Length - 1], points[0]))
		{
			crossings++;
		}
		return crossings % 2 != 0;
	}

	private static bool CrossesEdge(PointF p, PointF p1, PointF p2)
	{
		float x = p2.X;
		float y = p2.Y;
		float x2 = p1.X;
		float y2 = p1.Y;
		// Only edges that straddle p.X count, with one end inclusive so that a shared vertex
		// counts once. This also skips vertical edges, whose zero x difference would otherwise
		// divide below.
		if (!((x < p.X && x2 >= p.X) || (x >= p.X && x2 < p.X)))
		{
			return false;
		}
		// Example: for the square (0,0)-(10,0)-(10,10)-(0,10) and the point (5,5), only the edge
		// at y 10 exceeds p.Y, giving one crossing, so the point is inside.
		return (y - y2) / (x - x2) * (p.X - x2) + y2 > p.Y;
	}
}
