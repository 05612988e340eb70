/// <summary>
/// Builds the outline and reference points of a ring-segment shape from three values: start angle,
/// end angle and thickness. ReadAdjustValues supplies these to both BuildArcPaths and GetArcBounds,
/// so both use the same sweep rule. GetArcPath returns the first of the two paths BuildArcPaths
/// makes for this shape. ComputeArcPoints works separately from a Geometry's adjust values and
/// yields the arc's start point, end point and centre.
/// </summary>
internal sealed class ArcShape : ShapeBase
{
	internal ArcShape(RenderContext context, float x, float y, ShapeOptions2 options)
		: base(context, x, y, options)
	{
	}

	internal override System.Drawing.Drawing2D.GraphicsPath GetArcPath(System.Drawing.RectangleF bounds)
	{
		return BuildArcPaths(buci, bounds)[0];
	}

	internal static System.Drawing.Drawing2D.GraphicsPath[] BuildArcPaths(ShapeObject shape, System.Drawing.RectangleF bounds)
	{
		float[] values = ReadAdjustValues(shape, bounds);
		float endAngle;
		float startAngle = values[0];
		endAngle = values[1];
		float thickness = values[2];
		System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
		System.Drawing.Drawing2D.GraphicsPath emptyPath = new System.Drawing.Drawing2D.GraphicsPath();
		float left = bounds.X;
		float top = bounds.Y;
		// The arc rectangle takes its position from bounds but its width and height from
		// shape.GetRectangle().
		System.Drawing.RectangleF rectangle = shape.GetRectangle();
		float width = rectangle.Width;
		rectangle = shape.GetRectangle();
		System.Drawing.RectangleF arcRectangle = new System.Drawing.RectangleF(left, top, width, rectangle.Height);
		// Sweep rule shared with GetArcBounds: an end angle in (180, 360] sweeps end - start, and
		// any other end angle wraps past 360. The defaults, start 180 and end 0, give 360 - 180 +
		// 0 = 180 degrees, and start 90 with end 270 also gives 180.
		if (endAngle > 180f && endAngle <= 360f)
		{
			path.AddArc(arcRectangle, startAngle, endAngle - startAngle);
		}
		else
		{
			path.AddArc(arcRectangle, startAngle, 360f - startAngle + endAngle);
		}
		// Shrinking the rectangle by thickness on each side gives the inner edge. The inner arc
		// runs back from the end angle with the negated sweep, so the figure closes into a band.
		arcRectangle.Inflate(0f - thickness, 0f - thickness);
		if (endAngle > 180f && endAngle <= 360f)
		{
			path.AddArc(arcRectangle, endAngle, -(endAngle - startAngle));
		}
		else
		{
			path.AddArc(arcRectangle, endAngle, -(360f - startAngle + endAngle));
		}
		path.CloseFigure();
		return new System.Drawing.Drawing2D.GraphicsPath[2] { path, emptyPath };
	}

	internal static System.Drawing.RectangleF GetArcBounds(ShapeObject shape, System.Drawing.RectangleF bounds)
	{
		float[] values = ReadAdjustValues(shape, bounds);
		float startAngle = values[0];
		float endAngle = values[1];
		if (endAngle > 180f && endAngle <= 360f)
		{
			return ArcMath.apfe(bounds, startAngle, endAngle - startAngle);
		}
		return ArcMath.apfe(bounds, startAngle, 360f - startAngle + endAngle);
	}

