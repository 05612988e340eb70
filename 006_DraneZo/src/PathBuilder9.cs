/*
 * Path sink that records, for each drawn segment, the horizontal extent where it lies inside the
 * horizontal band given by the bounds rectangle. Every incoming point is shifted by the fixed
 * offsets, and the current point links each segment to the next; MoveTo only repositions it. Line,
 * quadratic and cubic segments pass a chain of points to ComputeSpan. ComputeSpan joins the
 * per-edge results of TryIntersect into one FloatPoint whose X is the left edge and whose Y is the
 * right edge.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
internal sealed class PathBuilder9 : IPathSink
{
	private List<FloatPoint> segments;

	private float offsetX;

	private float offsetY;

	/// <summary>
	/// Null until the first MoveTo or LineTo. QuadraticTo and BezierTo read its Value, so they need
	/// a point set first.
	/// </summary>
	private PointF? currentPoint;

	private RectangleF bounds;

	public PathBuilder9(RectangleF bounds, float offsetX, float offsetY)
	{
		segments = new List<FloatPoint>();
		SetBounds(bounds);
		this.offsetX = offsetX;
		this.offsetY = offsetY;
	}

	/// <summary>
	/// Returns the internal list itself, so the caller sees later additions and can change the
	/// list.
	/// </summary>
	internal List<FloatPoint> GetSegments()
	{
		List<FloatPoint> result = segments;
		return result;
	}

	internal RectangleF GetBounds()
	{
		RectangleF result = bounds;
		return result;
	}

	private void SetBounds(RectangleF value)
	{
		bounds = value;
	}

	public void BeginPath()
	{
	}

	public void LineTo(PointF point)
	{
		point = Offset(point);
		// A LineTo with no prior point only sets the start. Later calls add the span of the
		// straight edge when that edge touches the band.
		if (currentPoint.HasValue)
		{
			FloatPoint span = ComputeSpan(new PointF[2] { currentPoint.Value, point });
			if (span != null)
			{
				segments.Add(span);
			}
		}
		currentPoint = point;
	}

	public void MoveTo(PointF point)
	{
		point = Offset(point);
		// MoveTo only sets the start of a new subpath; no span is recorded for the jump.
		currentPoint = point;
	}

	public void QuadraticTo(PointF control, PointF end)
	{
		control = Offset(control);
		end = Offset(end);
		// The chain to measure is the points from GeometryHelper4 followed by end.
		List<PointF> points = GeometryHelper4.GetBezierControlPoints(currentPoint.Value, control, end).ToList();
		points.Add(end);
		FloatPoint span = ComputeSpan(points.ToArray());
		if (span != null)
		{
			float startX = points[0].X;
			float minX = startX;
			float maxX = end.X;
			if (end.X < startX)
			{
				minX = end.X;
				maxX = startX;
			}
			// The left end uses Min and the right end uses Max, so the span covers both
			// endpoints; e.g. span 2..9 with ends 3 and 7 gives 2..9.
			float left = Math.Min(span.GetX(), minX);
			float right = Math.Max(span.GetY(), maxX);
			segments.Add(new FloatPoint(left, right));
		}
		currentPoint = end;
	}

	public void BezierTo(PointF control1, PointF control2, PointF end)
	{
		control1 = Offset(control1);
		control2 = Offset(control2);
		end = Offset(end);
		// Measures the control polygon, current point to control1 to control2 to end, rather than
		// the curve itself.
		FloatPoint span = ComputeSpan(new PointF[4] { currentPoint.Value, control1, control2, end });
		if (span != null)
		{
			segments.Add(span);
		}
		currentPoint = end;
	}

	private PointF Offset(PointF point)
	{
		// PointF is a struct, so this shifts a copy and leaves the caller's point unchanged.
		point.X += offsetX;
		point.Y += offsetY;
		return point;
	}

	private FloatPoint ComputeSpan(PointF[] points)
	{
		List<FloatPoint> spans = new List<FloatPoint>();
		// Each consecutive pair of points is one straight edge, so n points give n-1 edges. Only
		// edges that reach the band contribute.
		for (int i = 0; i < points.Length - 1; i++)
		{
			PointF from = points[i];
			PointF to = points[i + 1];
			if (TryIntersect(from, to, out var left, out var right))
			{
				spans.Add(new FloatPoint(left, right));
			}
		}
		// The result is the union of the edge spans. For example, edges giving 2..4 and 3..8
		// return 2..8. Null means no edge touched the band, and callers then record nothing.
		if (spans.Count > 0)
		{
			float x = spans.Min((FloatPoint span) => span.GetX());
			float y = spans.Max((FloatPoint span) => span.GetY());
			return new FloatPoint(x, y);
		}
		return null;
	}

	private bool TryIntersect(PointF from, PointF to, out float left, out float right)
	{
		left = 0f;
		right = 0f;
		// The band runs from bounds.Y down to bounds.Y + Height.
		RectangleF rectangle = GetBounds();
		float top = rectangle.Y;
		rectangle = GetBounds();
		float rectangleY = rectangle.Y;
		rectangle = GetBounds();
		float bottom = rectangleY + rectangle.Height;
		List<float> crossings = new List<float>();
		float maxX = Math.Max(from.X, to.X);
		rectangle = GetBounds();
		// Edges lying wholly to the left or right of the rectangle are rejected. The x values are
		// not clipped afterwards, so an edge that sticks out sideways reports its full crossing x.
		if (!(maxX < rectangle.Left))
		{
			float minX = Math.Min(from.X, to.X);
			rectangle = GetBounds();
			if (!(minX > rectangle.Right))
			{
				if (Math.Max(from.Y, to.Y) < top || Math.Min(from.Y, to.Y) > bottom)
				{
					return false;
				}
				// An edge with a y change under 0.001 would make the ratio below divide by almost
				// zero. If such an edge lies in the band, its whole x range is returned directly.
				if (Math.Abs(from.Y - to.Y) < 0.001f && from.Y >= top && from.Y <= bottom)
				{
					left = Math.Min(from.X, to.X);
					right = Math.Max(from.X, to.X);
					return true;
				}
				float[] edges = new float[2] { top, bottom };
				foreach (float edge in edges)
				{
					if (edge >= Math.Min(from.Y, to.Y) && edge <= Math.Max(from.Y, to.Y))
					{
						// Linear interpolation to the edge. For example, from (0,0) to (10,10)
						// with top 2 gives ratio 0.2 and x 2.
						float ratio = (edge - from.Y) / (to.Y - from.Y);
						float crossing = from.X + ratio * (to.X - from.X);
						crossings.Add(crossing);
					}
				}
				if (from.Y >= top && from.Y <= bottom)
				{
					crossings.Add(from.X);
				}
				if (to.Y >= top && to.Y <= bottom)
				{
					crossings.Add(to.X);
				}
				// The sorted extremes give the span. In the example above, with bottom 6 the
				// crossings are 2 and 6, both endpoints lie outside the band, and the result is
				// 2..6.
				if (crossings.Count >= 2)
				{
					crossings.Sort();
					left = crossings[0];
					right = crossings[crossings.Count - 1];
					return true;
				}
				return false;
			}
		}
		return false;
	}
}
