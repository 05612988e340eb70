/*
 * Draws a shape's text one character at a time along an elliptical arc inscribed in a rectangle,
 * choosing the layout from the shape's auto-shape type. Render saves the canvas state and turns on
 * anti-aliasing. It then gets radian start and sweep angles from ComputeArcAngles, calls one of
 * the Draw*Curve wrappers, and restores the state. Every wrapper ends in DrawCurvedCharacters,
 * which measures each character and shrinks the font when the text is longer than the arc. It then
 * places each glyph at the angle where its share of the arc length falls, rotated to the curve's
 * tangent. Further helpers lay text along a polyline or a circle, build a rounded outline, and
 * wrap angles in degrees or radians.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;

internal sealed class ArchTextRenderer : ShapeBase
{
	internal ArchTextRenderer(RenderContext canvas, float x, float y, ShapeObject shape)
		: base(canvas, x, y, shape)
	{
	}

	/// <summary>
	/// The brush is created for this call and disposed before the saved state is restored, so the
	/// smoothing change made here does not outlive the call.
	/// </summary>
	internal override void Render()
	{
		RenderContext canvas = GraphicsCanvas;
		GraphicsState state = GraphicsCanvas.Save();
		canvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
		// The position comes from OffsetX and OffsetY, but the size is the shape rectangle's width
		// and height.
		RectangleF bounds = new RectangleF(OffsetX, OffsetY, RenderContext2.GetRectangle().Width, RenderContext2.GetRectangle().Height);
		Brush brush = new SolidBrush(RenderContext2.GetFontColor());
		// angles holds the start and sweep in radians and the wrapped rotation in degrees, in that
		// order.
		float[] angles = ComputeArcAngles(RenderContext2);
		switch (GetShapeType(RenderContext2))
		{
		case Aspose.Cells.Drawing.AutoShapeType.TextArchDownCurve:
			DrawInvertedCurve(canvas, RenderContext2, brush, bounds, angles[0], angles[1]);
			break;
		case Aspose.Cells.Drawing.AutoShapeType.TextCircleCurve:
			DrawCircleCurve(canvas, RenderContext2, brush, bounds, angles[0], angles[1]);
			break;
		case Aspose.Cells.Drawing.AutoShapeType.TextButtonCurve:
			DrawSegmentedCurve(canvas, RenderContext2, brush, bounds, angles[0], angles[1]);
			break;
		// Every other type, including arch-up and NotPrimitive, uses the plain non-inverted curve.
		default:
		{
			float startAngle = angles[0];
			float sweepAngle = angles[1];
			DrawPlainCurve(canvas, RenderContext2, brush, bounds, startAngle, sweepAngle);
			break;
		}
		}
		brush.Dispose();
		GraphicsCanvas.RestoreState(state);
	}

	internal override GraphicsPath GetPath(RectangleF rect)
	{
		// ComputeArchPaths always returns a one-element array, so index 0 is its only path.
		return ComputeArchPaths(RenderContext2, rect)[0];
	}

	/// <summary>
	/// Builds one rectangular path starting from rect. When the rotation is in [90, 270), the
	/// rectangle moves up by maxHeight before its height grows by maxHeight.
	/// </summary>
	internal static GraphicsPath[] ComputeArchPaths(ShapeObject shape, RectangleF rect)
	{
		float[] angles = ComputeArcAngles(shape);
		float startAngle = angles[0];
		float sweepAngle = angles[1];
		float rotation = angles[2];
		RectangleF bounds = new RectangleF(rect.Location, rect.Size);
		float radiusX = bounds.Width / 2f;
		float radiusY = bounds.Height / 2f;
		shape.GetFont();
		string text = shape.GetText();
		float totalWidth = 0f;
		int count = text.Length;
		SizeF[] sizes = new SizeF[count];
		float arcLength = (float)ShapeGeometryHelper.ApproximateArcLength(radiusX, radiusY, startAngle, sweepAngle, 128);
		float scale = 1f;
		if (totalWidth > arcLength)
		{
			scale = arcLength / totalWidth;
			for (int j = 0; j < count; j++)
			{
				sizes[j].Width *= scale;
				sizes[j].Height *= scale;
			}
		}
		float maxHeight = 0f;
		if (count > 0)
		{
			maxHeight = sizes[0].Height;
			if (maxHeight < sizes[count - 1].Height)
			{
				maxHeight = sizes[count - 1].Height;
			}
		}
		if (rotation >= 90f && rotation < 270f)
		{
			bounds.Y -= maxHeight;
		}
		bounds.Height += maxHeight;
		GraphicsPath path = new GraphicsPath();
		path.AddRectangle(bounds);
		return new GraphicsPath[1] { path };
	}

	internal static Aspose.Cells.Drawing.AutoShapeType GetShapeType(ShapeObject shape)
	{
		// A shape object with no underlying shape reports NotPrimitive, which makes
		// ComputeArcAngles and Render take their default branches.
		if (shape.Shape != null)
		{
			return shape.Shape.GetAutoShapeType();
		}
		return Aspose.Cells.Drawing.AutoShapeType.NotPrimitive;
	}

	/// <summary>
	/// DrawPlainCurve and DrawInvertedCurve differ only in the inverted flag passed to
	/// DrawCurvedCharacters.
	/// </summary>
	internal static void DrawPlainCurve(RenderContext canvas, ShapeObject shape, Brush brush, RectangleF rect, float startAngle, float sweepAngle)
	{
		DrawCurvedCharacters(canvas, shape, shape.GetText(), shape.GetFont(), brush, rect, startAngle, sweepAngle, false);
	}

	internal static void DrawInvertedCurve(RenderContext canvas, ShapeObject shape, Brush brush, RectangleF rect, float startAngle, float sweepAngle)
	{
		DrawCurvedCharacters(canvas, shape, shape.GetText(), shape.GetFont(), brush, rect, startAngle, sweepAngle, true);
	}

	internal static void DrawCircleCurve(RenderContext canvas, ShapeObject shape, Brush brush, RectangleF rect, float startAngle, float sweepAngle)
	{
		if (!string.IsNullOrEmpty(shape.GetText()))
		{
			DrawCurvedCharacters(canvas, shape, shape.GetText(), shape.GetFont(), brush, rect, startAngle, sweepAngle, false);
		}
	}

	/// <summary>
	/// Splits the text at matches of a separator pattern and sends segment i to the top, middle or
	/// bottom group by i % 3. Only the first item of each group is drawn. With four segments s0 to
	/// s3, top holds s0 and s3, middle holds s1 and bottom holds s2, so s3 is not drawn.
	/// </summary>
	internal static void DrawSegmentedCurve(RenderContext canvas, ShapeObject shape, Brush brush, RectangleF rect, float startAngle, float sweepAngle)
	{
		string text = shape.GetText();
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		ArrayList segments = new ArrayList();
		int start = 0;
		Regex separator = new Regex(StringTable.Get(-300959693));
		foreach (Match match in separator.Matches(text))
		{
			string segment = text.Substring(start, match.Index - start);
			segments.Add(segment);
			// Moving start past the whole match keeps the separator out of the next segment.
			start = match.Index + match.Length;
		}
		// The tail after the last match is always added, so n matches give n + 1 segments, and
		// some may be empty.
		segments.Add(text.Substring(start));
		if (segments.Count == 1)
		{
			// With no separator match, the whole text is drawn over 0 to π radians, and the
			// computed angles are ignored.
			DrawCurvedCharacters(canvas, shape, text, shape.GetFont(), brush, rect, 0f, (float)Math.PI, false);
			return;
		}
		ArrayList topParts = new ArrayList();
		ArrayList bottomParts = new ArrayList();
		ArrayList middleParts = new ArrayList();
		for (int index = 0; index < segments.Count; index++)
		{
			string part = ((string)segments[index]).Trim();
			switch (index % 3)
			{
			case 0:
				topParts.Add(part);
				break;
			case 1:
				middleParts.Add(part);
				break;
			default:
				bottomParts.Add(part);
				break;
			}
		}
		if (topParts.Count > 0)
		{
			// The top part follows the computed arc, reading in the non-inverted direction.
			DrawCurvedCharacters(canvas, shape, (string)topParts[0], shape.GetFont(), brush, rect, startAngle, sweepAngle, false);
		}
		if (middleParts.Count > 0)
		{
			// The middle part is drawn as one straight line at rect.X, shrunk to fit rect.Width,
			// under its own saved and restored state.
			GraphicsState state = canvas.Save();
			canvas.SmoothingMode(SmoothingMode.Default);
			Font font = shape.GetFont();
			float totalWidth = 0f;
			string middle = (string)middleParts[0];
			int count = middle.Length;
			SizeF[] sizes = new SizeF[count];
			for (int k = 0; k < count; k++)
			{
				SizeF size = DrawingUtils.MeasureTextAntiAlias(canvas, shape.IsEnabled(), middle[k].ToString(), font);
				sizes[k] = size;
				totalWidth += size.Width;
			}
			float scale = 1f;
			// maxHeight is the tallest character after any shrinking, so the line is drawn with
			// its bottom at the vertical centre.
			float maxHeight = 0f;
			// Example: characters totalling 200 wide in a 100-wide rect give a scale of 0.5, so a
			// 12-unit font becomes 6.
			if (totalWidth > rect.Width)
			{
				scale = rect.Width / totalWidth;
				font = new Font(font.FontFamily, font.Size * scale, font.Style, font.Unit);
				for (int m = 0; m < count; m++)
				{
					sizes[m].Width *= scale;
					sizes[m].Height *= scale;
					if (maxHeight < sizes[m].Height)
					{
						maxHeight = sizes[m].Height;
					}
				}
			}
			// This pass also sets maxHeight when no shrinking happened and the loop above did not
			// run.
			for (int n = 0; n < count; n++)
			{
				if (maxHeight < sizes[n].Height)
				{
					maxHeight = sizes[n].Height;
				}
			}
			float x = rect.X;
			float y = rect.Y + rect.Height / 2f - maxHeight;
			canvas.DrawString(middle, font, brush, new PointF(x, y));
			if (font != shape.GetFont())
			{
				font.Dispose();
			}
			canvas.RestoreState(state);
		}
		if (bottomParts.Count > 0)
		{
			// The bottom arc is derived from the sweep. With a sweep of π/2, the new start is (2π
			// − π/2) mod 2π = 3π/2 and the new sweep is (π − 3π/2) wrapped = 3π/2. It is drawn
			// inverted.
			startAngle = NormalizeRadians(sweepAngle);
			sweepAngle = NormalizeHalfTurnRadians(startAngle);
			DrawCurvedCharacters(canvas, shape, (string)bottomParts[0], shape.GetFont(), brush, rect, startAngle, sweepAngle, true);
		}
	}

	/// <summary>
	/// Lays text along the ellipse inscribed in rect, where angle 0 is the right edge and growing
	/// angles run counter-clockwise on screen. Position is an arc-length distance from startAngle.
	/// Non-inverted text walks from the far end back toward the start, and inverted text walks
	/// forward. The helper turns each distance back into an angle.
	/// </summary>
	internal static void DrawCurvedCharacters(RenderContext canvas, ShapeObject shape, string text, Font font, Brush brush, RectangleF rect, float startAngle, float sweepAngle, bool inverted)
	{
		bool antiAlias = shape.IsEnabled();
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		Font originalFont = font;
		GraphicsState state = canvas.Save();
		canvas.SmoothingMode(SmoothingMode.Default);
		float radiusX = rect.Width / 2f;
		float radiusY = rect.Height / 2f;
		float centerX = rect.Left + radiusX;
		float centerY = rect.Top + radiusY;
		float totalWidth = 0f;
		int count = text.Length;
		SizeF[] sizes = new SizeF[count];
		for (int i = 0; i < count; i++)
		{
			SizeF size = DrawingUtils.MeasureTextAntiAlias(canvas, antiAlias, text[i].ToString(), font);
			sizes[i] = size;
			totalWidth += size.Width;
		}
		float arcLength = (float)ShapeGeometryHelper.ApproximateArcLength(radiusX, radiusY, startAngle, sweepAngle, 128);
		float scale = 1f;
		// When the text is longer than the arc, the font and every measured size shrink by the
		// same ratio. totalWidth is set to exactly arcLength so the alignment below sees a perfect
		// fit. Example: 300 of text on a 150 arc gives a scale of 0.5.
		if (totalWidth > arcLength)
		{
			scale = arcLength / totalWidth;
			font = new Font(font.FontFamily, font.Size * scale, font.Style, font.Unit);
			for (int j = 0; j < count; j++)
			{
				sizes[j].Width *= scale;
				sizes[j].Height *= scale;
			}
			totalWidth = arcLength;
		}
		float position = 0f;
		// Left alignment starts non-inverted text at arcLength and inverted text at 0. Right
		// alignment starts them at totalWidth and arcLength − totalWidth. Centring with an arc of
		// 100 and text of 60 starts at 80 walking back, or at 20 walking forward, and both cover
		// 20 to 80.
		if (shape.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Left)
		{
			position = inverted ? 0f : arcLength;
		}
		else if (shape.GetHorizontalAlignment() == Aspose.Cells.TextAlignmentType.Right)
		{
			position = inverted ? (arcLength - totalWidth) : totalWidth;
		}
		else
		{
			position = inverted ? ((arcLength - totalWidth) / 2f) : (arcLength - (arcLength - totalWidth) / 2f);
		}
		for (int k = 0; k < count; k++)
		{
			float halfWidth = sizes[k].Width / 2f;
			// Advancing half a width before and half after drawing puts each glyph's centre at its
			// own midpoint along the arc.
			position += inverted ? halfWidth : (0f - halfWidth);
			float angle = (float)ShapeGeometryHelper.FindAngleAtLength(radiusX, radiusY, startAngle, sweepAngle, position);
			float cos = (float)Math.Cos(angle);
			float sin = (float)Math.Sin(angle);
			float x = centerX + radiusX * cos;
			// y is subtracted because screen y grows downward, which keeps angle π/2 at the top of
			// the ellipse.
			float y = centerY - radiusY * sin;
			float tangentX = (0f - radiusX) * sin;
			// The tangent comes from the derivative of the point with respect to the angle,
			// (−rx·sin, −ry·cos), converted to degrees. Non-inverted text adds 180 because it runs
			// against increasing angle.
			float tangent = (float)(Math.Atan2((0f - radiusY) * cos, tangentX) * 180.0 / Math.PI);
			float rotation = (inverted ? tangent : (180f + tangent));
			GraphicsState charState = canvas.Save();
			canvas.TranslateTransform(x, y);
			canvas.RotateTransform(rotation);
			// Each glyph is centred horizontally on the arc point and lifted by 0.8 of its height.
			canvas.DrawString(text[k].ToString(), font, brush, 0f - sizes[k].Width / 2f, (0f - sizes[k].Height) * 0.8f);
			canvas.RestoreState(charState);
			position += inverted ? halfWidth : (0f - halfWidth);
		}
		// Only the shrunk font created in this method is disposed, because the comparison is
		// against the font passed in.
		if (font != originalFont)
		{
			font.Dispose();
		}
		canvas.RestoreState(state);
	}

	internal static void DrawCurveBackground(RenderContext canvas, ShapeObject shape, string text, Font font, Brush brush, RectangleF rect, bool inverted)
	{
		shape.IsEnabled();
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		GraphicsState state = canvas.Save();
		canvas.SmoothingMode(SmoothingMode.Default);
		canvas.RestoreState(state);
	}

	/// <summary>
	/// Centres text along a polyline, shrinking the font when the text is longer than the polyline.
	/// Fewer than two points, a null array or empty text draws nothing.
	/// </summary>
	internal static void DrawAlongPolyline(RenderContext canvas, ShapeObject shape, Brush brush, PointF[] points)
	{
		string text = shape.GetText();
		Font font = shape.GetFont();
		Font originalFont = font;
		bool antiAlias = shape.IsEnabled();
		if (string.IsNullOrEmpty(text) || points == null || points.Length < 2)
		{
			return;
		}
		GraphicsState state = canvas.Save();
		canvas.SmoothingMode(SmoothingMode.Default);
		float totalWidth = 0f;
		int count = text.Length;
		SizeF[] sizes = new SizeF[count];
		for (int i = 0; i < count; i++)
		{
			SizeF size = DrawingUtils.MeasureTextAntiAlias(canvas, antiAlias, text[i].ToString(), font);
			sizes[i] = size;
			totalWidth += size.Width;
		}
		float pathLength = 0f;
		for (int j = 1; j < points.Length; j++)
		{
			pathLength += SegmentLength(points[j - 1], points[j]);
		}
		if (totalWidth > pathLength)
		{
			float scale = pathLength / totalWidth;
			font = new Font(font.FontFamily, font.Size * scale, font.Style, font.Unit);
			for (int k = 0; k < count; k++)
			{
				sizes[k].Width *= scale;
				sizes[k].Height *= scale;
			}
			totalWidth = pathLength;
		}
		// The leftover length is split evenly. A 100-long path with 60 of text starts at 20.
		float position = (pathLength - totalWidth) / 2f;
		for (int l = 0; l < count; l++)
		{
			position += sizes[l].Width / 2f;
			float angle;
			// Each glyph's centre distance gives its point, and the local direction in degrees
			// becomes its rotation.
			PointF point = PointAlongPolyline(points, position, out angle);
			GraphicsState charState = canvas.Save();
			canvas.TranslateTransform(point.X, point.Y);
			canvas.RotateTransform(angle);
			canvas.DrawString(text[l].ToString(), font, brush, 0f - sizes[l].Width / 2f, (0f - sizes[l].Height) * 0.8f);
			canvas.RestoreState(charState);
			position += sizes[l].Width / 2f;
		}
		if (font != originalFont)
		{
			font.Dispose();
		}
		canvas.RestoreState(state);
	}

	/// <summary>
	/// Builds a U-shaped outline: a 17-point quarter circle at the bottom-left corner, one point on
	/// the bottom edge, then a 17-point quarter circle at the bottom-right corner, 35 points in
	/// all. Example: a 200×100 rect gives a radius of min(75, 50) = 50.
	/// </summary>
	internal static System.Collections.Generic.List<PointF> BuildArchOutline(RectangleF rect)
	{
		System.Collections.Generic.List<PointF> points = new System.Collections.Generic.List<PointF>();
		float halfWidth = rect.Width / 2f;
		float halfHeight = rect.Height / 2f;
		float centerX = rect.Left + halfWidth;
		float centerY = rect.Top + halfHeight;
		float radius = Math.Min(halfWidth * 3f / 4f, halfHeight);
		int steps = 16;
		float arcCenterX = centerX - halfWidth + radius;
		float arcCenterY = centerY + halfHeight - radius;
		for (int i = 0; i <= steps; i++)
		{
			// The first arc runs from 180° to 90°. Because screen y grows downward, it goes from
			// the left edge down to the bottom edge.
			double angle = (180.0 - 90.0 * (double)i / (double)steps) * Math.PI / 180.0;
			points.Add(new PointF((float)((double)arcCenterX + (double)radius * Math.Cos(angle)), (float)((double)arcCenterY + (double)radius * Math.Sin(angle))));
		}
		// This point is where the second arc starts, so the bottom edge between the arcs is a
		// straight run.
		points.Add(new PointF(centerX + halfWidth - radius, centerY + halfHeight));
		arcCenterX = centerX + halfWidth - radius;
		arcCenterY = centerY + halfHeight - radius;
		for (int j = 0; j <= steps; j++)
		{
			double angle2 = (90.0 - 90.0 * (double)j / (double)steps) * Math.PI / 180.0;
			points.Add(new PointF((float)((double)arcCenterX + (double)radius * Math.Cos(angle2)), (float)((double)arcCenterY + (double)radius * Math.Sin(angle2))));
		}
		return points;
	}

	/// <summary>
	/// Walks the segments, subtracting each length, until the distance falls inside one segment or
	/// the last segment is reached, then interpolates. A ratio above 1 on the last segment, or a
	/// negative distance on the first, extends the point past that end. A zero-length segment gives
	/// ratio 0.
	/// </summary>
	internal static PointF PointAlongPolyline(PointF[] points, float distance, out float angle)
	{
		angle = 0f;
		float remaining = distance;
		for (int index = 1; index < points.Length; index++)
		{
			PointF from = points[index - 1];
			PointF to = points[index];
			float dx = to.X - from.X;
			float dy = to.Y - from.Y;
			float length = (float)Math.Sqrt(dx * dx + dy * dy);
			if (remaining <= length || index == points.Length - 1)
			{
				float ratio = ((!(length > 0f)) ? 0f : (remaining / length));
				// The direction spans from two points before the segment's end to one point after
				// it, smoothing the angle at corners. It falls back to the segment's own direction
				// when those two points coincide.
				PointF previous = points[(index > 1) ? (index - 2) : 0];
				PointF next = points[(index + 1 < points.Length) ? (index + 1) : (points.Length - 1)];
				float directionX = next.X - previous.X;
				float directionY = next.Y - previous.Y;
				if (directionX == 0f && directionY == 0f)
				{
					directionX = dx;
					directionY = dy;
				}
				angle = (float)(Math.Atan2(directionY, directionX) * 180.0 / Math.PI);
				return new PointF(from.X + dx * ratio, from.Y + dy * ratio);
			}
			remaining -= length;
		}
		// Reached only when the loop never runs, which is when there are fewer than two points.
		return points[points.Length - 1];
	}

	/// <summary>
	/// Straight-line distance between two points, used to total the polyline length.
	/// </summary>
	internal static float SegmentLength(PointF from, PointF to)
	{
		float dx = to.X - from.X;
		float dy = to.Y - from.Y;
		return (float)Math.Sqrt(dx * dx + dy * dy);
	}

	/// <summary>
	/// Draws centred, non-inverted text on an arc without shrinking the font, lifting each glyph by
	/// its full height. The anti-aliasing setting is left on the canvas; only the per-glyph
	/// transforms are saved and restored.
	/// </summary>
	internal static void DrawArcCharacters(RenderContext canvas, string text, Font font, Brush brush, RectangleF rect, float startAngle, float sweepAngle, bool antiAlias)
	{
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		canvas.SmoothingMode(SmoothingMode.AntiAlias);
		float radiusX = rect.Width / 2f;
		float radiusY = rect.Height / 2f;
		float centerX = rect.Left + radiusX;
		float centerY = rect.Top + radiusY;
		float totalWidth = 0f;
		SizeF[] sizes = new SizeF[text.Length];
		for (int i = 0; i < text.Length; i++)
		{
			SizeF size = DrawingUtils.MeasureTextAntiAlias(canvas, antiAlias, text[i].ToString(), font);
			sizes[i] = size;
			totalWidth += size.Width;
		}
		float arcLength = (float)ShapeGeometryHelper.ApproximateArcLength(radiusX, radiusY, startAngle, sweepAngle, 128);
		float position = arcLength - (arcLength - totalWidth) / 2f;
		int count = text.Length;
		for (int j = 0; j < count; j++)
		{
			position -= sizes[j].Width / 2f;
			float angle = (float)ShapeGeometryHelper.FindAngleAtLength(radiusX, radiusY, startAngle, sweepAngle, position);
			float cos = (float)Math.Cos(angle);
			float sin = (float)Math.Sin(angle);
			float x = centerX + radiusX * cos;
			float y = centerY - radiusY * sin;
			float tangentX = 0f - radiusX * sin;
			float tangent = (float)(Math.Atan2((0f - radiusY) * cos, tangentX) * 180.0 / Math.PI);
			GraphicsState charState = canvas.Save();
			canvas.TranslateTransform(x, y);
			canvas.RotateTransform(180f + tangent);
			canvas.DrawString(text[j].ToString(), font, brush, 0f - sizes[j].Width / 2f, 0f - sizes[j].Height);
			canvas.RestoreState(charState);
			position -= sizes[j].Width / 2f;
		}
	}

	/// <summary>
	/// Places characters on a circle where angle 0 is straight up and growing angles run clockwise,
	/// since x uses sin and y uses −cos. Each character spans width/radius radians, and the run is
	/// centred on the top. Example: radius 100 and total width 50 span −0.25 to 0.25 rad. The y
	/// position uses radius − offset while x uses the full radius.
	/// </summary>
	internal static void DrawCircleCharacters(RenderContext canvas, string text, Font font, Brush brush, PointF center, float radius, float offset, float sweepAngle, bool antiAlias)
	{
		canvas.SmoothingMode(SmoothingMode.AntiAlias);
		float totalWidth = 0f;
		SizeF[] sizes = new SizeF[text.Length];
		for (int i = 0; i < text.Length; i++)
		{
			SizeF size = DrawingUtils.MeasureTextAntiAlias(canvas, antiAlias, text[i].ToString(), font);
			sizes[i] = size;
			totalWidth += size.Width;
		}
		float angle = (0f - (totalWidth / radius)) / 2f;
		for (int j = 0; j < text.Length; j++)
		{
			float charAngle = sizes[j].Width / radius;
			float middle = angle + charAngle / 2f;
			float x = center.X + radius * (float)Math.Sin(middle);
			float y = center.Y - (radius - offset) * (float)Math.Cos(middle);
			GraphicsState charState = canvas.Save();
			canvas.TranslateTransform(x, y);
			// Each glyph is rotated by its middle angle in degrees, so it stands perpendicular to
			// the radius.
			canvas.RotateTransform(middle * 180f / (float)Math.PI);
			canvas.DrawString(text[j].ToString(), font, brush, 0f - sizes[j].Width / 2f, 0f - sizes[j].Height);
			canvas.RestoreState(charState);
			angle += charAngle;
		}
	}

	/// <summary>
	/// Arch-up, circle and button shapes default to a 180° rotation and all others to 0. The first
	/// adjust value, in DrawingML's 60000ths of a degree, replaces that default. The result is
	/// start and sweep in radians plus the rotation in degrees.
	/// </summary>
	internal static float[] ComputeArcAngles(ShapeObject shape)
	{
		float rotation = 0f;
		Aspose.Cells.Drawing.AutoShapeType shapeType = GetShapeType(shape);
		if (shapeType == Aspose.Cells.Drawing.AutoShapeType.TextArchUpCurve || shapeType == Aspose.Cells.Drawing.AutoShapeType.TextCircleCurve || shapeType == Aspose.Cells.Drawing.AutoShapeType.TextButtonCurve)
		{
			rotation = 180f;
		}
		if (shape.Shape != null && shape.Shape.ShapeAdjustValues.Count > 0)
		{
			rotation = (float)((double)shape.Shape.ShapeAdjustValues[0].GetRawValue() / 60000.0);
		}
		float startAngle = 0f;
		float sweepAngle = 0f;
		// The C# remainder keeps the sign, so a negative rotation stays in (−360, 0) here.
		rotation %= 360f;
		switch (GetShapeType(shape))
		{
		case Aspose.Cells.Drawing.AutoShapeType.TextArchUpCurve:
		case Aspose.Cells.Drawing.AutoShapeType.TextArchDownCurve:
			// Example: a rotation of 180 gives a sweep of 180° and a start of 0°, which become 0
			// and π radians.
			sweepAngle = ToClockwiseDegrees(rotation);
			startAngle = NormalizeHalfTurnDegrees(sweepAngle);
			break;
		case Aspose.Cells.Drawing.AutoShapeType.TextCircleCurve:
			if (rotation == 180f)
			{
				startAngle = -173f;
				sweepAngle = 180f;
			}
			else
			{
				sweepAngle = ToClockwiseDegrees(rotation);
				startAngle = 0f - sweepAngle;
			}
			break;
		case Aspose.Cells.Drawing.AutoShapeType.TextButtonCurve:
		{
			float limit = 180f + 20f;
			// The button sweep never uses a rotation below 200°. A rotation of 180 gives a sweep
			// of 160° and a start of 20°.
			sweepAngle = ((!(rotation > limit)) ? ToClockwiseDegrees(limit) : ToClockwiseDegrees(rotation));
			startAngle = NormalizeHalfTurnDegrees(sweepAngle);
			break;
		}
		default:
			sweepAngle = ToClockwiseDegrees(rotation);
			startAngle = NormalizeHalfTurnDegrees(sweepAngle);
			break;
		}
		startAngle = (float)(Math.PI * startAngle / 180.0);
		sweepAngle = (float)(Math.PI * sweepAngle / 180.0);
		return new float[3] { startAngle, sweepAngle, rotation };
	}

	/// <summary>
	/// Copies the list into a new array in the same order.
	/// </summary>
	internal static PointF[] ToPointArray(System.Collections.Generic.List<PointF> points)
	{
		PointF[] result = new PointF[points.Count];
		for (int index = 0; index < result.Length; index++)
		{
			result[index] = points[index];
		}
		return result;
	}

	/// <summary>
	/// For inputs in (−360, 360), such as the wrapped rotation, the result lies in [0, 360). For
	/// example, 90 becomes 270.
	/// </summary>
	public static float ToClockwiseDegrees(float degrees)
	{
		return (360f - degrees) % 360f;
	}

	public static float NormalizeDegrees(float degrees)
	{
		// The extra +360 and second remainder keep the result in [0, 360) for inputs of any sign
		// or size.
		return ((360f - degrees) % 360f + 360f) % 360f;
	}

	public static float NormalizeHalfTurnDegrees(float degrees)
	{
		// Reflects about 90°, computing 180 − degrees wrapped into [0, 360). For example, 160
		// becomes 20.
		return ((180f - degrees) % 360f + 360f) % 360f;
	}

	public static float NormalizeRadians(float radians)
	{
		double val = Math.PI * 2.0;
		// Computes 2π − radians, wrapped into [0, 2π) whatever the sign of the input.
		return (float)(((val - (double)radians) % val + val) % val);
	}

	public static float NormalizeHalfTurnRadians(float radians)
	{
		double val = Math.PI * 2.0;
		// Computes π − radians, wrapped into [0, 2π).
		return (float)(((Math.PI - (double)radians) % val + val) % val);
	}
}
