/*
 * Builds a System.Drawing GraphicsPath from canvas-style commands such as lines, cubic and
 * quadratic curves, circular and rotated elliptical arcs, rounded corners and rectangles. It keeps
 * a nullable current point that each command reads as its start and then updates. Arc angles
 * arrive in radians, and AddEllipticalArc normalises the sweep and converts it to degrees for
 * GraphicsPath.AddArc. Rotated ellipses are drawn into a temporary path, rotated, translated and
 * appended. The Transform accessor pair only stores a FillRule3 value.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PathBuilder10 : IGraphicsState3
{
	/// <summary>
	/// This stays null until a point is set. GetCurrentPoint then returns PointF.Empty, so a LineTo
	/// or curve with no prior point starts at (0,0).
	/// </summary>
	private PointF? currentPoint = null;

	private FillRule3 fillRule;

	private GraphicsPath path = new GraphicsPath();

	public PathBuilder10()
	{
	}

	/// <summary>
	/// The path is cloned so the two builders never share a GraphicsPath. The fill rule is copied
	/// through the Transform accessors.
	/// </summary>
	public PathBuilder10(PathBuilder10 other)
	{
		this.currentPoint = other.currentPoint;
		this.path = (GraphicsPath)other.path.Clone();
		this.Transform(other.Transform());
	}

	internal PointF GetCurrentPoint()
	{
		if (this.currentPoint.HasValue)
		{
			return this.currentPoint.Value;
		}
		return PointF.Empty;
	}

	internal void SetCurrentPoint(PointF point)
	{
		this.currentPoint = new PointF?(point);
	}

	internal bool HasCurrentPoint()
	{
		return this.currentPoint.HasValue;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public FillRule3 Transform()
	{
		return this.fillRule;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void Transform(FillRule3 value)
	{
		this.fillRule = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public object Path()
	{
		return this.path;
	}

	/// <summary>
	/// After the figure is closed, the current point becomes the path's last point. On an empty
	/// path the current point is left unchanged.
	/// </summary>
	public void CloseSubpath()
	{
		this.path.CloseFigure();
		if (this.path.PointCount != 0)
		{
			this.currentPoint = new PointF?(this.path.GetLastPoint());
		}
	}

	/// <summary>
	/// This only opens a new figure and records the point. Nothing is added to the path until a
	/// segment is drawn from it.
	/// </summary>
	public void StartFigureAt(PointF point)
	{
		this.path.StartFigure();
		this.currentPoint = new PointF?(point);
	}

	public void ApplyTransform(IPathBuilder4 transform)
	{
		this.path.Transform(DrawingConverter.ToMatrix(transform));
	}

	/// <summary>
	/// For anticlockwise arcs on a non-empty path, a line to the arc's start is added and a new
	/// figure is begun first. When rotation is not zero, the arc is drawn around the origin in a
	/// fresh path, rotated, moved to the centre and appended unconnected. The finally block always
	/// restores the original path and disposes the temporary one, even on an exception.
	/// Anticlockwise arcs then end by starting a figure at the end point and calling LineTo to that
	/// same point, which adds a 0.001-wide segment.
	/// </summary>
	public void AddArcRotated(float centerX, float centerY, float radiusX, float radiusY, float rotation, float startAngle, float endAngle, bool anticlockwise)
	{
		if (anticlockwise && !this.IsPathEmpty())
		{
			PointF point = this.GetRotatedEllipsePoint(centerX, centerY, radiusX, radiusY, rotation, startAngle);
			this.LineTo(point);
			this.StartFigureAt(point);
		}
		GraphicsPath previousPath = this.path;
		float arcX = centerX;
		float arcY = centerY;
		try
		{
			if (rotation != 0f)
			{
				this.path = new GraphicsPath();
				arcX = 0f;
				arcY = 0f;
			}
			this.AddEllipticalArc(arcX, arcY, radiusX, radiusY, startAngle, endAngle, anticlockwise);
			if (rotation != 0f)
			{
				using (Matrix matrix = new Matrix())
				{
					// The rotation in radians is converted to degrees (times about 57.3) and
					// applied before the translation, so the ellipse turns about its own centre.
					matrix.Rotate(rotation * 57.29578f);
					this.path.Transform(matrix);
				}
				using (Matrix translation = new Matrix(1f, 0f, 0f, 1f, centerX, centerY))
				{
					this.path.Transform(translation);
				}
				previousPath.AddPath(this.path, false);
				if (this.path.PointCount != 0)
				{
					this.currentPoint = new PointF?(this.path.GetLastPoint());
				}
			}
		}
		finally
		{
			if (this.path != previousPath)
			{
				this.path.Dispose();
			}
			this.path = previousPath;
			if (anticlockwise)
			{
				PointF endPoint = this.GetRotatedEllipsePoint(centerX, centerY, radiusX, radiusY, rotation, endAngle);
				this.StartFigureAt(endPoint);
				this.LineTo(endPoint);
			}
		}
	}

	/// <summary>
	/// The arc's start point comes from the centre, the radius and startAngle in radians, so a
	/// centre of (0,0), radius 10 and angle 0 give (10,0). A connecting line is added only when the
	/// current point is more than 0.01 away on either axis. With no current point, a figure is
	/// started there.
	/// </summary>
	public void ArcTo(float centerX, float centerY, float radius, float startAngle, float endAngle, bool anticlockwise)
	{
		PointF pointF = new PointF((float)((double)centerX + (double)radius * Math.Cos((double)startAngle)), (float)((double)centerY + (double)radius * Math.Sin((double)startAngle)));
		if (this.HasCurrentPoint())
		{
			if (Math.Abs(this.GetCurrentPoint().X - pointF.X) > 0.01f || Math.Abs(this.GetCurrentPoint().Y - pointF.Y) > 0.01f)
			{
				this.LineTo(pointF);
			}
		}
		else
		{
			this.StartFigureAt(pointF);
		}
		this.AddEllipticalArc(centerX, centerY, radius, startAngle, endAngle, anticlockwise);
	}

	/// <summary>
	/// Rounds the corner at (x1,y1) between the current point and (x2,y2) with a circle of the
	/// given radius. Take start (0,0), corner (10,0), end (10,10) and r=2: the angle is π/2, so the
	/// tangent distance is 2/tan(π/4)=2. The tangent points are (8,0) and (10,2), the chord is
	/// about 2.83 and its midpoint is (9,1). The centre offset is about 1.41, which gives the
	/// centre (8,2). The arc then runs from -π/2 to 0.
	/// </summary>
	public void AddRoundedCorner(float x1, float y1, float x2, float y2, float radius)
	{
		if (radius < 0f)
		{
			return;
		}
		if (!this.HasCurrentPoint())
		{
			this.StartFigureAt(new PointF(x1, y1));
		}
		float startX = this.GetCurrentPoint().X;
		float startY = this.GetCurrentPoint().Y;
		// The last term is the signed area of the triangle formed by the three points. A zero area
		// means they are collinear, so, like the other degenerate cases, it falls back to a
		// straight line to the corner.
		if ((startX == x1 && startY == y1) || (x1 == x2 && y1 == y2) || radius == 0f || (startX * (y1 - y2) + x1 * (y2 - startY) + x2 * (startY - y1)) / 2f == 0f)
		{
			this.LineTo(new PointF(x1, y1));
			return;
		}
		double angle = Math.Atan2((double)(y1 - startY), (double)(x1 - startX)) - Math.Atan2((double)(y1 - y2), (double)(x1 - x2));
		double tangentDistance = Math.Abs(radius / Math.Tan(angle / 2.0));
		float dx = startX - x1;
		float dy = startY - y1;
		double length = Math.Sqrt((double)(dx * dx + dy * dy));
		float tangentX1 = (float)((double)x1 + (double)dx / length * tangentDistance);
		float tangentY1 = (float)((double)y1 + (double)dy / length * tangentDistance);
		if (tangentX1 != startX || tangentY1 != startY)
		{
			this.LineTo(new PointF(tangentX1, tangentY1));
		}
		dx = x2 - x1;
		dy = y2 - y1;
		length = Math.Sqrt((double)(dx * dx + dy * dy));
		double tangentX2 = (double)x1 + (double)dx / length * tangentDistance;
		double tangentY2 = (double)y1 + (double)dy / length * tangentDistance;
		float radiusSquared = radius * radius;
		double chord = Math.Sqrt((tangentX2 - tangentX1) * (tangentX2 - tangentX1) + (tangentY2 - tangentY1) * (tangentY2 - tangentY1));
		double midX = (tangentX1 + tangentX2) / 2.0;
		double midY = (tangentY1 + tangentY2) / 2.0;
		// Pythagoras gives the distance from the chord's midpoint to the circle's centre along the
		// chord's normal.
		double centerOffset = Math.Sqrt(radiusSquared - chord / 2.0 * (chord / 2.0));
		double centerX = midX + centerOffset * ((tangentY1 - tangentY2) / chord);
		double centerY = midY + centerOffset * ((tangentX2 - tangentX1) / chord);
		bool anticlockwise = false;
		float startAngle;
		float endAngle;
		// If the corner lies inside the circle, the centre was placed on the wrong side. It is
		// mirrored across the chord, and the arc is drawn anticlockwise.
		if (Math.Sqrt((x1 - centerX) * (x1 - centerX) + (y1 - centerY) * (y1 - centerY)) <= radius)
		{
			centerX = midX - centerOffset * ((tangentY1 - tangentY2) / chord);
			centerY = midY - centerOffset * ((tangentX2 - tangentX1) / chord);
			endAngle = (float)Math.Atan2(tangentY2 - centerY, tangentX2 - centerX);
			startAngle = (float)Math.Atan2(tangentY1 - centerY, tangentX1 - centerX);
			anticlockwise = true;
		}
		else
		{
			startAngle = (float)Math.Atan2(tangentY1 - centerY, tangentX1 - centerX);
			endAngle = (float)Math.Atan2(tangentY2 - centerY, tangentX2 - centerX);
		}
		this.AddEllipticalArc((float)centerX, (float)centerY, radius, startAngle, endAngle, anticlockwise);
	}

	/// <summary>
	/// When the target is within 0.01 of the current point on both axes, X is moved by 0.001 so
	/// that a zero-length line still adds a segment. The nudged point becomes the current point.
	/// </summary>
	public void LineTo(PointF point)
	{
		if (Math.Abs(this.GetCurrentPoint().X - point.X) <= 0.01)
		{
			if (Math.Abs(this.GetCurrentPoint().Y - point.Y) <= 0.01)
			{
				point.X += 0.001f;
			}
		}
		this.path.AddLine(this.GetCurrentPoint(), point);
		this.currentPoint = new PointF?(point);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsPathEmpty()
	{
		return this.path.PointCount == 0;
	}

	public void AddRectangle(RectangleF rectangle)
	{
		this.path.AddRectangle(rectangle);
		// For a rectangle with non-positive width or height, the current point is set to its
		// lower-left corner (X, Bottom) instead of the path's last point.
		this.currentPoint = new PointF?((rectangle.Width <= 0f || rectangle.Height <= 0f) ? new PointF(rectangle.X, rectangle.Bottom) : this.path.GetLastPoint());
	}

	public void AddCubicCurve(PointF control1, PointF control2, PointF end)
	{
		// A curve whose current point, controls and end all match after rounding to two decimals
		// is added as a straight line instead of a Bezier. end.X may be moved by 0.001 first.
		if (Math.Round((double)this.GetCurrentPoint().X, 2) == Math.Round((double)control1.X, 2))
		{
			if (Math.Round((double)this.GetCurrentPoint().Y, 2) == Math.Round((double)control1.Y, 2))
			{
				if (Math.Round((double)control1.X, 2) == Math.Round((double)control2.X, 2) && Math.Round((double)control1.Y, 2) == Math.Round((double)control2.Y, 2) && Math.Round((double)control2.X, 2) == Math.Round((double)end.X, 2) && Math.Round((double)control2.Y, 2) == Math.Round((double)end.Y, 2))
				{
					if (this.GetCurrentPoint().X - end.X <= 0.01)
					{
						if (this.GetCurrentPoint().Y - end.Y <= 0.01)
						{
							end.X += 0.001f;
						}
					}
					this.path.AddLine(this.GetCurrentPoint(), end);
					this.currentPoint = new PointF?(end);
					return;
				}
			}
		}
		this.path.AddBezier(this.GetCurrentPoint(), control1, control2, end);
		this.currentPoint = new PointF?(end);
	}

	internal GraphicsPath GetGraphicsPath()
	{
		return this.path;
	}

	protected void SetPath(GraphicsPath value)
	{
		this.path = value;
	}

	/// <summary>
	/// The old path is disposed before it is replaced, and the current point is cleared, so
	/// GetCurrentPoint returns (0,0) again.
	/// </summary>
	public void Reset()
	{
		this.path.Dispose();
		this.path = new GraphicsPath();
		this.currentPoint = default(PointF?);
	}

	/// <summary>
	/// An empty source is ignored. The source path is cloned so the optional transform leaves the
	/// source untouched. It is appended unconnected, and then a new figure is started at its last
	/// point, so the next segment begins there without being joined.
	/// </summary>
	public void AppendSegments(IGraphicsState3 source, IPathBuilder4 transform)
	{
		if (source.IsPathEmpty())
		{
			return;
		}
		GraphicsPath graphicsPath = (GraphicsPath)DrawingConverter.ToGraphicsPath(source).Clone();
		if (transform != null)
		{
			graphicsPath.Transform(DrawingConverter.ToMatrix(transform));
		}
		PointF lastPoint = graphicsPath.GetLastPoint();
		this.path.AddPath(graphicsPath, false);
		graphicsPath.Dispose();
		this.StartFigureAt(lastPoint);
	}

	public void StartFigureAt(float x, float y)
	{
		this.StartFigureAt(new PointF(x, y));
	}

	public void LineTo(float x, float y)
	{
		this.LineTo(new PointF(x, y));
	}

	/// <summary>
	/// The quadratic control point is turned into two cubic control points, built from the current
	/// point, the control point and the end point, by GeometryHelper4. The end point is passed
	/// through unchanged.
	/// </summary>
	public void QuadraticCurveTo(float controlX, float controlY, float x, float y)
	{
		PointF pointF = new PointF(controlX, controlY);
		PointF pointF2 = new PointF(x, y);
		PointF[] array = GeometryHelper4.GetBezierControlPoints(this.GetCurrentPoint(), pointF, pointF2);
		this.AddCubicCurve(array[0], array[1], pointF2);
	}

	public void AddCubicCurve(float control1X, float control1Y, float control2X, float control2Y, float x, float y)
	{
		this.AddCubicCurve(new PointF(control1X, control1Y), new PointF(control2X, control2Y), new PointF(x, y));
	}

	public void AddRectangle(float x, float y, float width, float height)
	{
		this.AddRectangle(new RectangleF(x, y, width, height));
	}

	public void ArcTo(float centerX, float centerY, float radius, float startAngle, float endAngle)
	{
		this.ArcTo(centerX, centerY, radius, startAngle, endAngle, false);
	}

	public void AddArcRotated(float centerX, float centerY, float radiusX, float radiusY, float rotation, float startAngle, float endAngle)
	{
		this.AddArcRotated(centerX, centerY, radiusX, radiusY, rotation, startAngle, endAngle, false);
	}

	/// <summary>
	/// Returns the point at the given parameter angle on an axis-aligned ellipse, rotated by
	/// rotation radians about the centre. For example, rx 4, ry 2, rotation 0 and angle π/2 give
	/// (cx, cy+2).
	/// </summary>
	private PointF GetRotatedEllipsePoint(float centerX, float centerY, float radiusX, float radiusY, float rotation, float angle)
	{
		double x = (double)radiusX * Math.Cos((double)angle);
		double y = (double)radiusY * Math.Sin((double)angle);
		double cos = Math.Cos((double)rotation);
		double sin = Math.Sin((double)rotation);
		return new PointF((float)((double)centerX + x * cos - y * sin), (float)((double)centerY + x * sin + y * cos));
	}

	private void AddEllipticalArc(float centerX, float centerY, float radius, float startAngle, float endAngle, bool anticlockwise)
	{
		this.AddEllipticalArc(centerX, centerY, radius, radius, startAngle, endAngle, anticlockwise);
	}

	private void AddEllipticalArc(float centerX, float centerY, float radiusX, float radiusY, float startAngle, float endAngle, bool anticlockwise)
	{
		// Non-positive or NaN radii, and NaN or infinite angles, add nothing and leave the current
		// point unchanged.
		if (!(radiusX > 0f) || !(radiusY > 0f))
		{
			return;
		}
		if (float.IsNaN(startAngle) || float.IsNaN(endAngle) || float.IsInfinity(startAngle) || float.IsInfinity(endAngle))
		{
			return;
		}
		double sweep = (double)endAngle - (double)startAngle;
		double sweepAngle;
		// The threshold sits about 1e-4 below 2π, so a sweep that is nearly a full turn draws a
		// whole circle instead of shrinking to almost nothing after the modulo.
		if (!anticlockwise && sweep >= 6.2830853071821124)
		{
			sweepAngle = 6.283185307179586;
		}
		else if (anticlockwise && sweep <= -6.2830853071821124)
		{
			sweepAngle = -6.283185307179586;
		}
		else
		{
			// The remainder is forced to match the direction. For example, a clockwise arc from 0
			// to -π/2 gives -π/2, which becomes 3π/2, or 270 degrees. Sweeps smaller than 1e-4 are
			// dropped.
			sweepAngle = sweep % 6.283185307179586;
			if (anticlockwise)
			{
				if (sweepAngle > 0.0)
				{
					sweepAngle -= 6.283185307179586;
				}
			}
			else if (sweepAngle < 0.0)
			{
				sweepAngle += 6.283185307179586;
			}
			if (Math.Abs(sweepAngle) < 9.999999747378752E-05)
			{
				return;
			}
		}
		float x = (float)((double)startAngle * 180.0 / 3.1415926535897931);
		float y = (float)(sweepAngle * 180.0 / 3.1415926535897931);
		// AddArc takes the ellipse's bounding box and angles in degrees, measured from the box's
		// centre.
		this.path.AddArc(centerX - radiusX, centerY - radiusY, 2f * radiusX, 2f * radiusY, x, y);
		this.currentPoint = new PointF?(this.path.GetLastPoint());
	}
}
