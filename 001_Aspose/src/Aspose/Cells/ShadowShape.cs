/*
 * Builds a GraphicsPath holding the bounds rectangle and, as a separate figure, one line. The
 * line's ends come from the frame's buyr values or from fixed fallbacks, are scaled to the render
 * context, and may be mirrored about its center.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells;

internal sealed class ShadowShape : ShapeBase
{
	internal ShadowShape(RenderContext context, float left, float top, ShapeOptions2 options)
		: base(context, left, top, (ShapeObject)options)
	{
	}

	internal override GraphicsPath BuildShadowPath(RectangleF bounds)
	{
		GraphicsPath path = new GraphicsPath();
		float left = bounds.X;
		float top = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		float lineStartY;
		float lineStartX;
		float lineEndY;
		float lineEndX;
		// A missing frame and a buyr with fewer than four items both fall back to the same four
		// constants.
		if (RenderContext2.GetFrame() != null)
		{
			// buyr is indexed up to [3], so it is read only when it holds at least four values.
			if (RenderContext2.GetFrame().buyr.Count > 3)
			{
				// buyr is read in y, x, y, x order: even indexes are scaled by height and odd ones
				// by width, each after dividing by ShapeScale. Each element must be convertible by
				// Convert.ToSingle.
				lineStartY = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale * RenderContext2.GetHeight();
				lineStartX = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[1]) / ShapeScale * RenderContext2.GetWidth();
				lineEndY = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[2]) / ShapeScale * RenderContext2.GetHeight();
				lineEndX = System.Convert.ToSingle(RenderContext2.GetFrame().buyr[3]) / ShapeScale * RenderContext2.GetWidth();
			}
			else
			{
				lineStartY = 18750f / ShapeScale * RenderContext2.GetHeight();
				lineStartX = -8333f / ShapeScale * RenderContext2.GetWidth();
				lineEndY = 112500f / ShapeScale * RenderContext2.GetHeight();
				lineEndX = -38333f / ShapeScale * RenderContext2.GetWidth();
			}
		}
		else
		{
			lineStartY = 18750f / ShapeScale * RenderContext2.GetHeight();
			lineStartX = -8333f / ShapeScale * RenderContext2.GetWidth();
			lineEndY = 112500f / ShapeScale * RenderContext2.GetHeight();
			lineEndX = -38333f / ShapeScale * RenderContext2.GetWidth();
		}
		float startX = lineStartX;
		float startY = lineStartY;
		float endX = lineEndX;
		float endY = lineEndY;
		float offsetX = 0f;
		float offsetY = 0f;
		// The center and the scaling use RenderContext2's width and height, not bounds, so the
		// line ends are offsets from the top-left corner of bounds.
		PointF center = new PointF(RenderContext2.GetWidth() / 2f, RenderContext2.GetHeight() / 2f);
		// IsPrinted mirrors both X values about the center: with a width of 100 the center is 50,
		// so a startX of 20 becomes 80. IsLocked2 does the same for Y.
		if (RenderContext2.IsPrinted())
		{
			float startDeltaX = center.X - startX;
			float endDeltaX = center.X - endX;
			startX = center.X + startDeltaX;
			endX = center.X + endDeltaX;
		}
		if (RenderContext2.IsLocked2())
		{
			float startDeltaY = center.Y - startY;
			float endDeltaY = center.Y - endY;
			startY = center.Y + startDeltaY;
			endY = center.Y + endDeltaY;
		}
		if (RenderContext2.xax)
		{
			RectangleF rect = new RectangleF(left, top, width, height);
			path.AddRectangle(rect);
			// StartFigure keeps the line from being joined to the rectangle's outline as a single
			// figure.
			path.StartFigure();
			path.AddLine(left + startX, top + startY, left + endX, top + endY);
		}
		else
		{
			RectangleF rect2 = new RectangleF(left + offsetX, top + offsetY, width, height);
			path.AddRectangle(rect2);
			path.StartFigure();
			path.AddLine(left + startX + offsetX, top + startY + offsetY, left + endX + offsetX, top + endY + offsetY);
		}
		return path;
	}
}
