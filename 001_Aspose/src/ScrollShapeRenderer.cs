/*
 * Builds a capsule-shaped outline path and shrinks the rectangle before the base class draws it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ScrollShapeRenderer : ShapeBase
{
	internal ScrollShapeRenderer(RenderContext context, float lighten, float darken, ShapeRenderer2 shape)
		: base(context, lighten, darken, shape)
	{
	}

	internal override GraphicsPath CreateOutlinePath(RectangleF fRectangleF_0)
	{
		float x = fRectangleF_0.X;
		float y = fRectangleF_0.Y;
		float width = fRectangleF_0.Width;
		float height = fRectangleF_0.Height;
		GraphicsPath graphicsPath = new GraphicsPath();
		// GDI+ arcs run clockwise from the positive x-axis, so 270° sweeping 180° is the right
		// half of an ellipse in the rightmost 30% of the width. For width 100 at x 0, that ellipse
		// spans x 70 to 100.
		graphicsPath.AddArc(x + 0.7f * width, y, 0.3f * width, height, 270f, 180f);
		graphicsPath.AddLine(x + 0.85f * width, y + height, x + 0.15f * width, y + height);
		graphicsPath.AddArc(x, y, 0.3f * width, height, 90f, 180f);
		graphicsPath.AddLine(x + 0.15f * width, y, x + 0.85f * width, y);
		return graphicsPath;
	}

	internal override void Draw(RectangleF fRectangleF_0)
	{
		fRectangleF_0 = this.HandleLine(fRectangleF_0);
		base.Draw(fRectangleF_0);
	}

	private RectangleF HandleLine(RectangleF fRectangleF_0)
	{
		float width;
		float height;
		float x;
		float y;
		// The offset of the rectangle returned for the left 30% strip becomes a margin on all four
		// sides. An offset of 4 right and 2 down turns a 100 by 50 rectangle into 92 by 46.
		RectangleF descriptor = ShapeRenderer6.GetInscribedEllipseRect(new RectangleF(fRectangleF_0.X, fRectangleF_0.Y, fRectangleF_0.Width * 0.3f, fRectangleF_0.Height));
		width = descriptor.X - fRectangleF_0.X;
		height = descriptor.Y - fRectangleF_0.Y;
		x = descriptor.X;
		y = descriptor.Y;
		return new RectangleF(x, y, fRectangleF_0.Width - 2f * width, fRectangleF_0.Height - 2f * height);
	}
}
