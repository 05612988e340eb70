/*
 * Draws a rectangle with one corner cut off and folded over, placed at the shape's offset and
 * sized by the context's rectangle. Render uses Direction to pick the folded corner and builds a
 * five-point outline and a three-point fold triangle. It fills both with the fill from
 * GetLeftHandle when that is set, strokes both with the pen from GetRightHandle when that is set,
 * and then draws the text. The canvas state is saved before anti-aliasing is turned on and
 * restored at the end, so the smoothing change does not carry over to later drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
internal sealed class ArrowShapeRenderer2 : ShapeBase
{
	internal ArrowShapeRenderer2(RenderContext context, float x, float y, ShapeOptions2 shapeOptions)
		: base(context, x, y, (ShapeObject)shapeOptions)
	{
	}

	internal override void Render()
	{
		float left = OffsetX;
		float top = OffsetY;
		float width = RenderContext2.GetRectangle().Width;
		float height = RenderContext2.GetRectangle().Height;
		float ratio = 0f;
		// The fold ratio is 0.17 when there is no frame or the frame has no adjust values.
		// Otherwise it is the first adjust value divided by ShapeScale, and it is used as a
		// fraction of the shorter side.
		ratio = ((RenderContext2.GetFrame() == null) ? 0.17f : ((RenderContext2.GetFrame().AdjustValues.Count <= 0) ? 0.17f : (Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) / ShapeScale)));
		RectangleF rect = new RectangleF(left, top, width, height);
		LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
		// The fold size is based on the shorter side. For width 100, height 60 and ratio 0.17, the
		// fold size is 0.17 * 60 = 10.2.
		float foldSize = ratio * ((width > height) ? height : width);
		GraphicsState state = GraphicsCanvas.Save();
		GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
		PointF[] outline = new PointF[5];
		PointF[] corner = new PointF[3];
		// Direction picks the folded corner: 1 is bottom-right, 2 is top-right, 3 is top-left and
		// 4 is bottom-left. Each case replaces that corner with two points set foldSize along its
		// edges. It places the fold tip 0.8 * foldSize in from the corner on both axes.
		switch (RenderContext2.Direction)
		{
		case 1:
		{
			PointF topLeft = new PointF(left, top);
			PointF topRight = new PointF(left + width, top);
			PointF rightFold = new PointF(left + width, top + height - foldSize);
			PointF bottomFold = new PointF(left + width - foldSize, top + height);
			PointF bottomLeft = new PointF(left, top + height);
			// With a fold size of 10.2, the tip sits 8.16 left of the right edge and 8.16 above
			// the bottom, inside the cut-off triangle.
			PointF foldTip = new PointF(left + width - 0.8f * foldSize, top + height - 0.8f * foldSize);
			outline[0] = topLeft;
			outline[1] = topRight;
			outline[2] = rightFold;
			outline[3] = bottomFold;
			outline[4] = bottomLeft;
			corner[0] = rightFold;
			corner[1] = bottomFold;
			corner[2] = foldTip;
			break;
		}
		case 2:
		{
			PointF topLeft = new PointF(left, top);
			PointF topFold = new PointF(left + width - foldSize, top);
			PointF rightFold = new PointF(left + width, top + foldSize);
			PointF bottomRight = new PointF(left + width, top + height);
			PointF bottomLeft = new PointF(left, top + height);
			PointF foldTip = new PointF(left + width - 0.8f * foldSize, top + 0.8f * foldSize);
			outline[0] = topLeft;
			outline[1] = topFold;
			outline[2] = rightFold;
			outline[3] = bottomRight;
			outline[4] = bottomLeft;
			corner[0] = topFold;
			corner[1] = rightFold;
			corner[2] = foldTip;
			break;
		}
		case 3:
		{
			PointF topFold = new PointF(left + foldSize, top);
			PointF topRight = new PointF(left + width, top);
			PointF bottomRight = new PointF(left + width, top + height);
			PointF bottomLeft = new PointF(left, top + height);
			PointF leftFold = new PointF(left, top + foldSize);
			PointF foldTip = new PointF(left + 0.8f * foldSize, top + 0.8f * foldSize);
			outline[0] = topFold;
			outline[1] = topRight;
			outline[2] = bottomRight;
			outline[3] = bottomLeft;
			outline[4] = leftFold;
			corner[0] = topFold;
			corner[1] = leftFold;
			corner[2] = foldTip;
			break;
		}
		case 4:
		{
			PointF topLeft = new PointF(left, top);
			PointF topRight = new PointF(left + width, top);
			PointF bottomRight = new PointF(left + width, top + height);
			PointF bottomFold = new PointF(left + foldSize, top + height);
			PointF leftFold = new PointF(left, top + height - foldSize);
			PointF foldTip = new PointF(left + 0.8f * foldSize, top + height - 0.8f * foldSize);
			outline[0] = topLeft;
			outline[1] = topRight;
			outline[2] = bottomRight;
			outline[3] = bottomFold;
			outline[4] = leftFold;
			corner[0] = bottomFold;
			corner[1] = leftFold;
			corner[2] = foldTip;
			break;
		}
		}
		if (!RenderContext2.GetLeftHandle().IsNone())
		{
			// The brush is built against the full bounding rectangle rather than the polygon. The
			// same brush fills the outline first and then the fold triangle on top of it.
			GraphicsPath graphicsPath = new GraphicsPath();
			graphicsPath.AddRectangle(rect);
			Brush brush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), graphicsPath);
			GraphicsCanvas.FillPolygon(brush, outline);
			GraphicsCanvas.FillPolygon(brush, corner);
			brush.Dispose();
			graphicsPath.Dispose();
		}
		if (!RenderContext2.GetRightHandle().IsNone())
		{
			// The outline is stroked before the fold triangle, so the triangle's edges are drawn
			// over the outline's diagonal.
			GraphicsCanvas.DrawPolygon(pen, outline);
			GraphicsCanvas.DrawPolygon(pen, corner);
		}
		// Text is drawn while anti-aliasing is still on, and RestoreState then undoes the
		// smoothing change.
		RenderText();
		GraphicsCanvas.RestoreState(state);
	}
}
