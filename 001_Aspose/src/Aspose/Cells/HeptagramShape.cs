/*
 * Builds a seven-pointed star path. Outer points lie on a stretched ellipse and inner points on a
 * smaller ellipse of the same aspect ratio, and each outer point is joined to an inner point and
 * then to the next outer point. The inner size comes from the first adjustment, or from the
 * default factor when there is no frame or no adjustments. GetVertices separately returns seven
 * outer points at a different angular offset.
 */
namespace Aspose.Cells;

using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class HeptagramShape : ShapeBase
{
	internal HeptagramShape(RenderContext canvas, float left, float top, ShapeOptions2 options)
		: base(canvas, left, top, options)
	{
	}

	internal override GraphicsPath CreatePath(RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		float inset = 0f;
		if (ShapeInfo.GetFrame() != null)
		{
			if (ShapeInfo.GetFrame().Adjustments.Count > 0)
			{
				// Both branches come to the same value: when width > height, Min is the height,
				// and otherwise Max is the height. So inset is always height * factor /
				// ScaleLimit.
				if (width > height)
				{
					inset = Math.Min(width, height) * Convert.ToSingle(ShapeInfo.GetFrame().Adjustments[0]) / ScaleLimit;
				}
				else
				{
					inset = Math.Max(width, height) * Convert.ToSingle(ShapeInfo.GetFrame().Adjustments[0]) / ScaleLimit;
				}
			}
			else if (width > height)
			{
				inset = Math.Min(width, height) * 35591f / ScaleLimit;
			}
			else
			{
				inset = Math.Max(width, height) * 35591f / ScaleLimit;
			}
		}
		else if (width > height)
		{
			inset = Math.Min(width, height) * 35591f / ScaleLimit;
		}
		else
		{
			inset = Math.Max(width, height) * 35591f / ScaleLimit;
		}
		// Stretches the height; sin(64.2857°) ≈ 0.901, so a height of 100 becomes 200 / 1.901 ≈
		// 105.2.
		height = (float)(2.0 * (double)height / (1.0 + Math.Sin(AngleConverter2.ToRadians(64.28571428571429))));
		// cos(12.857°) ≈ 0.975, so a width of 100 becomes about 102.6.
		width = (float)((double)width / Math.Cos(AngleConverter2.ToRadians(12.857142857142858)));
		// This uses the original bounds height, not the stretched height.
		float halfGap = bounds.Height / 2f - inset;
		float innerHeight = height - 2f * halfGap;
		// Keeps the inner ellipse at the same aspect ratio as the outer one.
		float innerWidth = innerHeight * width / height;
		// Shifts x left by half of the width scaled by 1 - cos, about 1.3 for the 102.6 example.
		x = (float)((double)x - (double)width * (1.0 - Math.Cos(AngleConverter2.ToRadians(12.857142857142858))) / 2.0);
		GraphicsPath graphicsPath = new GraphicsPath();
		PointF[] points = new PointF[3];
		for (int i = 0; i < 7; i++)
		{
			// i * 360 / 7 uses integer division, so the angles are truncated (51, 102, 154, ...).
			// The coordinates are cast to int, so points snap to whole units, and subtracting the
			// sine runs the angles counterclockwise on screen.
			points[0] = new PointF((int)(x + width / 2f + Math.Cos(AngleConverter2.ToRadians(-12 + i * 360 / 7)) * width / 2.0), (int)(y + height / 2f - Math.Sin(AngleConverter2.ToRadians(-12 + i * 360 / 7)) * height / 2.0));
			points[2] = new PointF((int)(x + width / 2f + Math.Cos(AngleConverter2.ToRadians(-12 + (i + 1) * 360 / 7)) * width / 2.0), (int)(y + height / 2f - Math.Sin(AngleConverter2.ToRadians(-12 + (i + 1) * 360 / 7)) * height / 2.0));
			// Each inner point sits 24 degrees past the outer point at -12 + i * 360 / 7.
			points[1] = new PointF((int)(x + width / 2f + Math.Cos(AngleConverter2.ToRadians(12 + i * 360 / 7)) * innerWidth / 2.0), (int)(y + height / 2f - Math.Sin(AngleConverter2.ToRadians(12 + i * 360 / 7)) * innerHeight / 2.0));
			graphicsPath.AddLine(points[0], points[1]);
			graphicsPath.AddLine(points[1], points[2]);
		}
		return graphicsPath;
	}

	internal static PointF[] GetVertices(RectangleF bounds)
	{
		float left = bounds.X;
		float top = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		height = (float)(2.0 * (double)height / (1.0 + Math.Sin(AngleConverter2.ToRadians(64.28571428571429))));
		width = (float)((double)width / Math.Cos(AngleConverter2.ToRadians(12.857142857142858)));
		left = (float)((double)left - (double)width * (1.0 - Math.Cos(AngleConverter2.ToRadians(12.857142857142858))) / 2.0);
		PointF[] vertices = new PointF[7];
		for (int i = 0; i < vertices.Length; i++)
		{
			// Unlike CreatePath, this adds the sine and keeps float coordinates, with the angles
			// starting at -38.
			vertices[i] = new PointF((float)(left + width / 2f + Math.Cos(AngleConverter2.ToRadians(-38 + i * 360 / 7)) * width / 2.0), (float)(top + height / 2f + Math.Sin(AngleConverter2.ToRadians(-38 + i * 360 / 7)) * height / 2.0));
		}
		return vertices;
	}
}
