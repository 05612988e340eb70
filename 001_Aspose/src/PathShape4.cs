/// <summary>
/// Draws a five-part outline shape inside the render bounds: a band across the middle, two side
/// pieces reaching the left and right edges, and two folds under the band ends. The constructor may
/// apply a flip transform chosen by a render flag. DrawOverlay builds each part through
/// BuildShapePath and fills the five paths with BrushFactory2 brushes, using a gradient for the
/// last two, then strokes them all with one pen. BuildShapePath derives two insets from up to two
/// adjustment entries of the shape frame and stores them in fields that every call overwrites.
/// </summary>
internal sealed class PathShape4 : ShapeBase
{
	/// <summary>
	/// Recomputed at the start of every BuildShapePath call, so between calls it only reflects the
	/// last part built.
	/// </summary>
	private float horizontalInset;

	private float verticalInset;

	internal PathShape4(RenderContext context, float left, float top, ShapeRenderer2 renderer)
		: base(context, left, top, renderer)
	{
		// Mode 1 mirrors vertically about the bounds height, 3 mirrors both axes, and 4 mirrors
		// horizontally about the bounds width; 0 and any other value leave the transform alone.
		// Each flip calls Restore on the canvas before multiplying in its matrix.
		int flipMode = RenderContext2.xau;
		if (flipMode != 0)
		{
			if (flipMode != 1)
			{
				if (flipMode != 3)
				{
					if (flipMode == 4)
					{
						// Matrix(-1, 0, 0, 1, W, 0) maps x to W - x; with a width of 100, a point
						// at x 10 lands at 90.
						System.Drawing.Drawing2D.Matrix matrix = new global::System.Drawing.Drawing2D.Matrix(-1f, 0f, 0f, 1f, RenderContext2.GetBounds().Width, 0f);
						GraphicsCanvas.Restore();
						GraphicsCanvas.MultiplyTransform(matrix);
					}
				}
				else
				{
					System.Drawing.Drawing2D.Matrix matrix = new global::System.Drawing.Drawing2D.Matrix(-1f, 0f, 0f, -1f, RenderContext2.GetBounds().Width, RenderContext2.GetBounds().Height);
					GraphicsCanvas.Restore();
					GraphicsCanvas.MultiplyTransform(matrix);
				}
				return;
			}
			System.Drawing.Drawing2D.Matrix matrix2 = new global::System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, -1f, 0f, RenderContext2.GetBounds().Height);
			GraphicsCanvas.Restore();
			GraphicsCanvas.MultiplyTransform(matrix2);
		}
	}

	internal override void DrawOverlay()
	{
		float x = RenderContext2.GetLeft();
		float left = RenderContext2.GetTop();
		float width = RenderContext2.GetWidth();
		float height = RenderContext2.GetHeight();
		global::System.Drawing.RectangleF rectangleF = new global::System.Drawing.RectangleF(x, left, width, height);
		global::System.Drawing.Drawing2D.GraphicsPath graphicsPath = new global::System.Drawing.Drawing2D.GraphicsPath();
		graphicsPath.AddRectangle(rectangleF);
		global::BrushFactory2.GetFillBrush(RenderContext2.GetLeftHandle(), graphicsPath);
		global::LinePen penInfo = global::BrushFactory2.CreateLinePen(RenderContext2.GetRightHandle());
		global::System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = BuildShapePath(x, left, width, height, 0);
		global::System.Drawing.Brush brush = global::BrushFactory2.GetFillBrush(RenderContext2.GetLeftHandle(), graphicsPath2);
		global::System.Drawing.Drawing2D.GraphicsPath graphicsPath3 = BuildShapePath(x, left, width, height, 1);
		global::System.Drawing.Brush brush2 = global::BrushFactory2.GetFillBrush(RenderContext2.GetLeftHandle(), graphicsPath3);
		global::System.Drawing.Drawing2D.GraphicsPath graphicsPath4 = BuildShapePath(x, left, width, height, 2);
		global::System.Drawing.Brush brush3 = global::BrushFactory2.GetFillBrush(RenderContext2.GetLeftHandle(), graphicsPath4);
		global::System.Drawing.Drawing2D.GraphicsPath graphicsPath5 = BuildShapePath(x, left, width, height, 3);
		global::System.Drawing.Brush brush4 = global::BrushFactory2.GetGradientFillBrush(RenderContext2.GetLeftHandle(), graphicsPath5, 0.8f, 0f);
		global::System.Drawing.Drawing2D.GraphicsPath graphicsPath6 = BuildShapePath(x, left, width, height, 4);
		global::System.Drawing.Brush brush5 = global::BrushFactory2.GetGradientFillBrush(RenderContext2.GetLeftHandle(), graphicsPath6, 0.8f, 0f);
		// Fills are skipped when the fill handle's aqmb returns true, and outlines when the line
		// handle's bera does. Fills run first, so the outlines are drawn on top of them.
		if (!RenderContext2.GetLeftHandle().aqmb())
		{
			GraphicsCanvas.FillPath(brush, graphicsPath2);
			GraphicsCanvas.FillPath(brush2, graphicsPath3);
			GraphicsCanvas.FillPath(brush3, graphicsPath4);
			GraphicsCanvas.FillPath(brush4, graphicsPath5);
			GraphicsCanvas.FillPath(brush5, graphicsPath6);
		}
		if (!RenderContext2.GetRightHandle().bera())
		{
			GraphicsCanvas.DrawPath(penInfo, graphicsPath2);
			GraphicsCanvas.DrawPath(penInfo, graphicsPath3);
			GraphicsCanvas.DrawPath(penInfo, graphicsPath4);
			GraphicsCanvas.DrawPath(penInfo, graphicsPath5);
			GraphicsCanvas.DrawPath(penInfo, graphicsPath6);
		}
		base.lef();
	}

	internal global::System.Drawing.Drawing2D.GraphicsPath BuildShapePath(float left, float top, float boxWidth, float boxHeight, int part)
	{
		global::System.Drawing.Drawing2D.GraphicsPath graphicsPath = new global::System.Drawing.Drawing2D.GraphicsPath();
		if (RenderContext2.GetFrame().buyr.Count == 2)
		{
			// With two adjustment entries, the first entry's row scales the height into
			// verticalInset, and ShapeScale minus the second entry's row scales a third of the
			// width into horizontalInset. For example, a height of 200, a row of 250 and a
			// ShapeScale of 1000 give a verticalInset of 50.
			verticalInset = (float)RenderContext2.GetHeight() * global::System.Convert.ToSingle(((global::IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / (float)ShapeScale;
			horizontalInset = (float)RenderContext2.GetWidth() / 3f * global::System.Convert.ToSingle(ShapeScale - ((global::IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow()) / (float)ShapeScale;
		}
		else if (RenderContext2.GetFrame().buyr.Count == 1)
		{
			// With one entry, its column picks the inset it adjusts: column 327 drives the
			// vertical inset and 328 the horizontal one, while the other inset takes its default
			// constant.
			if (((global::IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 327)
			{
				verticalInset = (float)RenderContext2.GetHeight() * global::System.Convert.ToSingle(((global::IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / (float)ShapeScale;
			}
			else
			{
				verticalInset = (float)RenderContext2.GetHeight() * 5452f / (float)ShapeScale;
			}
			if (((global::IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 328)
			{
				horizontalInset = (float)RenderContext2.GetWidth() / 3f * global::System.Convert.ToSingle(ShapeScale - ((global::IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / (float)ShapeScale;
			}
			else
			{
				horizontalInset = (float)RenderContext2.GetWidth() / 3f * 18753f / (float)ShapeScale;
			}
		}
		else
		{
			// With no entries, or more than two, both insets take the default constants 5452 and
			// 18753 over ShapeScale.
			verticalInset = (float)RenderContext2.GetHeight() * 5452f / (float)ShapeScale;
			horizontalInset = (float)RenderContext2.GetWidth() / 3f * 18753f / (float)ShapeScale;
		}
		// num is the gap between the box side and the band, half the width less horizontalInset;
		// num2 is the box height less verticalInset, so num3 equals verticalInset. For example, a
		// width of 300 with a horizontalInset of 40 gives num 110.
		float num = boxWidth / 2f - horizontalInset;
		float num2 = boxHeight - verticalInset;
		float num3 = boxHeight - num2;
		// Part 0 outlines the band in two open figures. Its corner arcs are 0.0555 of the width
		// wide and num3/2 high, and 0.0277 is about half that width, so the straight lines start
		// where the arcs end.
		if (part == 0)
		{
			global::System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = graphicsPath;
			float x = left + num;
			float y = top + num2;
			float width = 0.0555f * boxWidth;
			float num4 = num3 / 2f;
			float startAngle = 180f;
			float sweepAngle = 90f;
			graphicsPath2.AddArc(x, y, width, num4, startAngle, sweepAngle);
			graphicsPath.AddLine(left + num + 0.0277f * boxWidth, top + num2, left + boxWidth - 0.0277f * boxWidth - num, top + num2);
			graphicsPath.AddArc(left + boxWidth - 0.0555f * boxWidth - num, top + num2, 0.0555f * boxWidth, num3 / 2f, -90f, 90f);
			graphicsPath.StartFigure();
			graphicsPath.AddLine(left + boxWidth - num, top + boxHeight - 3f * num3 / 4f, left + boxWidth - num, top + num3 / 4f);
			graphicsPath.AddArc(left + boxWidth - 0.0555f * boxWidth - num, top, 0.0555f * boxWidth, num3 / 2f, 0f, -90f);
			graphicsPath.AddLine(left + boxWidth - num - 0.0277f * boxWidth, top, left + num + 0.0277f * boxWidth, top);
			graphicsPath.AddArc(left + num, top, 0.0555f * boxWidth, num3 / 2f, 270f, -90f);
			graphicsPath.AddLine(left + num, top + num3 / 4f, left + num, top + boxHeight - 3f * num3 / 4f);
		}
		else if (part == 1)
		{
			graphicsPath.AddLine(left, top + num3, left + num, top + num3);
			graphicsPath.AddLine(left + num, top + num3, left + num, top + boxHeight - 3f * num3 / 4f);
			global::System.Drawing.Drawing2D.GraphicsPath graphicsPath3 = graphicsPath;
			float x = left + num;
			float y = top + num2;
			float width = 0.0555f * boxWidth;
			float num4 = num3 / 2f;
			float startAngle = 180f;
			float sweepAngle = -90f;
			graphicsPath3.AddArc(x, y, width, num4, startAngle, sweepAngle);
			graphicsPath.AddLine(left + num + 0.0277f * boxWidth, top + boxHeight - num3 / 2f, left + num + 0.1f * boxWidth, top + boxHeight - num3 / 2f);
			graphicsPath.AddArc(left + num + 0.0722f * boxWidth, top + num2 + num3 / 2f, 0.0555f * boxWidth, num3 / 2f, 270f, 180f);
			graphicsPath.AddLine(left, top + boxHeight, left + 0.125f * boxWidth, top + num3 + num2 / 2f);
			graphicsPath.AddLine(left + 0.125f * boxWidth, top + num3 + num2 / 2f, left, top + num3);
			graphicsPath.CloseFigure();
		}
		else if (part == 2)
		{
			// Part 2 mirrors part 1 on the right side, with the notch point at seven eighths of
			// the width.
			graphicsPath.AddLine(left + boxWidth, top + num3, left + boxWidth - num, top + num3);
			graphicsPath.AddLine(left + boxWidth - num, top + num3, left + boxWidth - num, top + boxHeight - 3f * num3 / 4f);
			graphicsPath.AddArc(left + boxWidth - 0.0555f * boxWidth - num, top + num2, 0.0555f * boxWidth, num3 / 2f, 0f, 90f);
			graphicsPath.AddArc(left + boxWidth - num - 0.1277f * boxWidth, top + num2 + num3 / 2f, 0.0555f * boxWidth, num3 / 2f, 270f, -180f);
			graphicsPath.AddLine(left + boxWidth, top + boxHeight, left + 0.875f * boxWidth, top + num3 + num2 / 2f);
			graphicsPath.AddLine(left + 0.875f * boxWidth, top + num3 + num2 / 2f, left + boxWidth, top + num3);
			graphicsPath.CloseFigure();
		}
		else if (part == 3)
		{
			// Parts 3 and 4 are the folds under the band ends, each an arc pair followed by a
			// separate open figure of two lines; DrawOverlay fills them with gradient brushes.
			global::System.Drawing.Drawing2D.GraphicsPath graphicsPath4 = graphicsPath;
			float x = left + num;
			float y = top + num2;
			float width = 0.0555f * boxWidth;
			float num4 = num3 / 2f;
			float startAngle = 270f;
			float sweepAngle = -180f;
			graphicsPath4.AddArc(x, y, width, num4, startAngle, sweepAngle);
			graphicsPath.AddArc(left + num + 0.0722f * boxWidth, top + num2 + num3 / 2f, 0.0555f * boxWidth, num3 / 2f, 270f, 90f);
			graphicsPath.StartFigure();
			graphicsPath.AddLine(left + num + 0.1277f * boxWidth, top + boxHeight - num3 / 4f, left + num + 0.1277f * boxWidth, top + num2);
			graphicsPath.AddLine(left + num + 0.1277f * boxWidth, top + num2, left + num + 0.0277f * boxWidth, top + num2);
		}
		else
		{
			global::System.Drawing.Drawing2D.GraphicsPath graphicsPath5 = graphicsPath;
			float x = left + boxWidth - 0.0555f * boxWidth - num;
			float y = top + num2;
			float width = 0.0555f * boxWidth;
			float num4 = num3 / 2f;
			float startAngle = 270f;
			float sweepAngle = 180f;
			graphicsPath5.AddArc(x, y, width, num4, startAngle, sweepAngle);
			graphicsPath.AddArc(left + boxWidth - num - 0.1277f * boxWidth, top + num2 + num3 / 2f, 0.0555f * boxWidth, num3 / 2f, 270f, -90f);
			graphicsPath.StartFigure();
			graphicsPath.AddLine(left + boxWidth - num - 0.1277f * boxWidth, top + boxHeight - num3 / 4f, left + boxWidth - num - 0.1277f * boxWidth, top + num2);
			graphicsPath.AddLine(left + boxWidth - num - 0.1277f * boxWidth, top + num2, left + boxWidth - num - 0.0277f * boxWidth, top + num2);
		}
		return graphicsPath;
	}
}
