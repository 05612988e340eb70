/*
 * Draws a shape whose outline is a straight-sided rectangle half joined to a half ellipse. The
 * flat side is on the left for orientations 1 and 2, and on the right for 3 and 4. DrawShape first
 * reshapes the bounds through AdjustBounds and then hands them to the base drawing.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class BraceShape : ShapeBase
{
	internal BraceShape(RenderContext context, float left, float top, ShapeRenderer2 shape)
		: base(context, left, top, shape)
	{
	}

	internal override GraphicsPath GetOutlinePath(RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		GraphicsPath graphicsPath = new GraphicsPath();
		// For any other orientation value, no segments are added before CloseFigure.
		switch (RenderContext2.Orientation)
		{
		case 1:
		case 2:
			graphicsPath.AddLine(x, y, x + 0.5f * width, y);
			// Starting at 270 degrees (the top of the ellipse) and sweeping 180 degrees passes
			// through the right side and ends at the bottom point (x + width/2, y + height).
			graphicsPath.AddArc(x, y, width, height, 270f, 180f);
			graphicsPath.AddLine(x + width / 2f, y + height, x, y + height);
			graphicsPath.AddLine(x, y + height, x, y);
			break;
		case 3:
		case 4:
			graphicsPath.AddArc(x, y, width, height, 90f, 180f);
			graphicsPath.AddLine(x + width / 2f, y, x + width, y);
			graphicsPath.AddLine(x + width, y, x + width, y + height);
			graphicsPath.AddLine(x + width, y + height, x + width / 2f, y + height);
			break;
		}
		graphicsPath.CloseFigure();
		return graphicsPath;
	}

	internal override void DrawShape(RectangleF bounds)
	{
		bounds = AdjustBounds(bounds);
		base.DrawShape(bounds);
	}

	/// <summary>
	/// Keeps the left edge. The top moves down by the inscribed ellipse's vertical inset, and both
	/// the right side and the bottom pull in. Example: bounds (0,0,100,50) with an ellipse rect of
	/// (10,5,80,40) give (0,5,90,40).
	/// </summary>
	private RectangleF AdjustBounds(RectangleF bounds)
	{
		RectangleF rectangleF = ShapeRenderer6.GetInscribedEllipseRect(bounds);
		float insetX = rectangleF.X - bounds.X;
		float insetY = rectangleF.Y - bounds.Y;
		float left = bounds.X;
		float top = bounds.Y + insetY;
		return new RectangleF(left, top, bounds.Width - insetX, bounds.Height - 2f * insetY);
	}
}
