/*
 * Builds a 16-point star outline inside the bounds. Its vertices alternate between the bounding
 * ellipse and a smaller inner ellipse, whose size comes from the first buyr entry of the frame.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
internal sealed class SpokedShape : ShapeBase
{
	internal SpokedShape(RenderContext context, float offsetX, float offsetY, ShapeRenderer2 shape)
		: base(context, offsetX, offsetY, (ShapeObject)shape)
	{
	}

	internal override GraphicsPath CreatePath(RectangleF bounds)
	{
		float left = bounds.X;
		float top = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		float inset = 0f;
		// Uses the first buyr entry's row v, or 2475 when the list is empty. innerHeight below
		// works out to height * (1 - 2v / ScaleLimit), so v = ScaleLimit / 4 gives an inner
		// ellipse half the outer height.
		inset = ((buci.GetFrame().buyr.Count <= 0) ? (height / 2f * (1f - 2475f / ((float)ScaleLimit / 2f))) : (height / 2f * (1f - Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / ((float)ScaleLimit / 2f))));
		float margin = bounds.Height / 2f - inset;
		float innerHeight = height - 2f * margin;
		// Keeps the inner ellipse at the same aspect ratio as the bounds.
		float innerWidth = innerHeight * width / height;
		GraphicsPath graphicsPath = new GraphicsPath();
		PointF[] array = new PointF[3];
		// Outer points sit every 22.5 degrees, and each inner point lies halfway between them at
		// +11.25, giving 32 segments. Sine is negated because screen y grows downward, and each
		// coordinate is truncated toward zero. The last point, at 360 degrees, meets the first,
		// but the figure is never closed explicitly.
		for (int i = 0; i < 16; i++)
		{
			array[0] = new PointF((float)(int)((double)(left + width / 2f) + Math.Cos(AngleConverter2.ToRadians((double)i * 22.5)) * (double)width / 2.0), (float)(int)((double)(top + height / 2f) + (0.0 - Math.Sin(AngleConverter2.ToRadians((double)i * 22.5))) * (double)height / 2.0));
			array[2] = new PointF((float)(int)((double)(left + width / 2f) + Math.Cos(AngleConverter2.ToRadians((float)(i + 1) * 22.5f)) * (double)width / 2.0), (float)(int)((double)(top + height / 2f) + (0.0 - Math.Sin(AngleConverter2.ToRadians((float)(i + 1) * 22.5f))) * (double)height / 2.0));
			array[1] = new PointF((float)(int)((double)(left + width / 2f) + Math.Cos(AngleConverter2.ToRadians((double)((float)i * 22.5f) + 11.25)) * (double)innerWidth / 2.0), (float)(int)((double)(top + height / 2f) + (0.0 - Math.Sin(AngleConverter2.ToRadians((double)((float)i * 22.5f) + 11.25))) * (double)innerHeight / 2.0));
			graphicsPath.AddLine(array[0], array[1]);
			graphicsPath.AddLine(array[1], array[2]);
		}
		return graphicsPath;
	}
}
