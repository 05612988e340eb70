/*
 * Builds a five-sided pointed outline and its text inset. The apex points up or down depending on
 * ShapeInfo.Orientation. GetPath uses only the size of bounds and takes OffsetX and OffsetY as the
 * origin. CreateHexagonPoints builds the upward outline from the position of bounds and adds a
 * bottom-center point.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PointedShape : ShapeBase
{
	internal PointedShape(RenderContext context, float offsetX, float offsetY, ShapeOptions2 options)
		: base(context, offsetX, offsetY, options)
	{
	}

	internal override RectangleF GetInsetRect(RectangleF bounds)
	{
		RectangleF rectangleF = ShapeInfo.GetRectangle();
		// The insets come from the shape's own rectangle, not from bounds. For a 100 by 50 shape,
		// X moves by 20 and Y by 12, width shrinks by 40, and height shrinks by only 12, so the
		// bottom edge stays where it was.
		float insetX = rectangleF.Width * 0.2f;
		rectangleF = ShapeInfo.GetRectangle();
		float insetY = rectangleF.Height * 0.24f;
		bounds.X += insetX;
		bounds.Y += insetY;
		bounds.Width -= 2f * insetX;
		bounds.Height -= insetY;
		return base.GetInsetRect(bounds);
	}

	internal override GraphicsPath GetPath(RectangleF bounds)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		PointF[] array = new PointF[5];
		switch (ShapeInfo.Orientation)
		{
		case 1:
		case 4:
			// Orientations 1 and 4 put the apex at top center, the side corners at 38% of the
			// height, and the base from 19% to 81% of the width. For 100 by 100 bounds this gives
			// (50,0), (100,38), (81,100), (19,100) and (0,38) before the offsets.
			array[0] = new PointF(bounds.Width / 2f + OffsetX, OffsetY);
			array[1] = new PointF(bounds.Width + OffsetX, bounds.Height / 2f - bounds.Height / 2f * 0.24f + OffsetY);
			array[2] = new PointF(bounds.Width / 2f + bounds.Width / 2f * 0.62f + OffsetX, bounds.Height + OffsetY);
			array[3] = new PointF(bounds.Width / 2f - bounds.Width / 2f * 0.62f + OffsetX, bounds.Height + OffsetY);
			array[4] = new PointF(OffsetX, bounds.Height / 2f - bounds.Height / 2f * 0.24f + OffsetY);
			break;
		case 2:
		case 3:
			// Orientations 2 and 3 flip this vertically: the top edge runs from 19% to 81% of the
			// width, the side corners sit at 62% of the height, and the apex is at bottom center.
			array[0] = new PointF(OffsetX + bounds.Width / 2f * 0.38f, OffsetY);
			array[1] = new PointF(bounds.Width / 2f + bounds.Width / 2f * 0.62f + OffsetX, OffsetY);
			array[2] = new PointF(bounds.Width + OffsetX, bounds.Height / 2f + bounds.Height / 2f * 0.24f + OffsetY);
			array[3] = new PointF(bounds.Width / 2f + OffsetX, OffsetY + bounds.Height);
			array[4] = new PointF(OffsetX, bounds.Height / 2f + bounds.Height / 2f * 0.24f + OffsetY);
			break;
		}
		graphicsPath.AddLine(array[0], array[1]);
		graphicsPath.AddLine(array[1], array[2]);
		graphicsPath.AddLine(array[2], array[3]);
		graphicsPath.AddLine(array[3], array[4]);
		graphicsPath.AddLine(array[4], array[0]);
		graphicsPath.CloseFigure();
		return graphicsPath;
	}

	internal static PointF[] CreateHexagonPoints(RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		float centerX = x + width / 2f;
		float centerY = y + height / 2f;
		return new PointF[6]
		{
			new PointF(centerX, y),
			new PointF(x, centerY - height / 2f * 0.24f),
			new PointF(centerX - width / 2f * 0.62f, y + height),
			new PointF(centerX, y + height),
			new PointF(centerX + width / 2f * 0.62f, y + height),
			new PointF(x + width, centerY - height / 2f * 0.24f)
		};
	}
}
