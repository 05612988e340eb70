/*
 * Draws a 16-point star inside the bounds. The outer points lie on the bounding ellipse every
 * 22.5°, and the inner points lie midway between them on a smaller ellipse. The size of that
 * smaller ellipse comes from the frame's first adjustment value or a built-in default.
 * CreateCirclePoints separately lays out 16 points on the bounding ellipse.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class SealShape : ShapeBase
{
	internal SealShape(RenderContext c, float e, float g, ShapeOptions2 i)
		: base(c, e, g, i)
	{
	}

	internal override GraphicsPath CreatePath(RectangleF c)
	{
		PointF[] array;
		float left = c.X;
		float top = c.Y;
		float width = c.Width;
		float height = c.Height;
		float radius = 0f;
		if (buci.GetFrame() != null)
		{
			if (buci.GetFrame().buyr.Count > 0)
			{
				// Both branches scale by the height: when width > height the minimum is the
				// height, otherwise the maximum is, so radius is height × adjustment ÷ ScaleLimit.
				if (width > height)
				{
					radius = Math.Min(width, height) * Convert.ToSingle(buci.GetFrame().buyr[0]) / ScaleLimit;
				}
				else
				{
					radius = Math.Max(width, height) * Convert.ToSingle(buci.GetFrame().buyr[0]) / ScaleLimit;
				}
			}
			else if (width > height)
			{
				radius = Math.Min(width, height) * 38542f / ScaleLimit;
			}
			else
			{
				radius = Math.Max(width, height) * 38542f / ScaleLimit;
			}
		}
		else if (width > height)
		{
			radius = Math.Min(width, height) * 38542f / ScaleLimit;
		}
		else
		{
			radius = Math.Max(width, height) * 38542f / ScaleLimit;
		}
		// The inner ellipse is 2·radius high and keeps the bounds' aspect ratio: height 100, width
		// 200 and radius 40 give inset 10, innerHeight 80 and innerWidth 160.
		float inset = c.Height / 2f - radius;
		float innerHeight = height - 2f * inset;
		float innerWidth = innerHeight * width / height;
		GraphicsPath graphicsPath = new GraphicsPath();
		array = new PointF[3];
		for (int i = 0; i < 16; i = checked(i + 1))
		{
			// Coordinates are truncated to whole numbers; the sine is negated, so with y growing
			// downward the angles run counterclockwise on screen.
			array[0] = new PointF((int)(left + width / 2f + Math.Cos(AngleConverter2.ToRadians(i * 22.5)) * width / 2.0), (int)(top + height / 2f + -Math.Sin(AngleConverter2.ToRadians(i * 22.5)) * height / 2.0));
			array[2] = new PointF((int)(left + width / 2f + Math.Cos(AngleConverter2.ToRadians((i + 1) * 22.5)) * width / 2.0), (int)(top + height / 2f + -Math.Sin(AngleConverter2.ToRadians((i + 1) * 22.5)) * height / 2.0));
			// The inner point sits 11.25° in, half a step between the two outer points.
			array[1] = new PointF((int)(left + width / 2f + Math.Cos(AngleConverter2.ToRadians(11.25 + i * 22.5)) * innerWidth / 2.0), (int)(top + height / 2f + -Math.Sin(AngleConverter2.ToRadians(11.25 + i * 22.5)) * innerHeight / 2.0));
			graphicsPath.AddLine(array[0], array[1]);
			graphicsPath.AddLine(array[1], array[2]);
		}
		return graphicsPath;
	}

	internal static PointF[] CreateCirclePoints(RectangleF c)
	{
		float width = c.Width;
		float height = c.Height;
		float x = c.X;
		float y = c.Y;
		PointF[] array = new PointF[16];
		for (int i = 0; i < array.Length; i = checked(i + 1))
		{
			// Float coordinates starting at −45°; the sine is not negated, so on screen the points
			// run clockwise.
			array[i] = new PointF((float)(x + width / 2f + Math.Cos(AngleConverter2.ToRadians(-45.0 + i * 22.5)) * width / 2.0), (float)(y + height / 2f + Math.Sin(AngleConverter2.ToRadians(-45.0 + i * 22.5)) * height / 2.0));
		}
		return array;
	}
}
