/*
 * Draws the shape inside its bounds rectangle. It fills the ellipse when the left handle allows,
 * then outlines the same ellipse with a horizontal and a vertical line through its centre, then
 * runs the base drawing. The graphics state is saved before antialiasing is turned on and restored
 * after the base call, so the smoothing change does not outlast this shape. AdjustBounds shrinks
 * the given rectangle to its inscribed rectangle before passing it on.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class DiamondShape2 : ShapeBase
{
	internal DiamondShape2(RenderContext c, float e, float g, ShapeOptions2 i) : base(c, e, g, i)
	{
	}
	internal override void Draw()
	{
		GraphicsState preStates = this.buce.Save();
		this.buce.ApplySmoothing(SmoothingMode.AntiAlias, true);
		LinePen pen = ShapeGeometry.CreatePen(this.buci.GetRightHandle());
		RectangleF rectangleF = new RectangleF(this.bucg, this.buch, this.buci.GetWidth(), this.buci.GetHeight());
		// When aqmb() on the left handle is true, the fill is skipped; when bera() on the right
		// handle is true, the outline and cross are skipped.
		if (!this.buci.GetLeftHandle().aqmb())
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			graphicsPath.AddRectangle(rectangleF);
			// The fill brush is built against a rectangular path of the bounds, and that path is
			// disposed once the ellipse is filled.
			Brush brush2 = ShapeGeometry.CreateFillBrush(this.buci.GetLeftHandle(), graphicsPath);
			this.buce.FillEllipse(brush2, rectangleF);
			graphicsPath.Dispose();
		}
		if (!this.buci.GetRightHandle().bera())
		{
			PointF[] array = new PointF[4];
			// The midpoints are taken from the rectangle's centre, wherever the rectangle starts.
			array[0] = new PointF(rectangleF.X, rectangleF.Y + rectangleF.Height / 2f);
			array[1] = new PointF(rectangleF.X + rectangleF.Width / 2f, rectangleF.Y);
			array[2] = new PointF(rectangleF.Right, rectangleF.Y + rectangleF.Height / 2f);
			array[3] = new PointF(rectangleF.X + rectangleF.Width / 2f, rectangleF.Bottom);
			this.buce.DrawEllipse(pen, rectangleF);
			// Points 0 and 2 give the horizontal line through the centre; points 1 and 3 give the
			// vertical one.
			this.buce.DrawLine(pen, array[0], array[2]);
			this.buce.DrawLine(pen, array[1], array[3]);
		}
		base.Draw();
		this.buce.RestoreState(preStates);
	}
	internal override void AdjustBounds(RectangleF c)
	{
		c = CellShapeRenderer.GetInscribedRect(c);
		base.AdjustBounds(c);
	}
}
