/*
 * Builds a closed outline with a half-ellipse cap on one side and straight edges with a pointed
 * end on the other, and narrows the text area to the middle two thirds. Direction 1 or 2 puts the
 * arc on the right. Direction 3 or 4 puts it on the left. Any other value leaves the path with no
 * segments apart from CloseFigure.
 */
namespace Aspose.Cells;

using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ChevronShape2 : ShapeBase
{
	internal ChevronShape2(RenderContext canvas, float left, float top, ShapeRenderer2 shape)
		: base(canvas, left, top, shape)
	{
	}

	internal override GraphicsPath CreatePath(RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		GraphicsPath graphicsPath = new GraphicsPath();
		switch (ShapeInfo.Direction)
		{
		case 1:
		case 2:
			// The arc's ellipse fills the right third of the bounds and sweeps 180 degrees
			// clockwise from the top (270) through the right side to the bottom. With bounds
			// 0,0,90,30 its box spans x 60 to 90.
			graphicsPath.AddArc(x + 2f * width / 3f, y, width / 3f, height, 270f, 180f);
			graphicsPath.AddLine(x + 5f * width / 6f, y + height, x + width / 6f, y + height);
			graphicsPath.AddLine(x + width / 6f, y + height, x, y + height / 2f);
			graphicsPath.AddLine(x, y + height / 2f, x + width / 6f, y);
			graphicsPath.AddLine(x + width / 6f, y, x + 5f * width / 6f, y);
			break;
		case 3:
		case 4:
			// The mirrored arc fills the left third and sweeps from the bottom (90) through the
			// left side to the top.
			graphicsPath.AddArc(x, y, width / 3f, height, 90f, 180f);
			graphicsPath.AddLine(x + width / 6f, y, x + 5f * width / 6f, y);
			graphicsPath.AddLine(x + 5f * width / 6f, y, x + width, y + height / 2f);
			graphicsPath.AddLine(x + width, y + height / 2f, x + 5f * width / 6f, y + height);
			graphicsPath.AddLine(x + 5f * width / 6f, y + height, x + width / 6f, y + height);
			break;
		}
		graphicsPath.CloseFigure();
		return graphicsPath;
	}

	internal override void DrawText(RectangleF bounds)
	{
		bounds = GetTextRectangle(bounds);
		base.DrawText(bounds);
	}

	private RectangleF GetTextRectangle(RectangleF bounds)
	{
		// The text box starts one sixth in and is two thirds wide; a width of 90 gives an offset
		// of 15 and a width of 60.
		float x = bounds.X + bounds.Width / 6f;
		float y = bounds.Y;
		return new RectangleF(x, y, 2f * bounds.Width / 3f, bounds.Height);
	}
}
