/*
 * Turns a list of path commands into a flat list of points and reports the box around them.
 * Rebuild walks the segments in order and tracks the current point so that relative commands can
 * be resolved. It samples each cubic Bézier into many straight-line points and records where each
 * later subpath begins. GetBounds reads only the points list, so Rebuild has to run after the
 * segments change. The getters hand out the live lists, which Rebuild clears and refills in place.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class CurvePath : GeometryBase
{
	/// <summary>
	/// Source commands: each one gives its kind through Transform and its numbers through Weights.
	/// </summary>
	private List<IPathData> segments;

	private List<PointF> points;

	/// <summary>
	/// Indexes into points where each subpath after the first begins; the first subpath is implied
	/// to start at index 0.
	/// </summary>
	private List<int> subpathStarts;

	private bool closed;

	public CurvePath()
	{
		segments = new List<IPathData>();
		points = new List<PointF>();
		subpathStarts = new List<int>();
		closed = false;
	}

	public List<IPathData> GetSegments()
	{
		return segments;
	}

	public void SetPoints(List<IPathData> value)
	{
		segments = value;
	}

	public List<PointF> GetPoints()
	{
		return points;
	}

	public void SetPoints(List<PointF> value)
	{
		points = value;
	}

	public List<int> GetSubpathStarts()
	{
		return subpathStarts;
	}

	public void SetPoints(List<int> value)
	{
		subpathStarts = value;
	}

	public bool IsClosed()
	{
		return closed;
	}

	public void SetClosed(bool value)
	{
		closed = value;
	}

	public override GeometryKind GetBorder()
	{
		return GeometryKind.DataConnector;
	}

	/// <summary>
	/// With no points this returns a zero rectangle at the origin and does not call
	/// TransformBounds. Otherwise, for example, points (2,5) and (8,1) give the box at (2,1) sized
	/// 6×4, which is then passed to TransformBounds.
	/// </summary>
	public override RectangleF GetBounds()
	{
		if (points.Count == 0)
		{
			return new RectangleF(0f, 0f, 0f, 0f);
		}
		float minX = points[0].X;
		float minY = points[0].Y;
		float maxX = points[0].X;
		float maxY = points[0].Y;
		for (int i = 1; i < points.Count; i++)
		{
			minX = System.Math.Min(minX, points[i].X);
			minY = System.Math.Min(minY, points[i].Y);
			maxX = System.Math.Max(maxX, points[i].X);
			maxY = System.Math.Max(maxY, points[i].Y);
		}
		RectangleF bounds = new RectangleF(minX, minY, maxX - minX, maxY - minY);
		return TransformBounds(bounds);
	}

	/// <summary>
	/// prev is the current point that relative commands add to, and last is the start of the latest
	/// subpath, which SplineKnot returns to. Example: MoveTo(0,0), LineTo(10,0), RelMoveTo(5,5)
	/// yields points (0,0), (10,0), (15,5) and subpathStarts [2].
	/// </summary>
	public void Rebuild()
	{
		points.Clear();
		subpathStarts.Clear();
		closed = false;
		PointF prev = new PointF(0f, 0f);
		bool first = true;
		PointF last = new PointF(0f, 0f);
		foreach (IPathData curr in segments)
		{
			switch (curr.Transform())
			{
			case PathCommand.MoveTo:
			case PathCommand.RelMoveTo:
			{
				PointF point = (curr.Transform() == PathCommand.RelMoveTo) ? new PointF(prev.X + curr.Weights()[0], prev.Y + curr.Weights()[1]) : new PointF(curr.Weights()[0], curr.Weights()[1]);
				if (!first)
				{
					subpathStarts.Add(points.Count);
				}
				first = false;
				points.Add(point);
				prev = (last = point);
				break;
			}
			case PathCommand.LineTo:
			case PathCommand.RelLineTo:
			{
				PointF point = (curr.Transform() == PathCommand.RelLineTo) ? new PointF(prev.X + curr.Weights()[0], prev.Y + curr.Weights()[1]) : new PointF(curr.Weights()[0], curr.Weights()[1]);
				points.Add(point);
				prev = point;
				break;
			}
			case PathCommand.EllipticalArcTo:
			case PathCommand.RelEllipticalArcTo:
			{
				// Takes X from the first weight and keeps the current Y, giving a horizontal step.
				PointF point = new PointF(curr.Weights()[0], prev.Y);
				points.Add(point);
				prev = point;
				break;
			}
			case PathCommand.VertFlatLineTo:
			case PathCommand.RelVertFlatLineTo:
			{
				PointF point = new PointF(prev.X, curr.Weights()[0]);
				points.Add(point);
				prev = point;
				break;
			}
			case PathCommand.SplineKnotMoveTo:
			case PathCommand.RelSplineKnotMoveTo:
			{
				float x2;
				float y2;
				float x3;
				float y3;
				float x4;
				float y4;
				if (curr.Transform() == PathCommand.SplineKnotMoveTo)
				{
					x2 = curr.Weights()[0];
					y2 = curr.Weights()[1];
					x3 = curr.Weights()[2];
					y3 = curr.Weights()[3];
					x4 = curr.Weights()[4];
					y4 = curr.Weights()[5];
				}
				else
				{
					x2 = prev.X + curr.Weights()[0];
					y2 = prev.Y + curr.Weights()[1];
					x3 = prev.X + curr.Weights()[2];
					y3 = prev.Y + curr.Weights()[3];
					x4 = prev.X + curr.Weights()[4];
					y4 = prev.Y + curr.Weights()[5];
				}
				// The curve starts at the current point, which is already in the list, so
				// AddBezierPoints adds only the samples after it.
				PointF P0 = prev;
				PointF P1 = new PointF(x2, y2);
				PointF P2 = new PointF(x3, y3);
				PointF P3 = new PointF(x4, y4);
				AddBezierPoints(P0, P1, P2, P3);
				prev = P3;
				break;
			}
			case PathCommand.SplineKnot:
			case PathCommand.RelSplineKnot:
				// Marks the path closed and appends a copy of the current subpath's start point,
				// which also becomes the current point.
				closed = true;
				prev = (last = new PointF(last.X, last.Y));
				points.Add(prev);
				break;
			}
		}
	}

	private void AddBezierPoints(PointF P0, PointF P1, PointF P2, PointF P3)
	{
		float lineLen = Distance(P0, P3);
		float controlPolyLen = Distance(P0, P1) + Distance(P1, P2) + Distance(P2, P3);
		float avgLen = (lineLen + controlPolyLen) / 2f;
		// The step count is the mean of the chord length and the control-polygon length, one step
		// per unit, clamped to 8..200. For example, chord 100 and polygon 100 give 100 steps,
		// while a curve of length 3 gets 8.
		int steps = (int)(avgLen / 1f);
		if (steps < 8)
		{
			steps = 8;
		}
		if (steps > 200)
		{
			steps = 200;
		}
		float stepSize = 1f / (float)steps;
		// Starts at step 1, so t runs from 1/steps up to 1 (within float rounding): P0 is skipped
		// and the last sample lands on P3.
		for (int step = 1; step <= steps; step++)
		{
			float t = (float)step * stepSize;
			PointF pointOnCurve = EvaluateBezier(P0, P1, P2, P3, t);
			points.Add(pointOnCurve);
		}
	}

	/// <summary>
	/// Evaluates a cubic Bézier in Bernstein form with weights (1−t)³, 3(1−t)²t, 3(1−t)t² and t³,
	/// so t=0 gives P0 and t=1 gives P3.
	/// </summary>
	private PointF EvaluateBezier(PointF P0, PointF P1, PointF P2, PointF P3, float t)
	{
		float omt = 1f - t;
		float t2 = t * t;
		float omt2 = omt * omt;
		float omt3 = omt2 * omt;
		float c0 = omt3;
		float c2 = 3f * omt2 * t;
		float c3 = 3f * omt * t2;
		float c4 = t2 * t;
		float rx = c0 * P0.X + c2 * P1.X + c3 * P2.X + c4 * P3.X;
		float ry = c0 * P0.Y + c2 * P1.Y + c3 * P2.Y + c4 * P3.Y;
		return new PointF(rx, ry);
	}

	private float Distance(PointF P0, PointF P1)
	{
		float dx = P0.X - P1.X;
		float dy = P0.Y - P1.Y;
		return (float)System.Math.Sqrt(dx * dx + dy * dy);
	}
}
