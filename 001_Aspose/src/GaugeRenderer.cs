/*
 * Builds a star-shaped outline in which 32 points on the ellipse of the bounds alternate with
 * points on a smaller inner ellipse whose size comes from the first adjustment.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class GaugeRenderer : ShapeBase
{
	internal GaugeRenderer(RenderContext context, float x, float y, ShapeRenderer2 shape)
		: base(context, x, y, shape)
	{
	}

	internal override GraphicsPath CreatePath(RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		float val = 0f;
		// With no adjustment the value 2475 is used; for an adjustment equal to ScaleLimit/2, val
		// is 0, num is height/2, num2 is 0 and the inner ellipse shrinks to the centre.
		val = ((shape.GetFrame().Adjustments.Count <= 0) ? (height / 2f * (1f - 2475f / (ScaleLimit / 2f))) : (height / 2f * (1f - Convert.ToSingle(((IndexPair2)shape.GetFrame().Adjustments[0]).GetRow()) / (ScaleLimit / 2f))));
		GraphicsPath graphicsPath = new GraphicsPath();
		float num = bounds.Height / 2f - val;
		float num2 = height - 2f * num;
		// The inner width scales the inner height by width/height, so the inner ellipse keeps the
		// aspect of the bounds.
		float num3 = num2 * width / height;
		PointF[] array = new PointF[3];
		for (int i = 0; i < 32; i++)
		{
			// Steps of 11.25 degrees cover 360 in 32 steps; each inner point lies 5.625 degrees
			// past its step, sine is subtracted because y grows downward, and coordinates are cut
			// to whole numbers.
			double angle = (double)i * 11.25;
			array[0] = new PointF((float)(int)((double)(x + width / 2f) + Math.Cos(AngleConverter2.ToRadians(angle)) * (double)width / 2.0), (float)(int)((double)(y + height / 2f) + 0.0 - Math.Sin(AngleConverter2.ToRadians(angle)) * (double)height / 2.0));
			double nextAngle = (double)(i + 1) * 11.25;
			array[2] = new PointF((float)(int)((double)(x + width / 2f) + Math.Cos(AngleConverter2.ToRadians(nextAngle)) * (double)width / 2.0), (float)(int)((double)(y + height / 2f) + 0.0 - Math.Sin(AngleConverter2.ToRadians(nextAngle)) * (double)height / 2.0));
			angle = 5.625 + (double)i * 11.25;
			array[1] = new PointF((float)(int)((double)(x + width / 2f) + Math.Cos(AngleConverter2.ToRadians(angle)) * (double)num3 / 2.0), (float)(int)((double)(y + height / 2f) + 0.0 - Math.Sin(AngleConverter2.ToRadians(angle)) * (double)num2 / 2.0));
			graphicsPath.AddLine(array[0], array[1]);
			graphicsPath.AddLine(array[1], array[2]);
		}
		return graphicsPath;
	}
}
