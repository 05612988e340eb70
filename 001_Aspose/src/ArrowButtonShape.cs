/// <summary>
/// Paints a shape made of its bounding rectangle and a two-segment open line. The rectangle is
/// filled when GetLeftHandle().aqmb() is false. The line runs from a start point through a middle
/// point to an end point. The three points come from six values in the frame's buyr list when it
/// has more than five entries, and otherwise from built-in defaults; each value is scaled from
/// ShapeScale units to the shape's width or height.
/// </summary>
internal sealed class ArrowButtonShape : ShapeBase
{
	internal ArrowButtonShape(RenderContext context, float offsetX, float offsetY, ShapeOptions2 options)
		: base(context, offsetX, offsetY, options)
	{
	}
	internal override void PaintContent()
	{
		float left, top;
		System.Drawing.Drawing2D.GraphicsPath linePath;
		System.Drawing.Drawing2D.GraphicsPath fillPath = new System.Drawing.Drawing2D.GraphicsPath();
		left = RenderContext2.GetLeft();
		top = RenderContext2.GetTop();
		System.Drawing.RectangleF bounds;
		System.Drawing.Drawing2D.GraphicsPath rectPath;
		float width = RenderContext2.GetWidth();
		float height = RenderContext2.GetHeight();
		float endX;
		float endY;
		float startX;
		float startY;
		float middleX, middleY;
		// Both fallback branches use the same defaults, so a missing frame and a frame with five
		// or fewer values draw the same line.
		if (RenderContext2.GetFrame() != null)
		{
			// buyr holds y before x for each point: indexes 0 and 1 are the start, 2 and 3 the
			// middle, and 4 and 5 the end. Each value v becomes v / ShapeScale times the width or
			// height, so a value equal to ShapeScale spans the full dimension.
			if (RenderContext2.GetFrame().buyr.Count > 5)
			{
				endX = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[5]) / ShapeScale * RenderContext2.GetWidth();
				endY = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[4]) / ShapeScale * RenderContext2.GetHeight();
				startX = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[1]) / ShapeScale * RenderContext2.GetWidth();
				startY = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale * RenderContext2.GetHeight();
				middleX = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[3]) / ShapeScale * RenderContext2.GetWidth();
				middleY = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[2]) / ShapeScale * RenderContext2.GetHeight();
			}
			else
			{
				endX = -46667f / ShapeScale * RenderContext2.GetWidth();
				endY = 112500f / ShapeScale * RenderContext2.GetHeight();
				startX = -8333f / ShapeScale * RenderContext2.GetWidth();
				startY = 18750f / ShapeScale * RenderContext2.GetHeight();
				middleX = -16667f / ShapeScale * RenderContext2.GetWidth();
				middleY = 18750f / ShapeScale * RenderContext2.GetHeight();
			}
		}
		else
		{
			endX = -46667f / ShapeScale * RenderContext2.GetWidth();
			endY = 112500f / ShapeScale * RenderContext2.GetHeight();
			startX = -8333f / ShapeScale * RenderContext2.GetWidth();
			startY = 18750f / ShapeScale * RenderContext2.GetHeight();
			middleX = -16667f / ShapeScale * RenderContext2.GetWidth();
			middleY = 18750f / ShapeScale * RenderContext2.GetHeight();
		}
		bounds = new System.Drawing.RectangleF(left, top, width, height);
		rectPath = new System.Drawing.Drawing2D.GraphicsPath();
		rectPath.AddRectangle(bounds);
		System.Drawing.Brush fillBrush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), rectPath);
		LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
		// The fill is drawn before the line, so the line stays on top of it.
		if (!RenderContext2.GetLeftHandle().aqmb())
		{
			fillPath.AddRectangle(bounds);
			GraphicsCanvas.FillPath(fillBrush, fillPath);
		}
		linePath = new System.Drawing.Drawing2D.GraphicsPath();
		linePath.StartFigure();
		// Point offsets are added to the shape's left and top. Both segments share the middle
		// point, so they join as one open figure.
		linePath.AddLine(left + startX, top + startY, left + middleX, top + middleY);
		linePath.AddLine(left + middleX, top + middleY, left + endX, top + endY);
		GraphicsCanvas.DrawPath(pen, linePath);
		fillPath.Dispose();
		rectPath.Dispose();
		linePath.Dispose();
		lyf(bounds);
	}
}
