/*
 * Builds a GDI+ GraphicsPath from drawing commands while tracking a current point, which each add
 * method uses as the start of its segment and moves to where the segment ends. Lines, Bézier
 * curves, rectangles, circular and elliptical arcs and rounded corners go into one path. Rotated
 * arcs are drawn in a temporary path, transformed and then merged in. GetPath returns the live
 * path, and Reset disposes it, so callers must not hold it across a reset.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PathBuilder3 : System.ICloneable
{
	private PointF? currentPoint;

	private GraphicsPath path = new GraphicsPath();

	/// <summary>
	/// An unset point reads as (0,0), so segments added before any point is set start at the
	/// origin.
	/// </summary>
	public PointF GetCurrentPoint()
	{
		if (currentPoint.HasValue)
		{
			return currentPoint.Value;
		}
		return PointF.Empty;
	}

	public void SetCurrentPoint(PointF point)
	{
		currentPoint = point;
	}

	internal bool HasCurrentPoint()
	{
		return currentPoint.HasValue;
	}

	public void CloseSubpath()
	{
		path.CloseFigure();
		// After closing, the current point becomes the path's last stored point; on an empty path
		// it is left unchanged.
		if (path.PointCount != 0)
		{
			currentPoint = path.GetLastPoint();
		}
	}

	public object Clone()
	{
		PathBuilder3 clone = new PathBuilder3();
		clone.currentPoint = currentPoint;
		// The path is deep-cloned so the two builders can change independently.
		clone.path = (GraphicsPath)path.Clone();
		return clone;
	}

	public void StartSubpath(PointF point)
	{
		path.StartFigure();
		currentPoint = point;
	}

	public void AddRotatedArc(float left, float top, float hDist, float vDist, float rotation, float startAngle, float endAngle, bool isBoundary)
	{
		// For a boundary arc on a non-empty path, a line runs to the arc's unrotated start around
		// (left, top), and a new figure begins there.
		if (isBoundary && !IsPathEmpty())
		{
			float x = left + hDist * (float)Math.Cos(startAngle);
			float y = top + vDist * (float)Math.Sin(startAngle);
			PointF startPoint = new PointF(x, y);
			AddLineTo(startPoint);
			StartSubpath(startPoint);
		}
		GraphicsPath savedPath = path;
		float centerX = left;
		float centerY = top;
		try
		{
			// With rotation, the arc is drawn around the origin in a fresh path so the rotation
			// turns it about its own centre. The radians are converted to degrees, and the
			// translation then moves the arc to (left, top).
			if (rotation != 0f)
			{
				path = new GraphicsPath();
				centerX = 0f;
				centerY = 0f;
			}
			AddArcSegment(centerX, centerY, hDist, vDist, startAngle, endAngle, isBoundary);
			if (rotation != 0f)
			{
				using (Matrix matrix = new Matrix())
				{
					matrix.Rotate((float)((double)rotation * 57.29577951308232));
					path.Transform(matrix);
				}
				using (Matrix translation = new Matrix(1f, 0f, 0f, 1f, left, top))
				{
					path.Transform(translation);
				}
				// Merged with connect false, so the rotated arc is not joined to the previous
				// figure.
				savedPath.AddPath(path, connect: false);
				if (path.PointCount != 0)
				{
					currentPoint = path.GetLastPoint();
				}
			}
		}
		finally
		{
			// Disposes only the temporary path and always restores the saved one, even if drawing
			// throws.
			if (path != savedPath)
			{
				path.Dispose();
			}
			path = savedPath;
			// A boundary arc ends by starting a new figure at the unrotated end point and adding a
			// line there. AddLineTo nudges that line by 0.001 so it is not zero-length.
			if (isBoundary)
			{
				float x2 = left + hDist * (float)Math.Cos(endAngle);
				float y2 = top + vDist * (float)Math.Sin(endAngle);
				PointF endPoint = new PointF(x2, y2);
				StartSubpath(endPoint);
				AddLineTo(endPoint);
			}
		}
	}

	public void AddArc(float x, float y, float radius, float startAngle, float sweepAngle, bool isBoundary)
	{
		// With a current point, a joining line runs to the arc's start, with angles in radians,
		// before the arc is added.
		if (HasCurrentPoint())
		{
			float x3 = x + radius * (float)Math.Cos(startAngle);
			float y3 = y + radius * (float)Math.Sin(startAngle);
			AddLineTo(new PointF(x3, y3));
		}
		AddArcSegment(x, y, radius, startAngle, sweepAngle, isBoundary);
	}

	public void AddRoundedCorner(float x1, float y1, float x2, float y2, float radius)
	{
		// A negative radius adds nothing, and a zero radius falls through to a straight line
		// below.
		if (radius < 0f)
		{
			return;
		}
		if (!HasCurrentPoint())
		{
			StartSubpath(new PointF(x1, y1));
		}
		float currentX = GetCurrentPoint().X;
		float currentY = GetCurrentPoint().Y;
		// Draws a plain line to the corner when the current point is the corner, both corner
		// points coincide, the radius is zero, or the three points are collinear (zero signed
		// triangle area).
		if (currentX == x1 && currentY == y1 || (x1 == x2 && y1 == y2) || radius == 0f || (currentX * (y1 - y2) + x1 * (y2 - currentY) + x2 * (currentY - y1)) / 2f == 0f)
		{
			AddLineTo(new PointF(x1, y1));
			return;
		}
		// The angle between the two edges at (x1, y1) gives a tangent distance of r / tan(angle/2)
		// along each edge. For example, current (0,0), corner (10,0), next (10,10) gives angle
		// π/2, so with r = 10 both tangent points lie 10 units from the corner.
		double angle = Math.Atan2(y1 - currentY, x1 - currentX) - Math.Atan2(y1 - y2, x1 - x2);
		double tangentDistance = Math.Abs((double)radius / Math.Tan(angle / 2.0));
		float dx = currentX - x1;
		float dy = currentY - y1;
		double length = Math.Sqrt(dx * dx + dy * dy);
		float startX = (float)((double)x1 + (double)dx / length * tangentDistance);
		float startY = (float)((double)y1 + (double)dy / length * tangentDistance);
		// The joining line is added only if the first tangent point differs from the current
		// point.
		if (startX != currentX || startY != currentY)
		{
			AddLineTo(new PointF(startX, startY));
		}
		dx = x2 - x1;
		dy = y2 - y1;
		length = Math.Sqrt(dx * dx + dy * dy);
		float endX = (float)((double)x1 + (double)dx / length * tangentDistance);
		float endY = (float)((double)y1 + (double)dy / length * tangentDistance);
		float radiusSquared = radius * radius;
		float chord = (float)Math.Sqrt((endX - startX) * (endX - startX) + (endY - startY) * (endY - startY));
		float midX = (startX + endX) / 2f;
		float midY = (startY + endY) / 2f;
		// The centre lies on the chord's perpendicular bisector at distance sqrt(r² − (chord/2)²).
		// If this side leaves the corner within r of the centre, the opposite side is used instead
		// and the arc is drawn clockwise.
		float centerX = midX + (float)Math.Sqrt(radiusSquared - chord / 2f * (chord / 2f)) * ((startY - endY) / chord);
		float centerY = midY + (float)Math.Sqrt(radiusSquared - chord / 2f * (chord / 2f)) * ((endX - startX) / chord);
		bool clockwise = false;
		float startAngle;
		float endAngle;
		if (Math.Sqrt((x1 - centerX) * (x1 - centerX) + (y1 - centerY) * (y1 - centerY)) <= (double)radius)
		{
			centerX = midX - (float)Math.Sqrt(radiusSquared - chord / 2f * (chord / 2f)) * ((startY - endY) / chord);
			centerY = midY - (float)Math.Sqrt(radiusSquared - chord / 2f * (chord / 2f)) * ((endX - startX) / chord);
			endAngle = (float)Math.Atan2(endY - centerY, endX - centerX);
			startAngle = (float)Math.Atan2(startY - centerY, startX - centerX);
			clockwise = true;
		}
		else
		{
			startAngle = (float)Math.Atan2(startY - centerY, startX - centerX);
			endAngle = (float)Math.Atan2(endY - centerY, endX - centerX);
		}
		AddArcSegment(centerX, centerY, radius, startAngle, endAngle, clockwise);
	}

	public void AddLineTo(PointF point)
	{
		// Endpoints within 0.01 of the current point are nudged 0.001 in X, so the line is never
		// zero-length.
		if (Math.Abs(GetCurrentPoint().X - point.X) <= 0.01 && Math.Abs(GetCurrentPoint().Y - point.Y) <= 0.01)
		{
			point.X += 0.001f;
		}
		path.AddLine(GetCurrentPoint(), point);
		currentPoint = point;
	}

	public bool IsPathEmpty()
	{
		return path.PointCount == 0;
	}

	public void AddRectangle(RectangleF rect)
	{
		path.AddRectangle(rect);
		// For a positive-size rectangle the current point is the path's last point; otherwise it
		// is (X, Bottom).
		if (rect.Width > 0f && rect.Height > 0f)
		{
			currentPoint = path.GetLastPoint();
		}
		else
		{
			currentPoint = new PointF(rect.X, rect.Bottom);
		}
	}

	public void AddArcSegment(float centerX, float centerY, float radius, float startAngle, float endAngle, bool clockwise)
	{
		AddArcSegment(centerX, centerY, radius, radius, startAngle, endAngle, clockwise);
	}

	public void AddArcSegment(float centerX, float centerY, float hRadius, float vRadius, float startAngle, float endAngle, bool clockwise)
	{
		// Equal angles add nothing and leave the current point unchanged.
		if (startAngle.Equals(endAngle))
		{
			return;
		}
		// The sweep is forced negative for clockwise and positive otherwise, wrapping by 2π; a
		// sweep already in the right direction is kept as is. For example, clockwise from 0 to π/2
		// gives π/2 − 2π = −3π/2, which is −270°.
		float sweep = endAngle - startAngle;
		if (clockwise)
		{
			if (sweep > 0f)
			{
				sweep %= (float)Math.PI * 2f;
				sweep -= (float)Math.PI * 2f;
			}
		}
		else if (sweep <= 0f)
		{
			sweep %= (float)Math.PI * 2f;
			sweep += (float)Math.PI * 2f;
		}
		sweep *= 180f / (float)Math.PI;
		// GDI+ AddArc takes the ellipse's bounding box, and its start angle and sweep in degrees.
		path.AddArc(centerX - hRadius, centerY - vRadius, 2f * hRadius, 2f * vRadius, (float)((double)startAngle * 57.29577951308232), sweep);
		currentPoint = path.GetLastPoint();
	}

	public void AddCurveTo(PointF controlPoint1, PointF controlPoint2, PointF endPoint)
	{
		// When the current point, both control points and the end point are equal at two decimals,
		// a line replaces the curve, with a nudge as in AddLineTo.
		if (Math.Round(GetCurrentPoint().X, 2) == Math.Round(controlPoint1.X, 2) && Math.Round(GetCurrentPoint().Y, 2) == Math.Round(controlPoint1.Y, 2) && Math.Round(controlPoint1.X, 2) == Math.Round(controlPoint2.X, 2) && Math.Round(controlPoint1.Y, 2) == Math.Round(controlPoint2.Y, 2) && Math.Round(controlPoint2.X, 2) == Math.Round(endPoint.X, 2) && Math.Round(controlPoint2.Y, 2) == Math.Round(endPoint.Y, 2))
		{
			if (GetCurrentPoint().X - endPoint.X <= 0.01 && GetCurrentPoint().Y - endPoint.Y <= 0.01)
			{
				endPoint.X += 0.001f;
			}
			path.AddLine(GetCurrentPoint(), endPoint);
		}
		else
		{
			path.AddBezier(GetCurrentPoint(), controlPoint1, controlPoint2, endPoint);
		}
		currentPoint = endPoint;
	}

	public GraphicsPath GetPath()
	{
		return path;
	}

	protected void SetPath(GraphicsPath value)
	{
		path = value;
	}

	/// <summary>
	/// The old path is disposed, so a GraphicsPath taken earlier from GetPath can no longer be
	/// used.
	/// </summary>
	public void Reset()
	{
		path.Dispose();
		path = new GraphicsPath();
		currentPoint = null;
	}
}
