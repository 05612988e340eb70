/*
 * Builds the outline of a frame shape as two closed rectangles: the outer one covers the full
 * bounds and the inner one is inset on every side by the frame thickness. Both are shifted by the
 * shape's bucl and bucm offsets. With GraphicsPath's default alternate fill mode, the inner
 * rectangle renders as a hole.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class FrameShape : ShapeBase
{
	internal FrameShape(RenderContext c, float e, float g, ShapeOptions2 i) : base(c, e, g, i)
	{
	}

	internal override GraphicsPath CreatePath(RectangleF c)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		PointF[] array = new PointF[8];
		float num = 0f;
		if (this.RenderContext2.GetFrame() != null)
		{
			if (this.RenderContext2.GetFrame().buyr.Count > 0)
			{
				// The thickness comes from the first adjustment value, measured against the
				// shorter side: for a 200×100 box with value 0.2 and ShapeScale 1, num = 100 × 0.2
				// / 1 = 20.
				num = Math.Min(c.Width, c.Height) * Convert.ToSingle(this.RenderContext2.GetFrame().buyr[0]) / this.ShapeScale;
			}
			else
			{
				// Without adjustments the thickness defaults to 13% of the height, e.g. 13 for a
				// height of 100.
				num = c.Height * 0.13f;
			}
		}
		else
		{
			num = c.Height * 0.13f;
		}
		// A zero or negative thickness yields one plain rectangle at c's own location, without the
		// bucl/bucm offset.
		if (num <= 0f)
		{
			graphicsPath.AddRectangle(c);
			graphicsPath.CloseFigure();
			return graphicsPath;
		}
		array[0] = new PointF(this.bucl, this.bucm);
		array[1] = new PointF(c.Width + this.bucl, this.bucm);
		array[2] = new PointF(c.Width + this.bucl, c.Height + this.bucm);
		array[3] = new PointF(this.bucl, c.Height + this.bucm);
		array[4] = new PointF(num + this.bucl, num + this.bucm);
		array[5] = new PointF(c.Width - num + this.bucl, num + this.bucm);
		array[6] = new PointF(c.Width - num + this.bucl, c.Height - num + this.bucm);
		array[7] = new PointF(num + this.bucl, c.Height - num + this.bucm);
		graphicsPath.AddLine(array[0], array[1]);
		graphicsPath.AddLine(array[1], array[2]);
		graphicsPath.AddLine(array[2], array[3]);
		graphicsPath.AddLine(array[3], array[0]);
		graphicsPath.CloseFigure();
		graphicsPath.AddLine(array[4], array[5]);
		graphicsPath.AddLine(array[5], array[6]);
		graphicsPath.AddLine(array[6], array[7]);
		graphicsPath.AddLine(array[7], array[4]);
		graphicsPath.CloseFigure();
		return graphicsPath;
	}
}
