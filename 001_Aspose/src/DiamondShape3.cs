/*
 * Draws a diamond whose corners sit on the midpoints of the edges of its box, after Layout has
 * shrunk that box to its centred half-size.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class DiamondShape3 : ShapeBase
{
	internal DiamondShape3(RenderContext renderContext, float offsetX, float offsetY, ShapeRenderer2 renderer)
		: base(renderContext, offsetX, offsetY, renderer)
	{
	}

	internal override GraphicsPath CreatePath(RectangleF bounds)
	{
		// Only the width and height of bounds are used, and the position comes from bucl and bucm.
		// For a 100 by 60 box with both offsets 0, the corners are (50,0), (100,30), (50,60) and
		// (0,30).
		GraphicsPath graphicsPath = new GraphicsPath();
		PointF[] points = new PointF[4];
		points[0] = new PointF(bounds.Width / 2f + bucl, bucm);
		points[1] = new PointF(bounds.Width + bucl, bounds.Height / 2f + bucm);
		points[2] = new PointF(bounds.Width / 2f + bucl, bounds.Height + bucm);
		points[3] = new PointF(bucl, bounds.Height / 2f + bucm);
		for (int i = 0; i < 3; i++)
		{
			graphicsPath.AddLine(points[i], points[i + 1]);
		}
		graphicsPath.AddLine(points[3], points[0]);
		graphicsPath.CloseFigure();
		return graphicsPath;
	}

	internal override void Layout(RectangleF bounds)
	{
		bounds = ShrinkToCenter(bounds);
		base.Layout(bounds);
	}

	private RectangleF ShrinkToCenter(RectangleF bounds)
	{
		// For (0, 0, 100, 60) this gives (25, 15, 50, 30), which keeps the same centre.
		float x = bounds.X + bounds.Width / 4f;
		float y = bounds.Y + bounds.Height / 4f;
		return new RectangleF(x, y, bounds.Width / 2f, bounds.Height / 2f);
	}
}
