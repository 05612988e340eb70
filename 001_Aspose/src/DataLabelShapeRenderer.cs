/*
 * Draws the shape behind a chart data label: rounded boxes, ellipses, arrow callouts, wedge
 * callouts that point at a tip, and boxes with leader lines. DrawShape is the only entry point. It
 * picks a builder from the shape type in dataLabel.bvms(), then fills and strokes the returned
 * GraphicsPath with the brush and pen obtained through dataLabel.bepg(). The four leader-line
 * kinds skip that step and fill and stroke their own paths. Every builder starts from
 * DrawingUtils.CloneRectangleF(labelBounds) and takes its geometry from the value list bvmt(), but
 * only when that list has the count DataLabels.ccgd gives for the shape; otherwise it uses
 * built-in defaults. The wedge and leader kinds can also take their tip from the point
 * dataLabel.bepe.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

/// <summary>
/// The three fields are set once in the constructor and are only read afterwards. Builders that
/// move or inflate the rectangle change a local, never labelBounds.
/// </summary>
internal sealed class DataLabelShapeRenderer
{
	/// <summary>
	/// Receives every drawing call. DrawShape changes its smoothing mode only between Save and
	/// RestoreState.
	/// </summary>
	private RenderContext renderContext;

	/// <summary>
	/// Supplies the shape type (bvms), the value list (bvmt), the optional tip point (bepe) and,
	/// through bepg(), the brush and pen sources. These are read on every DrawShape call.
	/// </summary>
	private DataLabel3 dataLabel;

	/// <summary>
	/// The label rectangle that all geometry is measured from, in the same coordinates the render
	/// context draws in.
	/// </summary>
	private System.Drawing.RectangleF labelBounds;

	/// <summary>
	/// Values are stored without checks, so a null label or context fails only when DrawShape first
	/// uses it.
	/// </summary>
	internal DataLabelShapeRenderer(RenderContext context, DataLabel3 label, System.Drawing.RectangleF bounds)
	{
		renderContext = context;
		dataLabel = label;
		labelBounds = bounds;
	}

	internal void DrawShape()
	{
		// Stays null for shape types that have no closed-shape builder below, which skips the
		// shared fill and stroke.
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = null;
		// The first switch only builds a path and does not draw. Types matched by neither switch
		// draw nothing.
		DataLabelShapeType dataLabelShapeType = dataLabel.bvms();
		switch (dataLabelShapeType)
		{
		case DataLabelShapeType.RoundRect:
			graphicsPath = CreateRoundRectPath();
			break;
		case DataLabelShapeType.Ellipse:
			graphicsPath = CreateEllipsePath();
			break;
		case DataLabelShapeType.RightArrowCallout:
			graphicsPath = CreateRightArrowCalloutPath();
			break;
		case DataLabelShapeType.DownArrowCallout:
			graphicsPath = CreateDownArrowCalloutPath();
			break;
		case DataLabelShapeType.LeftArrowCallout:
			graphicsPath = CreateLeftArrowCalloutPath();
			break;
		case DataLabelShapeType.UpArrowCallout:
			graphicsPath = CreateUpArrowCalloutPath();
			break;
		case DataLabelShapeType.WedgeRectCallout:
			graphicsPath = CreateWedgeRectCalloutPath();
			break;
		case DataLabelShapeType.WedgeRoundRectCallout:
			graphicsPath = CreateWedgeRoundRectCalloutPath();
			break;
		case DataLabelShapeType.WedgeEllipseCallout:
			graphicsPath = CreateWedgeEllipseCalloutPath();
			break;
		}
		// Saving before the smoothing change lets RestoreState at the end hand back the caller's
		// settings. The leader-line draws in the second switch also run anti-aliased because they
		// happen before that restore.
		System.Drawing.Drawing2D.GraphicsState graphicsState = renderContext.Save();
		renderContext.SmoothingMode(SmoothingMode.AntiAlias);
		// Null here when the type is not one of the nine listed above, or when the wedge-ellipse
		// geometry produced no path.
		if (graphicsPath != null)
		{
			// The fill goes first so the outline drawn next sits on top of it. Both the brush and
			// the pen factories are handed the finished path.
			Brush brush = dataLabel.bepg().aebr().bxdw(graphicsPath);
			renderContext.FillPath(brush, graphicsPath);
			LinePen pen = dataLabel.bepg().aebs().axff(graphicsPath);
			renderContext.DrawPath(pen, graphicsPath);
			// The path is created by a builder and disposed here. The brush and pen are not
			// disposed in this method.
			graphicsPath.Dispose();
		}
		// The four leader-line kinds build no path in the first switch; each of their methods
		// fills its box and strokes its own lines.
		dataLabelShapeType = dataLabel.bvms();
		switch (dataLabelShapeType)
		{
		case DataLabelShapeType.LineCallout:
			DrawLineCallout();
			break;
		case DataLabelShapeType.BentLineCallout:
			DrawBentLineCallout();
			break;
		case DataLabelShapeType.LineWithAccentBarCallout:
			DrawLineWithAccentBarCallout();
			break;
		case DataLabelShapeType.BentLineWithAccentBarCallout:
			DrawBentLineWithAccentBarCallout();
			break;
		}
		// Must run on every path through the method. Nothing between Save and here is wrapped in
		// try/finally, so an exception in a builder skips the restore.
		renderContext.RestoreState(graphicsState);
	}

	/// <summary>
	/// Builds a rounded box around the label enlarged by InflateToEllipseBounds, so it is √2 times
	/// the label size. Example: a 100×40 label becomes about 141.42×56.57, and with the default
	/// factor of 0.2 the corner radius is 56.57 × 0.2 ≈ 11.31.
	/// </summary>
	private System.Drawing.Drawing2D.GraphicsPath CreateRoundRectPath()
	{
		System.Drawing.RectangleF rectangleF = DrawingUtils.CloneRectangleF(labelBounds);
		rectangleF = InflateToEllipseBounds(rectangleF);
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		float num;
		// The same test appears in every builder. Entries of bvmt() are used only when their count
		// equals what DataLabels.ccgd reports for this shape type; any other count falls back to
		// the hard-coded defaults in the else branch.
		if (dataLabel.bvmt().Count == DataLabels.ccgd(dataLabel.bvms()))
		{
			// The corner radius is the shorter side times the first value, so a value of 0.5 makes
			// the corner diameter equal to the shorter side.
			num = Math.Min(rectangleF.Width, rectangleF.Height) * Convert.ToSingle(dataLabel.bvmt()[0].Value);
		}
		else
		{
			num = Math.Min(rectangleF.Width, rectangleF.Height) * 0.2f;
		}
		// A zero or negative radius gives square corners instead of degenerate arcs.
		if (num <= 0f)
		{
			graphicsPath.AddRectangle(rectangleF);
		}
		else
		{
			// num2 is the corner diameter, because AddArc takes the bounding square of the circle.
			// The four quarter arcs run clockwise on screen: top-left (180°–270°), top-right,
			// bottom-right, bottom-left. GraphicsPath joins consecutive arcs in one figure with
			// straight lines, and those lines form the box edges.
			float num2 = num * 2f;
			System.Drawing.SizeF size = new System.Drawing.SizeF(num2, num2);
			System.Drawing.RectangleF rect = new System.Drawing.RectangleF(rectangleF.Location, size);
			graphicsPath.AddArc(rect, 180f, 90f);
			rect.X = rectangleF.Right - num2;
			graphicsPath.AddArc(rect, 270f, 90f);
			rect.Y = rectangleF.Bottom - num2;
			graphicsPath.AddArc(rect, 0f, 90f);
			rect.X = rectangleF.Left;
			graphicsPath.AddArc(rect, 90f, 90f);
		}
		// Closing adds the left edge from the end of the bottom-left arc back to the start of the
		// first arc.
		graphicsPath.CloseFigure();
		return graphicsPath;
	}

	/// <summary>
	/// Because of InflateToEllipseBounds, the ellipse passes through the four corners of the label
	/// rectangle instead of being inscribed in it.
	/// </summary>
	private System.Drawing.Drawing2D.GraphicsPath CreateEllipsePath()
	{
		System.Drawing.RectangleF rectangleF = DrawingUtils.CloneRectangleF(labelBounds);
		rectangleF = InflateToEllipseBounds(rectangleF);
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		graphicsPath.AddEllipse(rectangleF);
		return graphicsPath;
	}

	/// <summary>
	/// Builds a box with an arrow pointing right. num is the total length from the box's left edge
	/// to the tip. num5 = num × k equals the original width again, so the box keeps the label's
	/// width and the arrow lies entirely to the right of it.
	/// </summary>
	private System.Drawing.Drawing2D.GraphicsPath CreateRightArrowCalloutPath()
	{
		System.Drawing.RectangleF rectangleF = DrawingUtils.CloneRectangleF(labelBounds);
		float x = rectangleF.X;
		float y = rectangleF.Y;
		float num = 0f;
		float height = rectangleF.Height;
		float num2 = 0f;
		float num3 = 0f;
		float num4 = 0f;
		float num5 = 0f;
		float width = rectangleF.Width;
		float num6 = 0f;
		float num7 = 0f;
		float num8 = 0f;
		// Value 3 sets the box's share of the total length. Values 0, 1 and 2 scale the shaft
		// thickness, the half-height of the head and the head length. All three are measured
		// against the smaller of the total length and the height.
		if (dataLabel.bvmt().Count == DataLabels.ccgd(dataLabel.bvms()))
		{
			num = width / Convert.ToSingle(dataLabel.bvmt()[3].Value);
			float num9 = Math.Min(num, height);
			num2 = num9 * Convert.ToSingle(dataLabel.bvmt()[0].Value);
			num3 = num9 * Convert.ToSingle(dataLabel.bvmt()[1].Value);
			num4 = num9 * Convert.ToSingle(dataLabel.bvmt()[2].Value);
			num5 = num * Convert.ToSingle(dataLabel.bvmt()[3].Value);
		}
		else
		{
			// Default example: width 64.616 and height 40 give num = 100 and num10 = 40. Shaft
			// thickness, head half-height and head length are then all 10.
			num = width / 0.64616f;
			float num10 = Math.Min(num, height);
			num2 = num10 * 0.25f;
			num3 = num10 * 0.25f;
			num4 = num10 * 0.25f;
			num5 = num * 0.64616f;
		}
		// Continuing the example: num6 = 100 − 10 = 90 is the x of the head base, num7 = 20 − 10 =
		// 10 is the y of the upper wing, and num8 = 20 − 5 = 15 is the y of the shaft's top edge.
		width = num5;
		num6 = num - num4;
		num7 = height / 2f - num3;
		num8 = height / 2f - num2 / 2f;
		// The points run clockwise from the box's top-left corner. They go along the top, down to
		// the shaft at the box's right edge, out to the head base, up to the upper wing, to the
		// tip at (x + num, mid-height), and then mirror back down to the bottom-left; AddPolygon
		// closes the left side.
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		System.Drawing.PointF[] pts = new System.Drawing.PointF[11]
		{
			new System.Drawing.PointF(x, y),
			new System.Drawing.PointF(x + width, y),
			new System.Drawing.PointF(x + width, y + num8),
			new System.Drawing.PointF(x + num6, y + num8),
			new System.Drawing.PointF(x + num6, y + num7),
			new System.Drawing.PointF(x + num, y + height / 2f),
			new System.Drawing.PointF(x + num6, y + height - num7),
			new System.Drawing.PointF(x + num6, y + height - num8),
			new System.Drawing.PointF(x + width, y + height - num8),
			new System.Drawing.PointF(x + width, y + height),
			new System.Drawing.PointF(x, y + height)
		};
		graphicsPath.AddPolygon(pts);
		return graphicsPath;
	}

	/// <summary>
	/// The same construction as the right arrow with the axes swapped: the box keeps the label's
	/// height and the head hangs below it. The default ratio is 0.66019. Example: height 66.019 and
	/// width 40 give num = 100 and the tip at (x + 20, y + 100).
	/// </summary>
	private System.Drawing.Drawing2D.GraphicsPath CreateDownArrowCalloutPath()
	{
		System.Drawing.RectangleF rectangleF = DrawingUtils.CloneRectangleF(labelBounds);
		float x = rectangleF.X;
		float y = rectangleF.Y;
		float width = rectangleF.Width;
		float num = 0f;
		float num2 = 0f;
		float num3 = 0f;
		float num4 = 0f;
		float num5 = 0f;
		float num6 = 0f;
		float num7 = 0f;
		float height = rectangleF.Height;
		float num8 = 0f;
		// Value 3 divides the height to get the total length num. Values 0–2 give shaft thickness,
		// head half-width and head length, scaled by the smaller of the width and num.
		if (dataLabel.bvmt().Count == DataLabels.ccgd(dataLabel.bvms()))
		{
			num = height / Convert.ToSingle(dataLabel.bvmt()[3].Value);
			float num9 = Math.Min(width, num);
			num2 = num9 * Convert.ToSingle(dataLabel.bvmt()[0].Value);
			num3 = num9 * Convert.ToSingle(dataLabel.bvmt()[1].Value);
			num4 = num9 * Convert.ToSingle(dataLabel.bvmt()[2].Value);
			num5 = num * Convert.ToSingle(dataLabel.bvmt()[3].Value);
		}
		else
		{
			num = height / 0.66019f;
			float num10 = Math.Min(width, num);
			num2 = num10 * 0.25f;
			num3 = num10 * 0.25f;
			num4 = num10 * 0.25f;
			num5 = num * 0.66019f;
		}
		// With the default example: num8 = 90 is the y of the head base, num7 = 20 − 10 = 10 is
		// the x of the left wing, and num6 = 20 − 5 = 15 is the x of the shaft's left edge.
		height = num5;
		num8 = num - num4;
		num7 = width / 2f - num3;
		num6 = width / 2f - num2 / 2f;
		// The points start at the top-left and go down the left side, around the shaft and head
		// with the tip at (x + width/2, y + num), and up the right side. AddPolygon closes along
		// the top edge.
		System.Drawing.PointF[] pts = new System.Drawing.PointF[11]
		{
			new System.Drawing.PointF(x, y),
			new System.Drawing.PointF(x, y + height),
			new System.Drawing.PointF(x + num6, y + height),
			new System.Drawing.PointF(x + num6, y + num8),
			new System.Drawing.PointF(x + num7, y + num8),
			new System.Drawing.PointF(x + width / 2f, y + num),
			new System.Drawing.PointF(x + width - num7, y + num8),
			new System.Drawing.PointF(x + width - num6, y + num8),
			new System.Drawing.PointF(x + width - num6, y + height),
			new System.Drawing.PointF(x + width, y + height),
			new System.Drawing.PointF(x + width, y)
		};
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		graphicsPath.AddPolygon(pts);
		return graphicsPath;
	}

	/// <summary>
	/// Builds a box with an arrow pointing left. The lengths match the right arrow (default ratio
	/// 0.64616), but the origin is moved left so that the head sticks out beyond the label's left
	/// edge.
	/// </summary>
	private System.Drawing.Drawing2D.GraphicsPath CreateLeftArrowCalloutPath()
	{
		System.Drawing.RectangleF rectangleF = DrawingUtils.CloneRectangleF(labelBounds);
		float x = rectangleF.X;
		float y = rectangleF.Y;
		float num = 0f;
		float height = rectangleF.Height;
		float num2 = 0f;
		float num3 = 0f;
		float num4 = 0f;
		float num5 = 0f;
		float width = rectangleF.Width;
		float num6 = 0f;
		float num7 = 0f;
		if (dataLabel.bvmt().Count == DataLabels.ccgd(dataLabel.bvms()))
		{
			num = width / Convert.ToSingle(dataLabel.bvmt()[3].Value);
			float num9 = Math.Min(num, height);
			num2 = num9 * Convert.ToSingle(dataLabel.bvmt()[0].Value);
			num3 = num9 * Convert.ToSingle(dataLabel.bvmt()[1].Value);
			num4 = num9 * Convert.ToSingle(dataLabel.bvmt()[2].Value);
			num5 = num * Convert.ToSingle(dataLabel.bvmt()[3].Value);
		}
		else
		{
			num = width / 0.64616f;
			float num10 = Math.Min(num, height);
			num2 = num10 * 0.25f;
			num3 = num10 * 0.25f;
			num4 = num10 * 0.25f;
			num5 = num * 0.64616f;
		}
		// x moves left by the part of the total length that is not box. Example: width 64.616
		// gives num = 100, so x shifts by 35.384 and the box, spanning x + num − width to x + num,
		// stays exactly where the label was.
		x -= num - width;
		width = num5;
		// num6 is the offset of the head wings from the top and bottom edges, and num7 is the
		// offset of the shaft edges, both taken from the height.
		num6 = height / 2f - num3;
		num7 = height / 2f - num2 / 2f;
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		// Clockwise from the box's top-left: top edge, right side, bottom edge, back to the box's
		// left edge at shaft height, out to the head base at x + num4, the lower wing, the tip at
		// (x, mid-height), and then mirrored back up.
		System.Drawing.PointF[] pts = new System.Drawing.PointF[11]
		{
			new System.Drawing.PointF(x + num - width, y),
			new System.Drawing.PointF(x + num, y),
			new System.Drawing.PointF(x + num, y + height),
			new System.Drawing.PointF(x + num - width, y + height),
			new System.Drawing.PointF(x + num - width, y + height - num7),
			new System.Drawing.PointF(x + num4, y + height - num7),
			new System.Drawing.PointF(x + num4, y + height - num6),
			new System.Drawing.PointF(x, y + height / 2f),
			new System.Drawing.PointF(x + num4, y + num6),
			new System.Drawing.PointF(x + num4, y + num7),
			new System.Drawing.PointF(x + num - width, y + num7)
		};
		graphicsPath.AddPolygon(pts);
		return graphicsPath;
	}

	/// <summary>
	/// The up-arrow counterpart of the left arrow. The lengths use the vertical ratio 0.66019, and
	/// y moves up so that the box stays on the label and the head rises above it.
	/// </summary>
	private System.Drawing.Drawing2D.GraphicsPath CreateUpArrowCalloutPath()
	{
		System.Drawing.RectangleF rectangleF = DrawingUtils.CloneRectangleF(labelBounds);
		float x = rectangleF.X;
		float y = rectangleF.Y;
		float width = rectangleF.Width;
		float num = 0f;
		float num2 = 0f;
		float num3 = 0f;
		float num4 = 0f;
		float height = rectangleF.Height;
		float num5 = 0f;
		float num6 = 0f;
		float num7 = 0f;
		if (dataLabel.bvmt().Count == DataLabels.ccgd(dataLabel.bvms()))
		{
			num = height / Convert.ToSingle(dataLabel.bvmt()[3].Value);
			float num8 = Math.Min(width, num);
			num2 = num8 * Convert.ToSingle(dataLabel.bvmt()[0].Value);
			num3 = num8 * Convert.ToSingle(dataLabel.bvmt()[1].Value);
			num4 = num8 * Convert.ToSingle(dataLabel.bvmt()[2].Value);
			num5 = num * Convert.ToSingle(dataLabel.bvmt()[3].Value);
		}
		else
		{
			num = height / 0.66019f;
			float num9 = Math.Min(width, num);
			num2 = num9 * 0.25f;
			num3 = num9 * 0.25f;
			num4 = num9 * 0.25f;
			num5 = num * 0.66019f;
		}
		// Example: height 66.019 gives num = 100. y moves up by 33.981, so the box spans y + num −
		// height to y + num, which is the original label rectangle.
		y -= num - height;
		height = num5;
		num7 = width / 2f - num3;
		num6 = width / 2f - num2 / 2f;
		// Starting at the box's top-left, the points go along the top to the shaft, up to the head
		// base at y + num4, out to the left wing, to the tip at (x + width/2, y), and back down
		// the right side. They finish at the bottom-right and bottom-left corners; AddPolygon
		// closes the left edge.
		System.Drawing.PointF[] pts = new System.Drawing.PointF[11]
		{
			new System.Drawing.PointF(x, y + num - height),
			new System.Drawing.PointF(x + num6, y + num - height),
			new System.Drawing.PointF(x + num6, y + num4),
			new System.Drawing.PointF(x + num7, y + num4),
			new System.Drawing.PointF(x + width / 2f, y),
			new System.Drawing.PointF(x + width - num7, y + num4),
			new System.Drawing.PointF(x + width - num6, y + num4),
			new System.Drawing.PointF(x + width - num6, y + num - height),
			new System.Drawing.PointF(x + width, y + num - height),
			new System.Drawing.PointF(x + width, y + num),
			new System.Drawing.PointF(x, y + num)
		};
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		graphicsPath.AddPolygon(pts);
		return graphicsPath;
	}

	/// <summary>
	/// Builds a rectangle with a triangular wedge pointing at a tip. The wedge's base sits on
	/// whichever edge faces the tip, and the tip may lie outside the label. The result is a single
	/// closed polygon of seven points, unless the tip lies inside the box, in which case it is a
	/// plain rectangle.
	/// </summary>
	private System.Drawing.Drawing2D.GraphicsPath CreateWedgeRectCalloutPath()
	{
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		float num = 0f;
		float num2 = 0f;
		float num3 = 0f;
		float num4 = 0f;
		System.Drawing.PointF[] pts = new System.Drawing.PointF[7];
		System.Drawing.RectangleF rectangleF = DrawingUtils.CloneRectangleF(labelBounds);
		// empty is the centre of the label, which every tip offset is measured from.
		System.Drawing.PointF empty = System.Drawing.PointF.Empty;
		empty.X = rectangleF.X + rectangleF.Width / 2f;
		empty.Y = rectangleF.Y + rectangleF.Height / 2f;
		// The tip defaults to dataLabel.bepe and is replaced below when the value list is used.
		System.Drawing.PointF empty2 = dataLabel.bepe;
		if (dataLabel.bvmt().Count == DataLabels.ccgd(dataLabel.bvms()))
		{
			// num3 and num4 are the tip offsets from the centre, as fractions of the width and
			// height. num and num2 are the horizontal and vertical extents of box plus tip,
			// measured from the box edge farthest from the tip: half the size plus the absolute
			// offset.
			num3 = Convert.ToSingle(dataLabel.bvmt()[0].Value);
			num4 = Convert.ToSingle(dataLabel.bvmt()[1].Value);
			num = rectangleF.Width / 2f + rectangleF.Width * Math.Abs(num3);
			num2 = rectangleF.Height / 2f + rectangleF.Height * Math.Abs(num4);
			empty2.X = empty.X + rectangleF.Width * num3;
			empty2.Y = empty.Y + rectangleF.Height * num4;
			// When the tip is left of or above the box, the rectangle's origin moves to the tip.
			// X/Y then mark the top-left of the combined extent while Width/Height stay the
			// label's, and the later branches re-offset the box by num − Width or num2 − Height.
			if (empty2.X < rectangleF.X)
			{
				rectangleF.X = empty2.X;
			}
			if (empty2.Y < rectangleF.Y)
			{
				rectangleF.Y = empty2.Y;
			}
		}
		else
		{
			// Default tip: directly below the centre by 1.6 heights, so num2 = 2.1 × height.
			num3 = 0f;
			num4 = 1.6f;
			num = rectangleF.Width / 2f + rectangleF.Width * Math.Abs(num3);
			num2 = rectangleF.Height / 2f + rectangleF.Height * Math.Abs(num4);
			// A non-empty bepe overrides the default. The extents come from its distance to the
			// centre, and the fractional offsets are rebuilt from them.
			if (!empty2.IsEmpty)
			{
				num = rectangleF.Width / 2f + Math.Abs(empty2.X - empty.X);
				num2 = rectangleF.Height / 2f + Math.Abs(empty2.Y - empty.Y);
				num3 = (num - rectangleF.Width / 2f) / rectangleF.Width;
				// The tip counts as left only when it is more than 0.2 left of centre-plus-0.2,
				// and as above only with a 0.5 margin. A tip within these margins keeps a positive
				// sign.
				if (empty2.X < empty.X + 0.2f)
				{
					num3 = 0f - num3;
				}
				num4 = (num2 - rectangleF.Height / 2f) / rectangleF.Height;
				if (empty2.Y < empty.Y + 0.5f)
				{
					num4 = 0f - num4;
				}
				if (empty2.X < rectangleF.X)
				{
					rectangleF.X = empty2.X;
				}
				if (empty2.Y < rectangleF.Y)
				{
					rectangleF.Y = empty2.Y;
				}
			}
		}
		// Both extents within the box size means the tip is horizontally and vertically inside the
		// label's span, so no wedge is drawn.
		if (num <= rectangleF.Width && num2 <= rectangleF.Height)
		{
			graphicsPath.AddRectangle(rectangleF);
			return graphicsPath;
		}
		// num5 is the angle, in degrees, between the box's diagonal and the vertical. The sector
		// bounds 90 ± num5 and 270 ± num5 below use it to decide which edge, and which part of
		// that edge, faces the tip.
		float num5 = (float)(Math.Atan((double)(rectangleF.Width / rectangleF.Height)) * 180.0 / Math.PI);
		float num6 = 0f;
		// num6 is the tip direction in degrees. Because screen y grows downward, 0–90 is
		// right-and-below, 90–180 left-and-below, 180–270 left-and-above and 270–360
		// right-and-above. Example: 100×40 with the default tip gives num = 50 and num2 = 84, so
		// num6 = 180 − atan(84/50) ≈ 120.8, and num5 = atan(100/40) ≈ 68.2.
		if (num3 > 0f && num4 > 0f)
		{
			num6 = (float)(Math.Atan((double)(num2 / num)) * 180.0 / Math.PI);
		}
		else if (num3 <= 0f && num4 > 0f)
		{
			num6 = 180f - (float)(Math.Atan((double)(num2 / num)) * 180.0 / Math.PI);
		}
		else if (num3 < 0f && num4 <= 0f)
		{
			num6 = 180f + (float)(Math.Atan((double)(num2 / num)) * 180.0 / Math.PI);
		}
		else
		{
			num6 = 360f - (float)(Math.Atan((double)(num2 / num)) * 180.0 / Math.PI);
		}
		// Right edge, lower part: the wedge base spans 58%–83% of the height on the right edge.
		// Each branch lists the tip first and then walks round the box so that AddPolygon joins
		// the last base point back to the tip.
		if (num6 >= 0f && num6 <= 90f - num5)
		{
			pts[0] = new System.Drawing.PointF(rectangleF.X + num, rectangleF.Y + num2);
			pts[1] = new System.Drawing.PointF(rectangleF.X + rectangleF.Width, rectangleF.Y + rectangleF.Height * 0.83f);
			pts[2] = new System.Drawing.PointF(rectangleF.X + rectangleF.Width, rectangleF.Y + rectangleF.Height);
			pts[3] = new System.Drawing.PointF(rectangleF.X, rectangleF.Y + rectangleF.Height);
			pts[4] = new System.Drawing.PointF(rectangleF.X, rectangleF.Y);
			pts[5] = new System.Drawing.PointF(rectangleF.X + rectangleF.Width, rectangleF.Y);
			pts[6] = new System.Drawing.PointF(rectangleF.X + rectangleF.Width, rectangleF.Y + rectangleF.Height * 0.58f);
		}
		else if (num6 >= 90f - num5 && num6 <= 90f)
		{
			// Bottom edge, right part: the base spans 58%–83% of the width, for tips steeply below
			// and to the right.
			pts[0] = new System.Drawing.PointF(rectangleF.X + num, rectangleF.Y + num2);
			pts[1] = new System.Drawing.PointF(rectangleF.X + rectangleF.Width * 0.58f, rectangleF.Y + rectangleF.Height);
			pts[2] = new System.Drawing.PointF(rectangleF.X, rectangleF.Y + rectangleF.Height);
			pts[3] = new System.Drawing.PointF(rectangleF.X, rectangleF.Y);
			pts[4] = new System.Drawing.PointF(rectangleF.X + rectangleF.Width, rectangleF.Y);
			pts[5] = new System.Drawing.PointF(rectangleF.X + rectangleF.Width, rectangleF.Y + rectangleF.Height);
			pts[6] = new System.Drawing.PointF(rectangleF.X + rectangleF.Width * 0.83f, rectangleF.Y + rectangleF.Height);
		}
		else if (num6 > 90f && num6 <= 90f + num5)
		{
			// Bottom edge, left part, with the base at 17%–42% of the width. Continuing the
			// example, 120.8 falls in (90, 158.2] and num = 50 ≤ 100, so the else branch puts the
			// tip at (X + 50, Y + 84), straight below the centre.
			if (num > rectangleF.Width)
			{
				// The tip lies left of the box, so num7 is how far right the box sits from the
				// moved origin.
				float num7 = num - rectangleF.Width;
				pts[0] = new System.Drawing.PointF(rectangleF.X, num2 + rectangleF.Y);
				pts[1] = new System.Drawing.PointF(num7 + 0.17f * rectangleF.Width + rectangleF.X, rectangleF.Height + rectangleF.Y);
				pts[2] = new System.Drawing.PointF(num7 + rectangleF.X, rectangleF.Height + rectangleF.Y);
				pts[3] = new System.Drawing.PointF(num7 + rectangleF.X, rectangleF.Y);
				pts[4] = new System.Drawing.PointF(num + rectangleF.X, rectangleF.Y);
				pts[5] = new System.Drawing.PointF(num + rectangleF.X, rectangleF.Height + rectangleF.Y);
				pts[6] = new System.Drawing.PointF(num7 + 0.42f * rectangleF.Width + rectangleF.X, rectangleF.Height + rectangleF.Y);
			}
			else
			{
				pts[0] = new System.Drawing.PointF(rectangleF.X + rectangleF.Width - num, num2 + rectangleF.Y);
				pts[1] = new System.Drawing.PointF(0.17f * rectangleF.Width + rectangleF.X, rectangleF.Height + rectangleF.Y);
				pts[2] = new System.Drawing.PointF(rectangleF.X, rectangleF.Height + rectangleF.Y);
				pts[3] = new System.Drawing.PointF(rectangleF.X, rectangleF.Y);
				pts[4] = new System.Drawing.PointF(rectangleF.Width + rectangleF.X, rectangleF.Y);
				pts[5] = new System.Drawing.PointF(rectangleF.Width + rectangleF.X, rectangleF.Height + rectangleF.Y);
				pts[6] = new System.Drawing.PointF(0.42f * rectangleF.Width + rectangleF.X, rectangleF.Height + rectangleF.Y);
			}
		}
		else if (num6 >= 90f + num5 && num6 <= 180f)
		{
			// Left edge, lower part: the base spans 58%–83% of the height. The tip lies left of
			// the box, which sits num8 to the right of it.
			float num8 = num - rectangleF.Width;
			pts[0] = new System.Drawing.PointF(rectangleF.X, num2 + rectangleF.Y);
			pts[1] = new System.Drawing.PointF(num8 + rectangleF.X, rectangleF.Height * 0.58f + rectangleF.Y);
			pts[2] = new System.Drawing.PointF(num8 + rectangleF.X, rectangleF.Y);
			pts[3] = new System.Drawing.PointF(num + rectangleF.X, rectangleF.Y);
			pts[4] = new System.Drawing.PointF(num + rectangleF.X, rectangleF.Y + rectangleF.Height);
			pts[5] = new System.Drawing.PointF(num8 + rectangleF.X, rectangleF.Height + rectangleF.Y);
			pts[6] = new System.Drawing.PointF(num8 + rectangleF.X, rectangleF.Height * 0.83f + rectangleF.Y);
		}
		else if (num6 > 180f && num6 <= 180f + (90f - num5))
		{
			// Left edge, upper part: the base spans 17%–42% of the height. When the tip also lies
			// above the box, the box is offset down by num10 as well and the tip is the origin
			// itself.
			if (num2 > rectangleF.Height)
			{
				float num9 = num - rectangleF.Width;
				float num10 = num2 - rectangleF.Height;
				pts[0] = new System.Drawing.PointF(rectangleF.X, rectangleF.Y);
				pts[1] = new System.Drawing.PointF(num9 + rectangleF.X, rectangleF.Height * 0.17f + num10 + rectangleF.Y);
				pts[2] = new System.Drawing.PointF(num9 + rectangleF.X, num10 + rectangleF.Y);
				pts[3] = new System.Drawing.PointF(num + rectangleF.X, num10 + rectangleF.Y);
				pts[4] = new System.Drawing.PointF(num + rectangleF.X, rectangleF.Y + num2);
				pts[5] = new System.Drawing.PointF(num9 + rectangleF.X, num2 + rectangleF.Y);
				pts[6] = new System.Drawing.PointF(num9 + rectangleF.X, rectangleF.Height * 0.42f + num10 + rectangleF.Y);
			}
			else
			{
				float num11 = num - rectangleF.Width;
				pts[0] = new System.Drawing.PointF(rectangleF.X, rectangleF.Height - num2 + rectangleF.Y);
				pts[1] = new System.Drawing.PointF(num11 + rectangleF.X, rectangleF.Height * 0.17f + rectangleF.Y);
				pts[2] = new System.Drawing.PointF(num11 + rectangleF.X, rectangleF.Y);
				pts[3] = new System.Drawing.PointF(num + rectangleF.X, rectangleF.Y);
				pts[4] = new System.Drawing.PointF(num + rectangleF.X, rectangleF.Y + rectangleF.Height);
				pts[5] = new System.Drawing.PointF(num11 + rectangleF.X, rectangleF.Height + rectangleF.Y);
				pts[6] = new System.Drawing.PointF(num11 + rectangleF.X, rectangleF.Height * 0.42f + rectangleF.Y);
			}
		}
		else if (num6 >= 180f + (90f - num5) && num6 <= 270f)
		{
			// Top edge, left part: the base spans 17%–42% of the width. The box is offset down by
			// num13 (and right by num12 when the tip is left of it).
			if (num > rectangleF.Width)
			{
				float num12 = num - rectangleF.Width;
				float num13 = num2 - rectangleF.Height;
				pts[0] = new System.Drawing.PointF(rectangleF.X, rectangleF.Y);
				pts[1] = new System.Drawing.PointF(num12 + 0.42f * rectangleF.Width + rectangleF.X, num13 + rectangleF.Y);
				pts[2] = new System.Drawing.PointF(num + rectangleF.X, num13 + rectangleF.Y);
				pts[3] = new System.Drawing.PointF(num + rectangleF.X, num2 + rectangleF.Y);
				pts[4] = new System.Drawing.PointF(num12 + rectangleF.X, rectangleF.Y + num2);
				pts[5] = new System.Drawing.PointF(num12 + rectangleF.X, num13 + rectangleF.Y);
				pts[6] = new System.Drawing.PointF(num12 + 0.17f * rectangleF.Width + rectangleF.X, num13 + rectangleF.Y);
			}
			else
			{
				float num14 = num2 - rectangleF.Height;
				pts[0] = new System.Drawing.PointF(rectangleF.X + rectangleF.Width - num, rectangleF.Y);
				pts[1] = new System.Drawing.PointF(0.42f * rectangleF.Width + rectangleF.X, num14 + rectangleF.Y);
				pts[2] = new System.Drawing.PointF(rectangleF.Width + rectangleF.X, num14 + rectangleF.Y);
				pts[3] = new System.Drawing.PointF(rectangleF.Width + rectangleF.X, num2 + rectangleF.Y);
				pts[4] = new System.Drawing.PointF(rectangleF.X, rectangleF.Y + num2);
				pts[5] = new System.Drawing.PointF(rectangleF.X, num14 + rectangleF.Y);
				pts[6] = new System.Drawing.PointF(rectangleF.Width * 0.17f + rectangleF.X, num14 + rectangleF.Y);
			}
		}
		else if (num6 > 270f && num6 <= 270f + num5)
		{
			// Top edge, right part: the base spans 58%–83% of the width, with the box offset down
			// by num15.
			float num15 = num2 - rectangleF.Height;
			pts[0] = new System.Drawing.PointF(rectangleF.X + num, rectangleF.Y);
			pts[1] = new System.Drawing.PointF(0.83f * rectangleF.Width + rectangleF.X, num15 + rectangleF.Y);
			pts[2] = new System.Drawing.PointF(rectangleF.Width + rectangleF.X, num15 + rectangleF.Y);
			pts[3] = new System.Drawing.PointF(rectangleF.Width + rectangleF.X, num2 + rectangleF.Y);
			pts[4] = new System.Drawing.PointF(rectangleF.X, rectangleF.Y + num2);
			pts[5] = new System.Drawing.PointF(rectangleF.X, num15 + rectangleF.Y);
			pts[6] = new System.Drawing.PointF(0.58f * rectangleF.Width + rectangleF.X, num15 + rectangleF.Y);
		}
		else if (num6 >= 270f + num5 && num6 <= 360f)
		{
			// Right edge, upper part: the base spans 17%–42% of the height. The box moves down by
			// num16 only when the tip is above it.
			if (num2 > rectangleF.Height)
			{
				float num16 = num2 - rectangleF.Height;
				pts[0] = new System.Drawing.PointF(rectangleF.X + num, rectangleF.Y);
				pts[1] = new System.Drawing.PointF(rectangleF.Width + rectangleF.X, 0.42f * rectangleF.Height + num16 + rectangleF.Y);
				pts[2] = new System.Drawing.PointF(rectangleF.Width + rectangleF.X, num2 + rectangleF.Y);
				pts[3] = new System.Drawing.PointF(rectangleF.X, num2 + rectangleF.Y);
				pts[4] = new System.Drawing.PointF(rectangleF.X, rectangleF.Y + num16);
				pts[5] = new System.Drawing.PointF(rectangleF.Width + rectangleF.X, num16 + rectangleF.Y);
				pts[6] = new System.Drawing.PointF(rectangleF.Width + rectangleF.X, num16 + rectangleF.Height * 0.17f + rectangleF.Y);
			}
			else
			{
				pts[0] = new System.Drawing.PointF(rectangleF.X + num, rectangleF.Y + rectangleF.Height - num2);
				pts[1] = new System.Drawing.PointF(rectangleF.Width + rectangleF.X, 0.42f * rectangleF.Height + rectangleF.Y);
				pts[2] = new System.Drawing.PointF(rectangleF.Width + rectangleF.X, rectangleF.Height + rectangleF.Y);
				pts[3] = new System.Drawing.PointF(rectangleF.X, rectangleF.Height + rectangleF.Y);
				pts[4] = new System.Drawing.PointF(rectangleF.X, rectangleF.Y);
				pts[5] = new System.Drawing.PointF(rectangleF.Width + rectangleF.X, rectangleF.Y);
				pts[6] = new System.Drawing.PointF(rectangleF.Width + rectangleF.X, rectangleF.Height * 0.17f + rectangleF.Y);
			}
		}
		// The polygon closes from the last wedge base point back to the tip.
		graphicsPath.AddPolygon(pts);
		graphicsPath.CloseFigure();
		return graphicsPath;
	}

	/// <summary>
	/// A rounded counterpart of the wedge rectangle, built on the label inflated by
	/// InflateToEllipseBounds. The tip handling matches CreateWedgeRectCalloutPath, but the sign
	/// tests compare directly against the centre with no margin. The corners are quarter arcs, and
	/// the wedge's two sides are spliced between the arcs on the edge that faces the tip.
	/// </summary>
	private System.Drawing.Drawing2D.GraphicsPath CreateWedgeRoundRectCalloutPath()
	{
		System.Drawing.RectangleF rectangleF = DrawingUtils.CloneRectangleF(labelBounds);
		rectangleF = InflateToEllipseBounds(rectangleF);
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		float num = 0f;
		float num2 = 0f;
		float num3 = 0f;
		float num4 = 0f;
		System.Drawing.PointF[] pts = new System.Drawing.PointF[7];
		System.Drawing.PointF empty = System.Drawing.PointF.Empty;
		empty.X = rectangleF.X + rectangleF.Width / 2f;
		empty.Y = rectangleF.Y + rectangleF.Height / 2f;
		System.Drawing.PointF empty2 = dataLabel.bepe;
		float num6;
		if (dataLabel.bvmt().Count == DataLabels.ccgd(dataLabel.bvms()))
		{
			// As in the wedge rectangle, the values give fractional tip offsets from the centre,
			// and a tip left of or above the box moves the rectangle origin onto it.
			num3 = Convert.ToSingle(dataLabel.bvmt()[0].Value);
			num4 = Convert.ToSingle(dataLabel.bvmt()[1].Value);
			num = rectangleF.Width / 2f + rectangleF.Width * Math.Abs(num3);
			num2 = rectangleF.Height / 2f + rectangleF.Height * Math.Abs(num4);
			empty2.X = empty.X + rectangleF.Width * num3;
			empty2.Y = empty.Y + rectangleF.Height * num4;
			if (empty2.X < rectangleF.X)
			{
				rectangleF.X = empty2.X;
			}
			if (empty2.Y < rectangleF.Y)
			{
				rectangleF.Y = empty2.Y;
			}
		}
		else
		{
			// The default tip is straight below the centre by 1.6 heights, and a non-empty bepe
			// replaces it.
			num3 = 0f;
			num4 = 1.6f;
			num = rectangleF.Width / 2f + rectangleF.Width * Math.Abs(num3);
			num2 = rectangleF.Height / 2f + rectangleF.Height * Math.Abs(num4);
			if (!empty2.IsEmpty)
			{
				num = rectangleF.Width / 2f + Math.Abs(empty2.X - empty.X);
				num2 = rectangleF.Height / 2f + Math.Abs(empty2.Y - empty.Y);
				num3 = (num - rectangleF.Width / 2f) / rectangleF.Width;
				if (empty2.X < empty.X)
				{
					num3 = 0f - num3;
				}
				num4 = (num2 - rectangleF.Height / 2f) / rectangleF.Height;
				if (empty2.Y < empty.Y)
				{
					num4 = 0f - num4;
				}
				if (empty2.X < rectangleF.X)
				{
					rectangleF.X = empty2.X;
				}
				if (empty2.Y < rectangleF.Y)
				{
					rectangleF.Y = empty2.Y;
				}
			}
		}
		// A tip within the box's span gives square corners only, not rounded ones.
		if (num <= rectangleF.Width && num2 <= rectangleF.Height)
		{
			graphicsPath.AddRectangle(rectangleF);
			return graphicsPath;
		}
		// num5 and num7 play the same sector roles as num5 and num6 in the wedge rectangle: the
		// diagonal angle from the vertical and the tip direction in degrees.
		float num5 = (float)(Math.Atan((double)(rectangleF.Width / rectangleF.Height)) * 180.0 / Math.PI);
		float num7 = 0f;
		if (num3 > 0f && num4 > 0f)
		{
			num7 = (float)(Math.Atan((double)(num2 / num)) * 180.0 / Math.PI);
		}
		else if (num3 <= 0f && num4 > 0f)
		{
			num7 = 180f - (float)(Math.Atan((double)(num2 / num)) * 180.0 / Math.PI);
		}
		else if (num3 < 0f && num4 <= 0f)
		{
			num7 = 180f + (float)(Math.Atan((double)(num2 / num)) * 180.0 / Math.PI);
		}
		else
		{
			num7 = 360f - (float)(Math.Atan((double)(num2 / num)) * 180.0 / Math.PI);
		}
		// The corner diameter is 0.3 of the shorter side of the inflated box. Example:
		// 141.42×56.57 gives about 16.97.
		num6 = 2f * Math.Min(rectangleF.Width, rectangleF.Height) * 0.15f;
		// Right edge, lower part. After the top-left and top-right arcs, the path runs from 58% of
		// the height to the tip and back to 83%, then adds the remaining arcs, so the figure stays
		// clockwise. In every branch pts[0] and pts[2] are the base points and pts[1] is the tip.
		if (num7 >= 0f && num7 <= 90f - num5)
		{
			System.Drawing.SizeF size = new System.Drawing.SizeF(num6, num6);
			System.Drawing.RectangleF rect = new System.Drawing.RectangleF(rectangleF.Location, size);
			pts[0] = new System.Drawing.PointF(rectangleF.X + rectangleF.Width, rectangleF.Y + rectangleF.Height * 0.58f);
			pts[1] = new System.Drawing.PointF(rectangleF.X + num, rectangleF.Y + num2);
			pts[2] = new System.Drawing.PointF(rectangleF.X + rectangleF.Width, rectangleF.Y + rectangleF.Height * 0.83f);
			graphicsPath.AddArc(rect, 180f, 90f);
			rect.X = rectangleF.Right - num6;
			graphicsPath.AddArc(rect, 270f, 90f);
			graphicsPath.AddLine(pts[0], pts[1]);
			graphicsPath.AddLine(pts[1], pts[2]);
			rect.Y = rectangleF.Bottom - num6;
			graphicsPath.AddArc(rect, 0f, 90f);
			rect.X = rectangleF.Left;
			graphicsPath.AddArc(rect, 90f, 90f);
		}
		else if (num7 >= 90f - num5 && num7 <= 90f)
		{
			System.Drawing.SizeF size2 = new System.Drawing.SizeF(num6, num6);
			System.Drawing.RectangleF rect2 = new System.Drawing.RectangleF(rectangleF.Location, size2);
			pts[0] = new System.Drawing.PointF(rectangleF.X + rectangleF.Width * 0.83f, rectangleF.Y + rectangleF.Height);
			pts[1] = new System.Drawing.PointF(rectangleF.X + num, rectangleF.Y + num2);
			pts[2] = new System.Drawing.PointF(rectangleF.X + rectangleF.Width * 0.58f, rectangleF.Y + rectangleF.Height);
			graphicsPath.AddArc(rect2, 180f, 90f);
			rect2.X = rectangleF.Right - num6;
			graphicsPath.AddArc(rect2, 270f, 90f);
			rect2.Y = rectangleF.Bottom - num6;
			graphicsPath.AddArc(rect2, 0f, 90f);
			graphicsPath.AddLine(pts[0], pts[1]);
			graphicsPath.AddLine(pts[1], pts[2]);
			rect2.X = rectangleF.Left;
			graphicsPath.AddArc(rect2, 90f, 90f);
		}
		else if (num7 > 90f && num7 <= 90f + num5)
		{
			// Bottom edge, left part. When the tip is left of the box, every arc moves right by
			// num8 so the rounded box stays on the label while the tip sits at the origin's x.
			if (num > rectangleF.Width)
			{
				System.Drawing.SizeF size3 = new System.Drawing.SizeF(num6, num6);
				float num8 = num - rectangleF.Width;
				System.Drawing.RectangleF rect3 = new System.Drawing.RectangleF(rectangleF.Location, size3);
				pts[0] = new System.Drawing.PointF(num8 + 0.42f * rectangleF.Width + rectangleF.X, rectangleF.Height + rectangleF.Y);
				pts[1] = new System.Drawing.PointF(rectangleF.X, num2 + rectangleF.Y);
				pts[2] = new System.Drawing.PointF(num8 + 0.17f * rectangleF.Width + rectangleF.X, rectangleF.Height + rectangleF.Y);
				rect3.X += num8;
				graphicsPath.AddArc(rect3, 180f, 90f);
				rect3.X = rectangleF.Right - num6 + num8;
				graphicsPath.AddArc(rect3, 270f, 90f);
				rect3.Y = rectangleF.Bottom - num6;
				graphicsPath.AddArc(rect3, 0f, 90f);
				graphicsPath.AddLine(pts[0], pts[1]);
				graphicsPath.AddLine(pts[1], pts[2]);
				rect3.X = rectangleF.Left + num8;
				graphicsPath.AddArc(rect3, 90f, 90f);
			}
			else
			{
				System.Drawing.SizeF size4 = new System.Drawing.SizeF(num6, num6);
				System.Drawing.RectangleF rect4 = new System.Drawing.RectangleF(rectangleF.Location, size4);
				pts[0] = new System.Drawing.PointF(0.42f * rectangleF.Width + rectangleF.X, rectangleF.Height + rectangleF.Y);
				pts[1] = new System.Drawing.PointF(rectangleF.X + rectangleF.Width - num, num2 + rectangleF.Y);
				pts[2] = new System.Drawing.PointF(0.17f * rectangleF.Width + rectangleF.X, rectangleF.Height + rectangleF.Y);
				graphicsPath.AddArc(rect4, 180f, 90f);
				rect4.X = rectangleF.Right - num6;
				graphicsPath.AddArc(rect4, 270f, 90f);
				rect4.Y = rectangleF.Bottom - num6;
				graphicsPath.AddArc(rect4, 0f, 90f);
				graphicsPath.AddLine(pts[0], pts[1]);
				graphicsPath.AddLine(pts[1], pts[2]);
				rect4.X = rectangleF.Left;
				graphicsPath.AddArc(rect4, 90f, 90f);
			}
		}
		else if (num7 >= 90f + num5 && num7 <= 180f)
		{
			// Left edge, lower part. The box is offset right by num9, and the wedge is appended
			// after the last arc; CloseFigure then joins its last base point to the first arc.
			System.Drawing.SizeF size5 = new System.Drawing.SizeF(num6, num6);
			System.Drawing.RectangleF rect5 = new System.Drawing.RectangleF(rectangleF.Location, size5);
			float num9 = num - rectangleF.Width;
			pts[0] = new System.Drawing.PointF(num9 + rectangleF.X, rectangleF.Height * 0.83f + rectangleF.Y);
			pts[1] = new System.Drawing.PointF(rectangleF.X, num2 + rectangleF.Y);
			pts[2] = new System.Drawing.PointF(num9 + rectangleF.X, rectangleF.Height * 0.58f + rectangleF.Y);
			rect5.X += num9;
			graphicsPath.AddArc(rect5, 180f, 90f);
			rect5.X = rectangleF.Right - num6 + num9;
			graphicsPath.AddArc(rect5, 270f, 90f);
			rect5.Y = rectangleF.Bottom - num6;
			graphicsPath.AddArc(rect5, 0f, 90f);
			rect5.X = rectangleF.Left + num9;
			graphicsPath.AddArc(rect5, 90f, 90f);
			graphicsPath.AddLine(pts[0], pts[1]);
			graphicsPath.AddLine(pts[1], pts[2]);
		}
		else if (num7 > 180f && num7 <= 180f + (90f - num5))
		{
			// Left edge, upper part. When the tip is also above the box, the arcs move down by
			// num11 as well as right by num10, and the tip is the origin corner itself.
			if (num2 > rectangleF.Height)
			{
				System.Drawing.SizeF size6 = new System.Drawing.SizeF(num6, num6);
				System.Drawing.RectangleF rect6 = new System.Drawing.RectangleF(rectangleF.Location, size6);
				float num10 = num - rectangleF.Width;
				float num11 = num2 - rectangleF.Height;
				pts[0] = new System.Drawing.PointF(num10 + rectangleF.X, rectangleF.Height * 0.42f + num11 + rectangleF.Y);
				pts[1] = new System.Drawing.PointF(rectangleF.X, rectangleF.Y);
				pts[2] = new System.Drawing.PointF(num10 + rectangleF.X, rectangleF.Height * 0.17f + num11 + rectangleF.Y);
				rect6.X += num10;
				rect6.Y += num11;
				graphicsPath.AddArc(rect6, 180f, 90f);
				rect6.X = rectangleF.Right - num6 + num10;
				graphicsPath.AddArc(rect6, 270f, 90f);
				rect6.Y = rectangleF.Bottom - num6 + num11;
				graphicsPath.AddArc(rect6, 0f, 90f);
				rect6.X = rectangleF.Left + num10;
				graphicsPath.AddArc(rect6, 90f, 90f);
				graphicsPath.AddLine(pts[0], pts[1]);
				graphicsPath.AddLine(pts[1], pts[2]);
			}
			else
			{
				System.Drawing.SizeF size7 = new System.Drawing.SizeF(num6, num6);
				System.Drawing.RectangleF rect7 = new System.Drawing.RectangleF(rectangleF.Location, size7);
				float num12 = num - rectangleF.Width;
				pts[0] = new System.Drawing.PointF(num12 + rectangleF.X, rectangleF.Height * 0.42f + rectangleF.Y);
				pts[1] = new System.Drawing.PointF(rectangleF.X, rectangleF.Height - num2 + rectangleF.Y);
				pts[2] = new System.Drawing.PointF(num12 + rectangleF.X, rectangleF.Height * 0.17f + rectangleF.Y);
				rect7.X += num12;
				graphicsPath.AddArc(rect7, 180f, 90f);
				rect7.X = rectangleF.Right - num6 + num12;
				graphicsPath.AddArc(rect7, 270f, 90f);
				rect7.Y = rectangleF.Bottom - num6;
				graphicsPath.AddArc(rect7, 0f, 90f);
				rect7.X = rectangleF.Left + num12;
				graphicsPath.AddArc(rect7, 90f, 90f);
				graphicsPath.AddLine(pts[0], pts[1]);
				graphicsPath.AddLine(pts[1], pts[2]);
			}
		}
		else if (num7 >= 180f + (90f - num5) && num7 <= 270f)
		{
			// Top edge, left part: the wedge is spliced right after the top-left arc. The box
			// moves down by the vertical overhang, and right too when the tip is left of it.
			if (num > rectangleF.Width)
			{
				System.Drawing.SizeF size8 = new System.Drawing.SizeF(num6, num6);
				float num13 = num - rectangleF.Width;
				float num14 = num2 - rectangleF.Height;
				System.Drawing.RectangleF rect8 = new System.Drawing.RectangleF(rectangleF.Location, size8);
				pts[0] = new System.Drawing.PointF(num13 + 0.17f * rectangleF.Width + rectangleF.X, num14 + rectangleF.Y);
				pts[1] = new System.Drawing.PointF(rectangleF.X, rectangleF.Y);
				pts[2] = new System.Drawing.PointF(num13 + 0.42f * rectangleF.Width + rectangleF.X, num14 + rectangleF.Y);
				rect8.X += num13;
				rect8.Y += num14;
				graphicsPath.AddArc(rect8, 180f, 90f);
				graphicsPath.AddLine(pts[0], pts[1]);
				graphicsPath.AddLine(pts[1], pts[2]);
				rect8.X = rectangleF.Right - num6 + num13;
				graphicsPath.AddArc(rect8, 270f, 90f);
				rect8.Y = rectangleF.Bottom - num6 + num14;
				graphicsPath.AddArc(rect8, 0f, 90f);
				rect8.X = rectangleF.Left + num13;
				graphicsPath.AddArc(rect8, 90f, 90f);
			}
			else
			{
				System.Drawing.SizeF size9 = new System.Drawing.SizeF(num6, num6);
				System.Drawing.RectangleF rect9 = new System.Drawing.RectangleF(rectangleF.Location, size9);
				float num15 = num2 - rectangleF.Height;
				pts[0] = new System.Drawing.PointF(rectangleF.Width * 0.17f + rectangleF.X, num15 + rectangleF.Y);
				pts[1] = new System.Drawing.PointF(rectangleF.X + rectangleF.Width - num, rectangleF.Y);
				pts[2] = new System.Drawing.PointF(0.42f * rectangleF.Width + rectangleF.X, num15 + rectangleF.Y);
				rect9.Y += num15;
				graphicsPath.AddArc(rect9, 180f, 90f);
				graphicsPath.AddLine(pts[0], pts[1]);
				graphicsPath.AddLine(pts[1], pts[2]);
				rect9.X = rectangleF.Right - num6;
				graphicsPath.AddArc(rect9, 270f, 90f);
				rect9.Y = rectangleF.Bottom - num6 + num15;
				graphicsPath.AddArc(rect9, 0f, 90f);
				rect9.X = rectangleF.Left;
				graphicsPath.AddArc(rect9, 90f, 90f);
			}
		}
		else if (num7 > 270f && num7 <= 270f + num5)
		{
			System.Drawing.SizeF size10 = new System.Drawing.SizeF(num6, num6);
			System.Drawing.RectangleF rect10 = new System.Drawing.RectangleF(rectangleF.Location, size10);
			float num16 = num2 - rectangleF.Height;
			pts[0] = new System.Drawing.PointF(0.58f * rectangleF.Width + rectangleF.X, num16 + rectangleF.Y);
			pts[1] = new System.Drawing.PointF(rectangleF.X + num, rectangleF.Y);
			pts[2] = new System.Drawing.PointF(0.83f * rectangleF.Width + rectangleF.X, num16 + rectangleF.Y);
			rect10.Y += num16;
			graphicsPath.AddArc(rect10, 180f, 90f);
			graphicsPath.AddLine(pts[0], pts[1]);
			graphicsPath.AddLine(pts[1], pts[2]);
			rect10.X = rectangleF.Right - num6;
			graphicsPath.AddArc(rect10, 270f, 90f);
			rect10.Y = rectangleF.Bottom - num6 + num16;
			graphicsPath.AddArc(rect10, 0f, 90f);
			rect10.X = rectangleF.Left;
			graphicsPath.AddArc(rect10, 90f, 90f);
		}
		else if (num7 >= 270f + num5 && num7 <= 360f)
		{
			// Right edge, upper part: the wedge spans 17%–42% of the height between the top-right
			// and bottom-right arcs. The box moves down only when the tip is above it.
			if (num2 > rectangleF.Height)
			{
				System.Drawing.SizeF size11 = new System.Drawing.SizeF(num6, num6);
				System.Drawing.RectangleF rect11 = new System.Drawing.RectangleF(rectangleF.Location, size11);
				float num17 = num2 - rectangleF.Height;
				pts[0] = new System.Drawing.PointF(rectangleF.Width + rectangleF.X, num17 + rectangleF.Height * 0.17f + rectangleF.Y);
				pts[1] = new System.Drawing.PointF(rectangleF.X + num, rectangleF.Y);
				pts[2] = new System.Drawing.PointF(rectangleF.Width + rectangleF.X, 0.42f * rectangleF.Height + num17 + rectangleF.Y);
				rect11.Y += num17;
				graphicsPath.AddArc(rect11, 180f, 90f);
				rect11.X = rectangleF.Right - num6;
				graphicsPath.AddArc(rect11, 270f, 90f);
				graphicsPath.AddLine(pts[0], pts[1]);
				graphicsPath.AddLine(pts[1], pts[2]);
				rect11.Y = rectangleF.Bottom - num6 + num17;
				graphicsPath.AddArc(rect11, 0f, 90f);
				rect11.X = rectangleF.Left;
				graphicsPath.AddArc(rect11, 90f, 90f);
			}
			else
			{
				System.Drawing.SizeF size12 = new System.Drawing.SizeF(num6, num6);
				System.Drawing.RectangleF rect12 = new System.Drawing.RectangleF(rectangleF.Location, size12);
				pts[0] = new System.Drawing.PointF(rectangleF.Width + rectangleF.X, rectangleF.Height * 0.17f + rectangleF.Y);
				pts[1] = new System.Drawing.PointF(rectangleF.X + num, rectangleF.Y + rectangleF.Height - num2);
				pts[2] = new System.Drawing.PointF(rectangleF.Width + rectangleF.X, 0.42f * rectangleF.Height + rectangleF.Y);
				graphicsPath.AddArc(rect12, 180f, 90f);
				rect12.X = rectangleF.Right - num6;
				graphicsPath.AddArc(rect12, 270f, 90f);
				graphicsPath.AddLine(pts[0], pts[1]);
				graphicsPath.AddLine(pts[1], pts[2]);
				rect12.Y = rectangleF.Bottom - num6;
				graphicsPath.AddArc(rect12, 0f, 90f);
				rect12.X = rectangleF.Left;
				graphicsPath.AddArc(rect12, 90f, 90f);
			}
		}
		// Closes the last arc back to the first, which completes the left edge or the wedge side
		// appended last.
		graphicsPath.CloseFigure();
		return graphicsPath;
	}

	/// <summary>
	/// Builds an ellipse with a wedge toward a tip. It uses the inflated label, so the ellipse
	/// passes through the label's corners. It returns a plain ellipse when the tip is within the
	/// ellipse's bounding box; otherwise it uses a table-driven ShapeGeometry3.
	/// </summary>
	private System.Drawing.Drawing2D.GraphicsPath CreateWedgeEllipseCalloutPath()
	{
		System.Drawing.RectangleF rectangleF = DrawingUtils.CloneRectangleF(labelBounds);
		rectangleF = InflateToEllipseBounds(rectangleF);
		// num and num2 hold the tip offsets as integers in hundred-thousandths of the width and
		// height, which is the form the geometry below takes.
		long num = 0L;
		long num2 = 0L;
		float num3 = 0f;
		float num4 = 0f;
		float num5 = 0f;
		float num6 = 0f;
		System.Drawing.PointF empty = System.Drawing.PointF.Empty;
		empty.X = rectangleF.X + rectangleF.Width / 2f;
		empty.Y = rectangleF.Y + rectangleF.Height / 2f;
		System.Drawing.PointF empty2 = dataLabel.bepe;
		if (dataLabel.bvmt().Count == DataLabels.ccgd(dataLabel.bvms()))
		{
			// In this branch the rectangle is not moved toward the tip, because the geometry
			// receives the tip only as offsets.
			num3 = Convert.ToSingle(dataLabel.bvmt()[0].Value);
			num4 = Convert.ToSingle(dataLabel.bvmt()[1].Value);
			num5 = rectangleF.Width / 2f + rectangleF.Width * Math.Abs(num3);
			num6 = rectangleF.Height / 2f + rectangleF.Height * Math.Abs(num4);
		}
		else
		{
			num = -20833L;
			num2 = 62500L;
			// Defaults: −20833 and 62500 become −0.20833 and 0.625, so the tip is left of and
			// below the centre.
			num3 = Convert.ToSingle(num / 100000f);
			num4 = Convert.ToSingle(num2 / 100000f);
			num5 = rectangleF.Width / 2f + rectangleF.Width * Math.Abs(num3);
			num6 = rectangleF.Height / 2f + rectangleF.Height * Math.Abs(num4);
			// A non-empty bepe replaces the defaults. Its distance from the centre sets the
			// extents, and its side of the centre sets the signs.
			if (!empty2.IsEmpty)
			{
				num5 = rectangleF.Width / 2f + Math.Abs(empty2.X - empty.X);
				num6 = rectangleF.Height / 2f + Math.Abs(empty2.Y - empty.Y);
				num3 = (num5 - rectangleF.Width / 2f) / rectangleF.Width;
				if (empty2.X < empty.X)
				{
					num3 = 0f - num3;
				}
				num4 = (num6 - rectangleF.Height / 2f) / rectangleF.Height;
				if (empty2.Y < empty.Y)
				{
					num4 = 0f - num4;
				}
			}
		}
		// Example: num4 = 0.625 gives num2 = 62500. Convert.ToInt64 rounds a float to the nearest
		// integer rather than truncating.
		num = Convert.ToInt64(num3 * 100000f);
		num2 = Convert.ToInt64(num4 * 100000f);
		// The test is against the bounding box, so a tip just outside the ellipse but inside its
		// box still gives a plain ellipse.
		if (num5 <= rectangleF.Width && num6 <= rectangleF.Height)
		{
			System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
			graphicsPath.AddEllipse(new System.Drawing.RectangleF(rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height));
			return graphicsPath;
		}
		// The two Dimension entries carry num and num2. All other table entries are passed to
		// ShapeGeometry3 as they stand, and the path is produced by evaluating them over the
		// rectangle given to GetPaths.
		ShapeGeometry3 geometry = new ShapeGeometry3(new Dimension[]
		{
			new Dimension(StringTable.xjd(-301429113), num),
			new Dimension(StringTable.xjd(-301429015), num2)
		}, new ColorStop[]
		{
			new ColorStop(StringTable.xjd(-300965198), BorderStyle.MultiplyDivide, -27273042329602L, 27273042316901L, 100000L, false),
			new ColorStop(StringTable.xjd(-300965202), BorderStyle.MultiplyDivide, -27273042329603L, 27273042316902L, 100000L, false),
			new ColorStop(StringTable.xjd(-300965222), BorderStyle.AddSubtract, -27273042329606L, -27273042329612L, 0L, false),
			new ColorStop(StringTable.xjd(-300965225), BorderStyle.AddSubtract, -27273042329607L, -27273042329613L, 0L, false),
			new ColorStop(StringTable.xjd(-300965855), BorderStyle.MultiplyDivide, -27273042329612L, -27273042329603L, 1L, false),
			new ColorStop(StringTable.xjd(-300965857), BorderStyle.MultiplyDivide, -27273042329613L, -27273042329602L, 1L, false),
			new ColorStop(StringTable.xjd(-300964925), BorderStyle.ArcTan, -27273042329616L, -27273042329617L, 0L, false),
			new ColorStop(StringTable.xjd(-301106273), BorderStyle.AddSubtract, -27273042329618L, 660000L, 0L, false),
			new ColorStop(StringTable.xjd(-300963215), BorderStyle.AddSubtract, -27273042329618L, 0L, 660000L, false),
			new ColorStop(StringTable.xjd(-300965867), BorderStyle.Cosine, -27273042329640L, -27273042329619L, 0L, false),
			new ColorStop(StringTable.xjd(-300965885), BorderStyle.Sine, -27273042329641L, -27273042329619L, 0L, false),
			new ColorStop(StringTable.xjd(-301288831), BorderStyle.AddSubtract, -27273042329606L, -27273042329621L, 0L, false),
			new ColorStop(StringTable.xjd(-301288712), BorderStyle.AddSubtract, -27273042329607L, -27273042329622L, 0L, false),
			new ColorStop(StringTable.xjd(-300965767), BorderStyle.Cosine, -27273042329640L, -27273042329620L, 0L, false),
			new ColorStop(StringTable.xjd(-300965769), BorderStyle.Sine, -27273042329641L, -27273042329620L, 0L, false),
			new ColorStop(StringTable.xjd(-301236449), BorderStyle.AddSubtract, -27273042329606L, -27273042329625L, 0L, false),
			new ColorStop(StringTable.xjd(-301288713), BorderStyle.AddSubtract, -27273042329607L, -27273042329626L, 0L, false),
			new ColorStop(StringTable.xjd(-300965779), BorderStyle.ArcTan, -27273042329621L, -27273042329622L, 0L, false),
			new ColorStop(StringTable.xjd(-300965800), BorderStyle.ArcTan, -27273042329625L, -27273042329626L, 0L, false),
			new ColorStop(StringTable.xjd(-300965813), BorderStyle.AddSubtract, -27273042329630L, 0L, -27273042329629L, false),
			new ColorStop(StringTable.xjd(-300965818), BorderStyle.AddSubtract, -27273042329631L, 21600000L, 0L, false),
			new ColorStop(StringTable.xjd(-301106293), BorderStyle.IfElse, -27273042329631L, -27273042329631L, -27273042329632L, false),
			new ColorStop(StringTable.xjd(-301083618), BorderStyle.Cosine, -27273042329640L, 2700000L, 0L, false),
			new ColorStop(StringTable.xjd(-300962553), BorderStyle.Sine, -27273042329641L, 2700000L, 0L, false),
			new ColorStop(StringTable.xjd(-300962435), BorderStyle.AddSubtract, -27273042329606L, 0L, -27273042329634L, false),
			new ColorStop(StringTable.xjd(-300962444), BorderStyle.AddSubtract, -27273042329606L, -27273042329634L, 0L, false),
			new ColorStop(StringTable.xjd(-301411484), BorderStyle.AddSubtract, -27273042329607L, 0L, -27273042329635L, false),
			new ColorStop(StringTable.xjd(-300962461), BorderStyle.AddSubtract, -27273042329607L, -27273042329635L, 0L, false),
			new ColorStop(StringTable.xjd(-300962470), BorderStyle.MultiplyDivide, -27273042329602L, 1L, 2L, true),
			new ColorStop(StringTable.xjd(-300962480), BorderStyle.MultiplyDivide, -27273042329603L, 1L, 2L, true),
			new ColorStop(StringTable.xjd(-300965064), BorderStyle.MultiplyDivide, -27273042329601L, 3L, 4L, true),
			new ColorStop(StringTable.xjd(-300962492), BorderStyle.MultiplyDivide, -27273042329601L, 1L, 4L, true)
		}, new ShapePath3[]
		{
			new ShapePath3(-27273042329606L, -27273042329609L, -27273042329642L),
			new ShapePath3(-27273042329636L, -27273042329638L, -27273042329642L),
			new ShapePath3(-27273042329636L, -27273042329639L, -27273042329643L),
			new ShapePath3(-27273042329606L, -27273042329611L, -27273042329643L),
			new ShapePath3(-27273042329637L, -27273042329639L, -27273042329643L),
			new ShapePath3(-27273042329610L, -27273042329607L, 0L),
			new ShapePath3(-27273042329637L, -27273042329638L, -27273042329642L),
			new ShapePath3(-27273042329614L, -27273042329615L, -27273042329618L)
		}, new GradientPoint[]
		{
			new GradientPoint(false, 27273042316901L, -2147483647L, 2147483647L, 27273042316902L, -2147483647L, 2147483647L, -27273042329614L, -27273042329615L)
		}, new PathDefinition[]
		{
			new PathDefinition(new FormulaOperator[]
			{
				FormulaOperator.MoveTo,
				FormulaOperator.LineTo,
				FormulaOperator.ArcTo,
				FormulaOperator.Close
			}, new long[]
			{
				-27273042329614L, -27273042329615L, -27273042329623L, -27273042329624L, -27273042329640L, -27273042329641L, -27273042329629L, -27273042329633L
			}, 0L, 0L, ArcDirection.Normal, true, true)
		}, new BoundPair(-27273042329636L, -27273042329638L), new BoundPair(-27273042329637L, -27273042329639L));
		// Set before GetPaths, which evaluates the tables.
		geometry.SetKind(CustomKind.Custom);
		// The paths are evaluated over the inflated rectangle. Only the first is used; an empty
		// result returns null, which DrawShape skips without drawing.
		System.Drawing.Drawing2D.GraphicsPath[] paths = geometry.GetPaths(rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
		if (paths.Length > 0)
		{
			return paths[0];
		}
		return null;
	}

	/// <summary>
	/// Scales both half-axes by √2 about the centre, so that an ellipse drawn in the result passes
	/// through the corners of rect: (a² / 2a²) + (b² / 2b²) = 1. num4 works out to √2 ×
	/// half-height. Example: (0, 0, 100, 40) gives about (−20.71, −8.28, 141.42, 56.57).
	/// </summary>
	private System.Drawing.RectangleF InflateToEllipseBounds(System.Drawing.RectangleF rect)
	{
		float num = rect.Width / 2f;
		float num2 = rect.Height / 2f;
		float num3 = (float)Math.Sqrt(2.0) * num;
		float num4 = num3 * num2 / num;
		System.Drawing.PointF empty = System.Drawing.PointF.Empty;
		empty.X = rect.X + rect.Width / 2f;
		empty.Y = rect.Y + rect.Height / 2f;
		return new System.Drawing.RectangleF(empty.X - num3, empty.Y - num4, 2f * num3, 2f * num4);
	}

	/// <summary>
	/// Draws a filled box plus a straight leader line. The line's ends are offsets from the label's
	/// top-left: (num5, num3) is the start and (num6, num4) the end. Everything shifts right and
	/// down as needed so that no part lies left of or above the drawing origin.
	/// </summary>
	private void DrawLineCallout()
	{
		float num = 0f;
		float num2 = 0f;
		float width = 0f;
		float height = 0f;
		float num3 = 0f;
		float num4 = 0f;
		float num5 = 0f;
		float num6 = 0f;
		System.Drawing.RectangleF rect = DrawingUtils.CloneRectangleF(labelBounds);
		num = rect.X;
		num2 = rect.Y;
		width = rect.Width;
		height = rect.Height;
		num3 = 0f;
		num5 = 0f;
		num4 = 0f;
		num6 = 0f;
		System.Drawing.PointF empty = dataLabel.bepe;
		// Values 0 and 2 are fractions of the height, and values 1 and 3 are fractions of the
		// width.
		if (dataLabel.bvmt().Count == DataLabels.ccgd(dataLabel.bvms()))
		{
			num3 = Convert.ToSingle(dataLabel.bvmt()[0].Value) * height;
			num5 = Convert.ToSingle(dataLabel.bvmt()[1].Value) * width;
			num4 = Convert.ToSingle(dataLabel.bvmt()[2].Value) * height;
			num6 = Convert.ToSingle(dataLabel.bvmt()[3].Value) * width;
			// num and num2 drop to the smallest x and y among the box origin and both line ends.
			if (rect.X + num5 < num)
			{
				num = rect.X + num5;
			}
			if (rect.X + num6 < num)
			{
				num = rect.X + num6;
			}
			if (rect.Y + num3 < num2)
			{
				num2 = rect.Y + num3;
			}
			if (rect.Y + num4 < num2)
			{
				num2 = rect.Y + num4;
			}
		}
		else
		{
			// Default ends for 120×32: the start is at about (−10, 6) and the end at about (−46,
			// 36), both left of the box.
			num3 = 0.1875f * height;
			num5 = -0.08333f * width;
			num4 = 1.125f * height;
			num6 = -0.38333f * width;
			// With bepe set, the end becomes the tip, and the origin is lowered exactly as in the
			// value branch. The shifts below then cancel, so the box stays put and the line ends
			// at bepe.
			if (!empty.IsEmpty)
			{
				num4 = empty.Y - rect.Y;
				num6 = empty.X - rect.X;
				if (rect.X + num5 < num)
				{
					num = rect.X + num5;
				}
				if (rect.X + num6 < num)
				{
					num = rect.X + num6;
				}
				if (rect.Y + num3 < num2)
				{
					num2 = rect.Y + num3;
				}
				if (rect.Y + num4 < num2)
				{
					num2 = rect.Y + num4;
				}
			}
		}
		// num14 and num15 undo any negative offset. In the 120×32 default with no bepe, the origin
		// stays at rect.X and num14 = 46, so the box is drawn 46 to the right and the line's far
		// end lands at rect.X.
		float num8 = num5;
		float num9 = num6;
		float num10 = num3;
		float num11 = num4;
		float num12 = ((num8 > num9) ? num9 : num8);
		float num13 = ((num10 > num11) ? num11 : num10);
		float num14 = 0f;
		float num15 = 0f;
		if (num12 < 0f)
		{
			num14 = 0f - num12;
		}
		if (num13 < 0f)
		{
			num15 = 0f - num13;
		}
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		System.Drawing.RectangleF rectangleF = new System.Drawing.RectangleF(num + num14, num2 + num15, width, height);
		graphicsPath.AddRectangle(rectangleF);
		// Filling happens before the line is added, so the fill covers only the rectangle.
		Brush brush = dataLabel.bepg().aebr().bxdw(graphicsPath);
		renderContext.FillPath(brush, graphicsPath);
		// StartFigure keeps the line from joining the rectangle's figure. The stroke that follows
		// draws both the box outline and the line.
		graphicsPath.StartFigure();
		graphicsPath.AddLine(num + num8 + num14, num2 + num10 + num15, num + num9 + num14, num2 + num11 + num15);
		LinePen pen = dataLabel.bepg().aebs().axff(graphicsPath);
		renderContext.DrawPath(pen, graphicsPath);
		graphicsPath.Dispose();
	}

	/// <summary>
	/// Like DrawLineCallout, but the leader runs from a start point through a bend to an end point.
	/// Values 1/0 give the start, 3/2 the bend and 5/4 the end (x from width, y from height).
	/// </summary>
	private void DrawBentLineCallout()
	{
		System.Drawing.RectangleF rectangleF = DrawingUtils.CloneRectangleF(labelBounds);
		float x = rectangleF.X;
		float y = rectangleF.Y;
		float width = rectangleF.Width;
		float height = rectangleF.Height;
		float num = 0f;
		float num2 = 0f;
		float num3 = 0f;
		float num4 = 0f;
		float num5 = 0f;
		float num6 = 0f;
		System.Drawing.PointF empty = dataLabel.bepe;
		if (dataLabel.bvmt().Count == DataLabels.ccgd(dataLabel.bvms()))
		{
			num = Convert.ToSingle(dataLabel.bvmt()[5].Value) * width;
			num2 = Convert.ToSingle(dataLabel.bvmt()[4].Value) * height;
			num3 = Convert.ToSingle(dataLabel.bvmt()[1].Value) * width;
			num4 = Convert.ToSingle(dataLabel.bvmt()[0].Value) * height;
			num5 = Convert.ToSingle(dataLabel.bvmt()[3].Value) * width;
			num6 = Convert.ToSingle(dataLabel.bvmt()[2].Value) * height;
			if (rectangleF.X + num < x)
			{
				x = rectangleF.X + num;
			}
			if (rectangleF.X + num3 < x)
			{
				x = rectangleF.X + num3;
			}
			if (rectangleF.X + num5 < x)
			{
				x = rectangleF.X + num5;
			}
			if (rectangleF.Y + num2 < y)
			{
				y = rectangleF.Y + num2;
			}
			if (rectangleF.Y + num4 < y)
			{
				y = rectangleF.Y + num4;
			}
			if (rectangleF.Y + num6 < y)
			{
				y = rectangleF.Y + num6;
			}
		}
		else
		{
			// Default for 120×32: the end is at about (−56, 36), the start at (−10, 6) and the
			// bend at (−20, 6). A non-empty bepe replaces only the end point.
			num = -0.46667f * width;
			num2 = 1.125f * height;
			num3 = -0.08333f * width;
			num4 = 0.1875f * height;
			num5 = -0.16667f * width;
			num6 = 0.1875f * height;
			if (!empty.IsEmpty)
			{
				num2 = empty.Y - rectangleF.Y;
				num = empty.X - rectangleF.X;
				if (rectangleF.X + num < x)
				{
					x = rectangleF.X + num;
				}
				if (rectangleF.X + num3 < x)
				{
					x = rectangleF.X + num3;
				}
				if (rectangleF.X + num5 < x)
				{
					x = rectangleF.X + num5;
				}
				if (rectangleF.Y + num2 < y)
				{
					y = rectangleF.Y + num2;
				}
				if (rectangleF.Y + num4 < y)
				{
					y = rectangleF.Y + num4;
				}
				if (rectangleF.Y + num6 < y)
				{
					y = rectangleF.Y + num6;
				}
			}
		}
		float num11 = num5;
		float num12 = ((num > num3) ? num3 : num);
		// num13 and num16 are the smallest x and y offsets among the three points. When negative,
		// they become the shift that keeps the whole drawing right of and below the origin.
		float num13 = ((num11 <= num12) ? num11 : ((num > num3) ? num3 : num));
		float num14 = num6;
		float num15 = ((num2 > num4) ? num4 : num2);
		float num16 = ((num14 <= num15) ? num14 : ((num2 > num4) ? num4 : num2));
		float num17 = 0f;
		float num18 = 0f;
		if (num13 < 0f)
		{
			num17 = 0f - num13;
		}
		if (num16 < 0f)
		{
			num18 = 0f - num16;
		}
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		System.Drawing.RectangleF rectangleF2 = new System.Drawing.RectangleF(x + num17, y + num18, width, height);
		graphicsPath.AddRectangle(rectangleF2);
		// Filled while the path holds only the rectangle. The two leader segments are added
		// afterwards and are only stroked.
		Brush brush = dataLabel.bepg().aebr().bxdw(graphicsPath);
		renderContext.FillPath(brush, graphicsPath);
		graphicsPath.StartFigure();
		// Two joined segments: start to bend, then bend to end.
		graphicsPath.AddLine(x + num3 + num17, y + num4 + num18, x + num5 + num17, y + num6 + num18);
		graphicsPath.AddLine(x + num5 + num17, y + num6 + num18, x + num + num17, y + num2 + num18);
		LinePen pen = dataLabel.bepg().aebs().axff(graphicsPath);
		renderContext.DrawPath(pen, graphicsPath);
		graphicsPath.Dispose();
	}

	/// <summary>
	/// Draws a filled box without an outline, a straight leader and a vertical accent bar. The
	/// start point (num, num2) comes from values 1/0 and the end point (num3, num4) from values
	/// 3/2.
	/// </summary>
	private void DrawLineWithAccentBarCallout()
	{
		float x = 0f;
		float y = 0f;
		float width = 0f;
		float height = 0f;
		float num = 0f;
		float num2 = 0f;
		float num3 = 0f;
		float num4 = 0f;
		System.Drawing.RectangleF rectangleF = DrawingUtils.CloneRectangleF(labelBounds);
		x = rectangleF.X;
		y = rectangleF.Y;
		width = rectangleF.Width;
		height = rectangleF.Height;
		num = 0f;
		num2 = 0f;
		num3 = 0f;
		num4 = 0f;
		System.Drawing.PointF empty = dataLabel.bepe;
		if (dataLabel.bvmt().Count == DataLabels.ccgd(dataLabel.bvms()))
		{
			num = Convert.ToSingle(dataLabel.bvmt()[1].Value) * width;
			num2 = Convert.ToSingle(dataLabel.bvmt()[0].Value) * height;
			num3 = Convert.ToSingle(dataLabel.bvmt()[3].Value) * width;
			num4 = Convert.ToSingle(dataLabel.bvmt()[2].Value) * height;
			if (rectangleF.X + num < x)
			{
				x = rectangleF.X + num;
			}
			if (rectangleF.X + num3 < x)
			{
				x = rectangleF.X + num3;
			}
			if (rectangleF.Y + num2 < y)
			{
				y = rectangleF.Y + num2;
			}
			if (rectangleF.Y + num4 < y)
			{
				y = rectangleF.Y + num4;
			}
		}
		else
		{
			// Default for 120×32: the start is about 10 left of the box and the end about (−46,
			// 36). A non-empty bepe replaces the end.
			num = -0.08333f * width;
			num2 = 0.1875f * height;
			num3 = -0.38333f * width;
			num4 = 1.125f * height;
			if (!empty.IsEmpty)
			{
				num4 = empty.Y - rectangleF.Y;
				num3 = empty.X - rectangleF.X;
				if (rectangleF.X + num < x)
				{
					x = rectangleF.X + num;
				}
				if (rectangleF.X + num3 < x)
				{
					x = rectangleF.X + num3;
				}
				if (rectangleF.Y + num2 < y)
				{
					y = rectangleF.Y + num2;
				}
				if (rectangleF.Y + num4 < y)
				{
					y = rectangleF.Y + num4;
				}
			}
		}
		// The smallest offsets become positive shifts in num7 and num8, exactly as in
		// DrawLineCallout.
		float num5 = ((num > num3) ? num3 : num);
		float num6 = ((num2 > num4) ? num4 : num2);
		float num7 = 0f;
		float num8 = 0f;
		if (num5 < 0f)
		{
			num7 = 0f - num5;
		}
		if (num6 < 0f)
		{
			num8 = 0f - num6;
		}
		// The box path is filled and disposed before any stroke, so the box gets no outline. Only
		// graphicsPath2 is stroked.
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		System.Drawing.RectangleF rectangleF2 = new System.Drawing.RectangleF(x + num7, y + num8, width, height);
		graphicsPath.AddRectangle(rectangleF2);
		Brush brush = dataLabel.bepg().aebr().bxdw(graphicsPath);
		renderContext.FillPath(brush, graphicsPath);
		graphicsPath.Dispose();
		System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
		graphicsPath2.StartFigure();
		// The leader runs from the start point to the end point.
		graphicsPath2.AddLine(x + num + num7, y + num2 + num8, x + num3 + num7, y + num4 + num8);
		graphicsPath2.StartFigure();
		// The accent bar is a vertical line at the leader's start x, spanning the full box height.
		// With the default offsets it sits about 0.083 of the width left of the box.
		graphicsPath2.AddLine(x + num + num7, y + num8, x + num + num7, y + height + num8);
		LinePen pen = dataLabel.bepg().aebs().axff(graphicsPath2);
		renderContext.DrawPath(pen, graphicsPath2);
		graphicsPath2.Dispose();
	}

	/// <summary>
	/// Draws a filled box without an outline, a bent leader and an accent bar. Values 5/4 give the
	/// end, 1/0 the start and 3/2 the bend. The bar stands at the start point's x.
	/// </summary>
	private void DrawBentLineWithAccentBarCallout()
	{
		float num = 0f;
		float num2 = 0f;
		float width = 0f;
		float height = 0f;
		float num3 = 0f;
		float num4 = 0f;
		float num5 = 0f;
		float num6 = 0f;
		float num7 = 0f;
		float num12 = 0f;
		System.Drawing.RectangleF rectangleF = DrawingUtils.CloneRectangleF(labelBounds);
		num = rectangleF.X;
		num2 = rectangleF.Y;
		width = rectangleF.Width;
		height = rectangleF.Height;
		num3 = 0f;
		num4 = 0f;
		num5 = 0f;
		num6 = 0f;
		num7 = 0f;
		num12 = 0f;
		System.Drawing.PointF empty = dataLabel.bepe;
		if (dataLabel.bvmt().Count == DataLabels.ccgd(dataLabel.bvms()))
		{
			num3 = Convert.ToSingle(dataLabel.bvmt()[5].Value) * width;
			num4 = Convert.ToSingle(dataLabel.bvmt()[4].Value) * height;
			num5 = Convert.ToSingle(dataLabel.bvmt()[1].Value) * width;
			num6 = Convert.ToSingle(dataLabel.bvmt()[0].Value) * height;
			num7 = Convert.ToSingle(dataLabel.bvmt()[3].Value) * width;
			num12 = Convert.ToSingle(dataLabel.bvmt()[2].Value) * height;
			if (rectangleF.X + num3 < num)
			{
				num = rectangleF.X + num3;
			}
			if (rectangleF.X + num5 < num)
			{
				num = rectangleF.X + num5;
			}
			if (rectangleF.X + num7 < num)
			{
				num = rectangleF.X + num7;
			}
			if (rectangleF.Y + num4 < num2)
			{
				num2 = rectangleF.Y + num4;
			}
			if (rectangleF.Y + num6 < num2)
			{
				num2 = rectangleF.Y + num6;
			}
			if (rectangleF.Y + num12 < num2)
			{
				num2 = rectangleF.Y + num12;
			}
		}
		else
		{
			// Default for 120×32: the end is at about (−56, 36), the bend at (−20, 6) and the
			// start at (−10, 6). A non-empty bepe replaces the end.
			num3 = -0.46667f * width;
			num4 = 1.125f * height;
			num5 = -0.08333f * width;
			num6 = 0.1875f * height;
			num7 = -0.16667f * width;
			num12 = 0.1875f * height;
			if (!empty.IsEmpty)
			{
				num4 = empty.Y - rectangleF.Y;
				num3 = empty.X - rectangleF.X;
				if (rectangleF.X + num3 < num)
				{
					num = rectangleF.X + num3;
				}
				if (rectangleF.X + num5 < num)
				{
					num = rectangleF.X + num5;
				}
				if (rectangleF.X + num7 < num)
				{
					num = rectangleF.X + num7;
				}
				if (rectangleF.Y + num4 < num2)
				{
					num2 = rectangleF.Y + num4;
				}
				if (rectangleF.Y + num6 < num2)
				{
					num2 = rectangleF.Y + num6;
				}
				if (rectangleF.Y + num12 < num2)
				{
					num2 = rectangleF.Y + num12;
				}
			}
		}
		// num8 and num9 are the smallest x and y offsets among end, start and bend, turned into
		// the shifts num10 and num11 when negative.
		float num8 = ((num7 > ((num3 > num5) ? num5 : num3)) ? ((num3 > num5) ? num5 : num3) : num7);
		float num9 = ((num12 > ((num4 > num6) ? num6 : num4)) ? ((num4 > num6) ? num6 : num4) : num12);
		float num10 = 0f;
		float num11 = 0f;
		if (num8 < 0f)
		{
			num10 = 0f - num8;
		}
		if (num9 < 0f)
		{
			num11 = 0f - num9;
		}
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		System.Drawing.RectangleF rectangleF2 = new System.Drawing.RectangleF(num + num10, num2 + num11, width, height);
		graphicsPath.AddRectangle(rectangleF2);
		// The fill path is disposed straight away; the strokes use a separate path, so the box has
		// no border.
		Brush brush = dataLabel.bepg().aebr().bxdw(graphicsPath);
		renderContext.FillPath(brush, graphicsPath);
		graphicsPath.Dispose();
		System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
		graphicsPath2.StartFigure();
		// The leader goes from the end to the bend and then to the start, drawn as one connected
		// figure.
		graphicsPath2.AddLine(num + num3 + num10, num2 + num4 + num11, num + num7 + num10, num2 + num12 + num11);
		graphicsPath2.AddLine(num + num7 + num10, num2 + num12 + num11, num + num5 + num10, num2 + num6 + num11);
		graphicsPath2.StartFigure();
		// The bar is a vertical line at the start point's x, running the full box height.
		graphicsPath2.AddLine(num + num5 + num10, num2 + num11, num + num5 + num10, num2 + num11 + height);
		LinePen pen = dataLabel.bepg().aebs().axff(graphicsPath2);
		renderContext.DrawPath(pen, graphicsPath2);
		graphicsPath2.Dispose();
	}
}
