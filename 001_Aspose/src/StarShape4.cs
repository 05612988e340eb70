/*
 * Builds the outline of a four-pointed star. The outer points sit on the ellipse of the bounds at
 * 0, 90, 180 and 270 degrees. The inner points sit on a smaller ellipse at the 45-degree
 * diagonals. The inner size comes from the frame's first adjustment, or from 13542 when there is
 * no frame or no adjustments.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class StarShape4 : ShapeBase
{
	internal StarShape4(RenderContext context, float left, float top, ShapeOptions2 options)
		: base(context, left, top, options)
	{
	}

	internal override GraphicsPath GetStarPath(RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		float innerSize = 0f;
		// Both branches scale by the height: when width > height, Min gives the height, and
		// otherwise Max does.
		innerSize = ((RenderContext2.GetFrame() == null) ? ((!(width > height)) ? (Math.Max(width, height) * 13542f / ShapeScale) : (Math.Min(width, height) * 13542f / ShapeScale)) : ((RenderContext2.GetFrame().Adjustments.Count <= 0) ? ((!(width > height)) ? (Math.Max(width, height) * 13542f / ShapeScale) : (Math.Min(width, height) * 13542f / ShapeScale)) : ((!(width > height)) ? (Math.Max(width, height) * Convert.ToSingle(RenderContext2.GetFrame().Adjustments[0]) / ShapeScale) : (Math.Min(width, height) * Convert.ToSingle(RenderContext2.GetFrame().Adjustments[0]) / ShapeScale))));
		GraphicsPath graphicsPath = new GraphicsPath();
		PointF[] points = new PointF[3];
		float margin = height / 2f - innerSize;
		// This works out to twice innerSize. Example: height 100, width 200 and a ratio of 0.25
		// give innerSize 25, innerHeight 50 and innerWidth 100.
		float innerHeight = height - 2f * margin;
		float innerWidth = innerHeight * width / height;
		for (int i = 0; i < 4; i++)
		{
			// Sine is negated because screen y grows downward. Step i = 0 runs from the right
			// middle, through the upper-right inner point, to the top.
			points[0] = new PointF((float)((double)x + (double)width / 2.0 + Math.Cos(AngleConverter2.ToRadians(i * 90)) * (double)(width / 2f)), (float)((double)y + (double)height / 2.0 + -Math.Sin(AngleConverter2.ToRadians(i * 90)) * (double)(height / 2f)));
			points[1] = new PointF((float)((double)x + (double)width / 2.0 + Math.Cos(AngleConverter2.ToRadians(45 + i * 90)) * (double)(innerWidth / 2f)), (float)((double)y + (double)height / 2.0 + -Math.Sin(AngleConverter2.ToRadians(45 + i * 90)) * (double)(innerHeight / 2f)));
			points[2] = new PointF((float)((double)x + (double)width / 2.0 + Math.Cos(AngleConverter2.ToRadians((i + 1) * 90)) * (double)(width / 2f)), (float)((double)y + (double)height / 2.0 + -Math.Sin(AngleConverter2.ToRadians((i + 1) * 90)) * (double)(height / 2f)));
			graphicsPath.AddLine(points[0], points[1]);
			graphicsPath.AddLine(points[1], points[2]);
		}
		return graphicsPath;
	}
}
