/*
 * Draws a ribbon-like shape as five closed paths: a rounded central band, left and right end
 * pieces, and two fold pieces between them. Paint builds all five from the render context's
 * rectangle, fills the band and ends with the fill brush and the folds with the second brush, and
 * then outlines them. It then reports the text area that building the central band stored in
 * textBounds. ComputeDiamondPoints is a separate static helper that gives four points for a bounds
 * rectangle.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

internal sealed class ShapeFrame : ShapeBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private float halfCenterWidth;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private float bandHeight;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private RectangleF textBounds;

	internal ShapeFrame(RenderContext context, float left, float top, ShapeOptions2 options)
		: base(context, left, top, options)
	{
		// textBounds starts as the options rectangle at the given position and is replaced
		// whenever segment 0 is built.
		textBounds = new RectangleF(left, top, options.GetRectangle().Width, options.GetRectangle().Height);
		if (!RenderContext2.IsLocked2())
		{
			RenderContext2.xbq(180);
		}
		else
		{
			RenderContext2.xbq(0);
		}
	}

	internal override void Paint()
	{
		float left = RenderContext2.GetLeft();
		float top = RenderContext2.GetTop();
		float width = RenderContext2.GetWidth();
		float height = RenderContext2.GetHeight();
		RectangleF rect = new RectangleF(left, top, width, height);
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddRectangle(rect);
		Brush fillBrush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), graphicsPath);
		Brush shadeBrush = ShapeGeometry.CreateFallbackBrush(RenderContext2.GetLeftHandle(), graphicsPath);
		LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
		GraphicsPath centerPath = BuildSegmentPath(left, top, width, height, 0);
		GraphicsPath leftEndPath = BuildSegmentPath(left, top, width, height, 1);
		GraphicsPath rightEndPath = BuildSegmentPath(left, top, width, height, 2);
		GraphicsPath leftFoldPath = BuildSegmentPath(left, top, width, height, 3);
		GraphicsPath rightFoldPath = BuildSegmentPath(left, top, width, height, 4);
		// Fills come before outlines so the strokes lie on top; the fill pass is skipped when the
		// left handle's aqmb() holds, and the outline pass when the right handle's bera() holds.
		if (!RenderContext2.GetLeftHandle().aqmb())
		{
			GraphicsCanvas.FillPath(fillBrush, centerPath);
			GraphicsCanvas.FillPath(fillBrush, leftEndPath);
			GraphicsCanvas.FillPath(fillBrush, rightEndPath);
			GraphicsCanvas.FillPath(shadeBrush, leftFoldPath);
			GraphicsCanvas.FillPath(shadeBrush, rightFoldPath);
		}
		if (!RenderContext2.GetRightHandle().bera())
		{
			GraphicsCanvas.DrawPath(pen, centerPath);
			GraphicsCanvas.DrawPath(pen, leftEndPath);
			GraphicsCanvas.DrawPath(pen, rightEndPath);
			GraphicsCanvas.DrawPath(pen, leftFoldPath);
			GraphicsCanvas.DrawPath(pen, rightFoldPath);
		}
		// UpdateBounds must follow the BuildSegmentPath calls, since building segment 0 is what
		// refreshes textBounds.
		UpdateBounds();
		fillBrush?.Dispose();
		shadeBrush?.Dispose();
		graphicsPath.Dispose();
		centerPath.Dispose();
		leftEndPath.Dispose();
		rightEndPath.Dispose();
		leftFoldPath.Dispose();
		rightFoldPath.Dispose();
		pen.Dispose();
	}

	/// <summary>
	/// segment picks the piece: 0 is the central band, 1 the left end, 2 the right end, 3 the left
	/// fold, and any other value the right fold. bandHeight and halfCenterWidth come from
	/// RenderContext2's size and the frame's first two buyr values divided by ShapeScale. They fall
	/// back to 16667 and 50000 when there is no frame or fewer than two values. Paint passes that
	/// same size as the parameters.
	/// </summary>
	public GraphicsPath BuildSegmentPath(float left, float top, float width, float height, int segment)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		if (RenderContext2.GetFrame() != null)
		{
			if (RenderContext2.GetFrame().buyr.Count > 1)
			{
				bandHeight = RenderContext2.GetHeight() * Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / (float)ShapeScale;
				halfCenterWidth = RenderContext2.GetWidth() / 2f * Convert.ToSingle(RenderContext2.GetFrame().buyr[1]) / (float)ShapeScale;
			}
			else
			{
				bandHeight = RenderContext2.GetHeight() * 16667f / (float)ShapeScale;
				halfCenterWidth = RenderContext2.GetWidth() / 2f * 50000f / (float)ShapeScale;
			}
		}
		else
		{
			bandHeight = RenderContext2.GetHeight() * 16667f / (float)ShapeScale;
			halfCenterWidth = RenderContext2.GetWidth() / 2f * 50000f / (float)ShapeScale;
		}
		// foldHeight works out equal to bandHeight. Example: width 200, height 120,
		// halfCenterWidth 75 and bandHeight 20 give inset 25, bodyHeight 100 and foldHeight 20, so
		// the band spans x 25–175 and y 20–120 from the top-left corner.
		float inset = width / 2f - halfCenterWidth;
		float bodyHeight = height - bandHeight;
		float foldHeight = height - bodyHeight;
		switch (segment)
		{
		case 0:
			// Corners are quarter arcs 0.0555·width wide and foldHeight/2 tall; the straight edges
			// start 0.0277·width in, half an arc width, so lines and arcs meet.
			graphicsPath.AddArc(left + inset, top + foldHeight / 2f, 0.0555f * width, foldHeight / 2f, 180f, -90f);
			graphicsPath.AddLine(left + inset + 0.0277f * width, top + foldHeight, left + width - 0.0277f * width - inset, top + foldHeight);
			graphicsPath.AddArc(left + 0.9445f * width - inset, top + foldHeight / 2f, 0.0555f * width, foldHeight / 2f, 90f, -90f);
			graphicsPath.AddLine(left + width - inset, top + 3f * foldHeight / 4f, left + width - inset, top + height - foldHeight / 4f);
			graphicsPath.AddArc(left + width - 0.0555f * width - inset, top + height - foldHeight / 2f, 0.0555f * width, foldHeight / 2f, 0f, 90f);
			graphicsPath.AddLine(left + width - inset - 0.0277f * width, top + height, left + inset + 0.0277f * width, top + height);
			graphicsPath.AddArc(left + inset, top + height - foldHeight / 2f, 0.0555f * width, foldHeight / 2f, 90f, 90f);
			graphicsPath.CloseFigure();
			// The text area is the band's inner rectangle below the top fold.
			textBounds = new RectangleF(left + inset, top + foldHeight, width - 2f * inset, bodyHeight);
			break;
		case 1:
			graphicsPath.AddLine(left, top + height - foldHeight, left + inset, top + height - foldHeight);
			graphicsPath.AddLine(left + inset, top + height - foldHeight, left + inset, top + 3f * foldHeight / 4f);
			graphicsPath.AddArc(left + inset, top + foldHeight / 2f, 0.0555f * width, foldHeight / 2f, 180f, 90f);
			graphicsPath.AddLine(left + inset + 0.0277f * width, top + foldHeight / 2f, left + inset + 0.1f * width, top + foldHeight / 2f);
			graphicsPath.AddArc(left + inset + 0.07225f * width, top, 0.0555f * width, foldHeight / 2f, 90f, -180f);
			graphicsPath.AddLine(left + inset + 0.1f * width, top, left, top);
			// The closing edge runs from the outer top corner to a notch 0.125·width in and
			// bodyHeight/2 down, which forms the cut end.
			graphicsPath.AddLine(left, top, left + 0.125f * width, top + bodyHeight / 2f);
			graphicsPath.CloseFigure();
			break;
		case 2:
			graphicsPath.AddLine(left + width, top + height - foldHeight, left + width - inset, top + height - foldHeight);
			graphicsPath.AddLine(left + width - inset, top + height - foldHeight, left + width - inset, top + 3f * foldHeight / 4f);
			graphicsPath.AddArc(left + 0.9445f * width - inset, top + foldHeight / 2f, 0.0555f * width, foldHeight / 2f, 0f, -90f);
			graphicsPath.AddLine(left + 0.97225f * width - inset, top + foldHeight / 2f, left + 0.89995f * width - inset, top + foldHeight / 2f);
			graphicsPath.AddArc(left + 0.8722f * width - inset, top, 0.0555f * width, foldHeight / 2f, 90f, 180f);
			graphicsPath.AddLine(left + 0.89995f * width - inset, top, left + width, top);
			graphicsPath.AddLine(left + width, top, left + 0.875f * width, top + bodyHeight / 2f);
			graphicsPath.CloseFigure();
			break;
		case 3:
			graphicsPath.AddArc(left + inset, top + foldHeight / 2f, 0.0555f * width, foldHeight / 2f, 90f, 180f);
			graphicsPath.AddLine(left + inset + 0.0277f * width, top + foldHeight / 2f, left + inset + 0.1f * width, top + foldHeight / 2f);
			graphicsPath.AddArc(left + inset + 0.07225f * width, top, 0.0555f * width, foldHeight / 2f, 90f, -90f);
			// The vertical edge drops to top + foldHeight, the level of the band's top edge.
			graphicsPath.AddLine(left + inset + 0.12775f * width, top + foldHeight / 4f, left + inset + 0.12775f * width, top + foldHeight);
			graphicsPath.CloseFigure();
			break;
		default:
			// Mirror of case 3 about the center, reached by segment 4 and any other value.
			graphicsPath.AddArc(left + 0.9445f * width - inset, top + foldHeight / 2f, 0.0555f * width, foldHeight / 2f, 90f, -180f);
			graphicsPath.AddLine(left + 0.97225f * width - inset, top + foldHeight / 2f, left + 0.89995f * width - inset, top + foldHeight / 2f);
			graphicsPath.AddArc(left + 0.8722f * width - inset, top, 0.0555f * width, foldHeight / 2f, 90f, 90f);
			graphicsPath.AddLine(left + 0.8722f * width - inset, top + foldHeight / 4f, left + 0.8722f * width - inset, top + foldHeight);
			graphicsPath.CloseFigure();
			break;
		}
		return graphicsPath;
	}

	/// <summary>
	/// Uses no instance state. fold is height·0.16667 unless the geometry has adjust values; then
	/// the first value is used directly as the fraction, unlike the buyr values, which are divided
	/// by ShapeScale. Example: bounds (0, 0, 100, 60) with no geometry give fold 10.0002 and the
	/// points (50, 10.0002), (12.77, 24.9999), (50, 60) and (87.23, 24.9999).
	/// </summary>
	internal static PointF[] ComputeDiamondPoints(RectangleF bounds, Geometry geometry)
	{
		float width = bounds.Width;
		float height = bounds.Height;
		float left = bounds.X;
		float top = bounds.Y;
		float right = bounds.X + width;
		float bottom = bounds.Y + height;
		float centerX = left + width / 2f;
		float fold = height * 0.16667f;
		if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
		{
			fold = height * (float)geometry.ShapeAdjustValues[0].Value;
		}
		PointF[] points = new PointF[4];
		points[0] = new PointF(centerX, top + fold);
		points[1] = new PointF(left + 0.1277f * width, top + (height - fold) / 2f);
		points[2] = new PointF(centerX, bottom);
		points[3] = new PointF(right - 0.1277f * width, points[1].Y);
		return points;
	}

	internal override void UpdateBounds()
	{
		// Passes the latest textBounds to the base through lyf.
		base.lyf(textBounds);
	}
}