	/// <summary>
	/// Adjust values are divided by 60000 to get the angles in degrees. Thickness is the shorter
	/// side of bounds times the third value (or 25000), divided by
	/// GetChartSizeLimit(shape.isVisible). With no frame, or a frame with no values, the defaults
	/// are start 180 and end 0.
	/// </summary>
	internal static float[] ReadAdjustValues(ShapeObject shape, System.Drawing.RectangleF bounds)
	{
		float startAngle = 0f;
		float endAngle = 0f;
		float thickness = 0f;
		float minSide = System.Math.Min(bounds.Width, bounds.Height);
		float scale = CellGeometryHelpers.GetChartSizeLimit(shape.isVisible);
		if (shape.GetFrame() != null)
		{
			// Reads up to three adjust values whenever any exist; missing entries keep their
			// defaults.
			if (shape.GetFrame().buyr.Count > 0)
			{
				startAngle = System.Convert.ToSingle(shape.GetFrame().buyr[0]) / 60000f;
				endAngle = (shape.GetFrame().buyr.Count > 1) ? (System.Convert.ToSingle(shape.GetFrame().buyr[1]) / 60000f) : 0f;
				thickness = minSide * ((shape.GetFrame().buyr.Count > 2) ? System.Convert.ToSingle(shape.GetFrame().buyr[2]) : 25000f) / scale;
			}
			else
			{
				startAngle = 180f;
				endAngle = 0f;
				thickness = minSide * 25000f / scale;
			}
		}
		else
		{
			startAngle = 180f;
			endAngle = 0f;
			thickness = minSide * 25000f / scale;
		}
		return new float[3] { startAngle, endAngle, thickness };
	}

	/// <summary>
	/// Angles are brought into [0, 360) only when adjust values exist, so -90 becomes 270.
	/// Thickness defaults to a quarter of the shorter side, or that side times the third value's
	/// Value.
	/// </summary>
	internal static System.Drawing.PointF[] ComputeArcPoints(System.Drawing.RectangleF bounds, Aspose.Cells.Drawing.Geometry geometry)
	{
		float width = bounds.Width;
		float height = bounds.Height;
		float left = bounds.X;
		float centerX = left + width / 2f;
		float centerY = bounds.Y + height / 2f;
		float minSide = System.Math.Min(width, height);
		float startAngle = 180f;
		float endAngle = 0f;
		float thickness = minSide * 0.25f;
		if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
		{
			startAngle = (float)geometry.ShapeAdjustValues[0].celi() / 60000f;
			if (geometry.ShapeAdjustValues.Count > 1)
			{
				endAngle = (float)geometry.ShapeAdjustValues[1].celi() / 60000f;
			}
			if (geometry.ShapeAdjustValues.Count > 2)
			{
				thickness = minSide * (float)geometry.ShapeAdjustValues[2].Value;
			}
			startAngle %= 360f;
			endAngle %= 360f;
			if (startAngle < 0f)
			{
				startAngle += 360f;
			}
			if (endAngle < 0f)
			{
				endAngle += 360f;
			}
		}
		System.Drawing.PointF[] points = new System.Drawing.PointF[3];
		float startRadians = (float)AngleConverter2.avmr(startAngle);
		float endRadians = (float)AngleConverter2.avmr(endAngle);
		float radiusXSquared = (width - thickness) * (width - thickness) / 4f;
		float radiusYSquared = (height - thickness) * (height - thickness) / 4f;
		// For squared semi-axes a² and b², a ray at angle θ meets the ellipse at horizontal offset
		// ab / sqrt(b² + a²tan²θ). Its sign follows cos θ, and the vertical offset is that value
		// times |tan θ|, downward below 180. For example, width = height = 100 with thickness 25
		// at angle 0 gives (centerX + 37.5, centerY).
		float radius = (float)System.Math.Sqrt(radiusXSquared * radiusYSquared / (radiusYSquared + radiusXSquared * (float)System.Math.Pow(System.Math.Tan(startRadians), 2.0)));
		points[0] = new System.Drawing.PointF(centerX + (float)((System.Math.Cos(startRadians) <= 0.0) ? (-1) : 1) * radius, centerY + (float)((!(startAngle < 180f)) ? (-1) : 1) * radius * (float)System.Math.Abs(System.Math.Tan(startRadians)));
		radius = (float)System.Math.Sqrt(radiusXSquared * radiusYSquared / (radiusYSquared + radiusXSquared * (float)System.Math.Pow(System.Math.Tan(endRadians), 2.0)));
		points[1] = new System.Drawing.PointF(centerX + (float)((System.Math.Cos(endRadians) <= 0.0) ? (-1) : 1) * radius, centerY + (float)((!(endAngle < 180f)) ? (-1) : 1) * radius * (float)System.Math.Abs(System.Math.Tan(endRadians)));
		points[2] = new System.Drawing.PointF(centerX, centerY);
		return points;
	}
}
