/*
 * Draws a slanted four-sided outline whose top and bottom edges are shifted by a fifth of the
 * width, and narrows the text area by the same inset on both sides.
 */
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ArrowHeadRenderer : ShapeBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static float insetRatio = 0.2f;

	internal ArrowHeadRenderer(RenderContext context, float x, float y, ShapeRenderer2 shape)
		: base(context, x, y, shape)
	{
	}

	internal override GraphicsPath CreatePath(RectangleF bounds)
	{
		PointF[] array = new PointF[4];
		// With a width of 100 the inset is 20; points are placed from offsetX and offsetY, not
		// from bounds.X and bounds.Y.
		float num = insetRatio * bounds.Width;
		switch (shape.Direction)
		{
		// Directions 1 and 3 shift the top edge right and the bottom edge left; 2 and 4 slant the
		// opposite way.
		case 1:
		case 3:
			array[0] = new PointF(num + offsetX, offsetY);
			array[1] = new PointF(bounds.Width + offsetX, offsetY);
			array[2] = new PointF(bounds.Width - num + offsetX, bounds.Height + offsetY);
			array[3] = new PointF(offsetX, bounds.Height + offsetY);
			break;
		case 2:
		case 4:
			array[0] = new PointF(offsetX, offsetY);
			array[1] = new PointF(bounds.Width - num + offsetX, offsetY);
			array[2] = new PointF(bounds.Width + offsetX, bounds.Height + offsetY);
			array[3] = new PointF(num + offsetX, bounds.Height + offsetY);
			break;
		}
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddPolygon(array);
		return graphicsPath;
	}

	internal override void DrawText(RectangleF bounds)
	{
		bounds = GetTextBounds(bounds);
		base.DrawText(bounds);
	}

	private RectangleF GetTextBounds(RectangleF bounds)
	{
		float num = insetRatio * bounds.Width;
		float x = bounds.X + num;
		float y = bounds.Y;
		// For X 10 and width 100 the text box starts at 30 and is 60 wide.
		return new RectangleF(x, y, bounds.Width - 2f * num, bounds.Height);
	}
}
