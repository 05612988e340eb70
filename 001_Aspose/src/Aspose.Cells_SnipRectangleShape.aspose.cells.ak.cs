/*
 * Builds outline geometry for a shape from its bounds. BuildPath traces a six-corner L-shaped
 * outline offset by bucl and bucm. buci.xau chooses which corner block is cut away, and snipWidth
 * and snipHeight set the arm thicknesses. The thicknesses come from the frame's buyr values scaled
 * by the shorter side and divided by bucj, or default to half the shorter side. GetAdjustedPoints
 * is a separate static helper. It places four points on the box edges from a Geometry's adjust
 * values, which it uses directly as fractions of the shorter side.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

internal sealed class SnipRectangleShape : ShapeBase
{
	internal SnipRectangleShape(RenderContext context, float offsetX, float offsetY, ShapeOptions2 options)
		: base(context, offsetX, offsetY, (ShapeObject)(object)options)
	{
	}

	internal override GraphicsPath BuildPath(RectangleF bounds)
	{
		float snipHeight = 0f;
		float snipWidth = 0f;
		GraphicsPath graphicsPath = new GraphicsPath();
		PointF[] points = new PointF[6];
		if (buci.GetFrame() != null)
		{
			if (buci.GetFrame().buyr.Count > 0)
			{
				// Lengths scale with the shorter side. A single buyr entry sets only snipHeight,
				// and snipWidth falls back to half the shorter side.
				snipHeight = Math.Min(bounds.Width, bounds.Height) * Convert.ToSingle(buci.GetFrame().buyr[0]) / bucj;
				snipWidth = buci.GetFrame().buyr.Count > 1
					? Math.Min(bounds.Width, bounds.Height) * Convert.ToSingle(buci.GetFrame().buyr[1]) / bucj
					: Math.Min(bounds.Width, bounds.Height) * 0.5f;
			}
			else
			{
				// With no buyr entries or no frame, both arms are half the shorter side; for
				// bounds of 200 by 100, each is 50.
				snipHeight = Math.Min(bounds.Width, bounds.Height) * 0.5f;
				snipWidth = Math.Min(bounds.Width, bounds.Height) * 0.5f;
			}
		}
		else
		{
			snipHeight = Math.Min(bounds.Width, bounds.Height) * 0.5f;
			snipWidth = Math.Min(bounds.Width, bounds.Height) * 0.5f;
		}
		// With both lengths zero or negative, only the left and bottom edges are drawn, as an open
		// path.
		if (snipHeight <= 0f && snipWidth <= 0f)
		{
			points[0] = new PointF(bucl, bucm);
			points[1] = new PointF(bucl, bounds.Height + bucm);
			points[2] = new PointF(bounds.Width + bucl, bounds.Height + bucm);
			graphicsPath.AddLine(points[0], points[1]);
			graphicsPath.AddLine(points[1], points[2]);
			return graphicsPath;
		}
		// Cut corner per xau: 1 removes the top-right block, 2 the bottom-right, 3 the bottom-left
		// and 4 the top-left. The block is (width - snipWidth) by (height - snipHeight), so 200 by
		// 100 with arms of 50 loses 150 by 50. Any other value leaves all six points at (0,0).
		switch (buci.xau)
		{
		case 1:
			points[0] = new PointF(bucl, bucm);
			points[1] = new PointF(snipWidth + bucl, bucm);
			points[2] = new PointF(snipWidth + bucl, bounds.Height - snipHeight + bucm);
			points[3] = new PointF(bounds.Width + bucl, bounds.Height - snipHeight + bucm);
			points[4] = new PointF(bounds.Width + bucl, bounds.Height + bucm);
			points[5] = new PointF(bucl, bounds.Height + bucm);
			break;
		case 2:
			points[0] = new PointF(bucl, bucm);
			points[1] = new PointF(bounds.Width + bucl, bucm);
			points[2] = new PointF(bounds.Width + bucl, snipHeight + bucm);
			points[3] = new PointF(snipWidth + bucl, snipHeight + bucm);
			points[4] = new PointF(snipWidth + bucl, bounds.Height + bucm);
			points[5] = new PointF(bucl, bounds.Height + bucm);
			break;
		case 3:
			points[0] = new PointF(bucl, bucm);
			points[1] = new PointF(bounds.Width + bucl, bucm);
			points[2] = new PointF(bounds.Width + bucl, bounds.Height + bucm);
			points[3] = new PointF(bounds.Width - snipWidth + bucl, bounds.Height + bucm);
			points[4] = new PointF(bounds.Width - snipWidth + bucl, snipHeight + bucm);
			points[5] = new PointF(bucl, snipHeight + bucm);
			break;
		case 4:
			points[0] = new PointF(bounds.Width - snipWidth + bucl, bucm);
			points[1] = new PointF(bounds.Width + bucl, bucm);
			points[2] = new PointF(bounds.Width + bucl, bounds.Height + bucm);
			points[3] = new PointF(bucl, bounds.Height + bucm);
			points[4] = new PointF(bucl, bounds.Height - snipHeight + bucm);
			points[5] = new PointF(bounds.Width - snipWidth + bucl, bounds.Height - snipHeight + bucm);
			break;
		}
		graphicsPath.AddLine(points[0], points[1]);
		graphicsPath.AddLine(points[1], points[2]);
		graphicsPath.AddLine(points[2], points[3]);
		graphicsPath.AddLine(points[3], points[4]);
		// The edge from point 4 to point 5 is not added explicitly. GraphicsPath joins each new
		// line to the end of the previous one in the open figure, so that edge is still drawn.
		graphicsPath.AddLine(points[5], points[0]);
		graphicsPath.CloseFigure();
		return graphicsPath;
	}

	internal static PointF[] GetAdjustedPoints(RectangleF bounds, Geometry geometry)
	{
		float left = bounds.X;
		float right = bounds.X + bounds.Width;
		float top = bounds.Y;
		float bottom = bounds.Y + bounds.Height;
		float centerX = left + bounds.Width / 2f;
		float centerY = top + bounds.Height / 2f;
		float width = bounds.Width;
		float height = bounds.Height;
		// Both adjusts default to half the shorter side, and adjust values here are plain
		// fractions with no bucj divisor.
		float firstAdjust = Math.Min(width, height) / 2f;
		float secondAdjust = firstAdjust;
		// A single adjust value sets only the first adjust; index 1 is read when present.
		if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
		{
			firstAdjust = (float)((double)Math.Min(width, height) * geometry.ShapeAdjustValues[0].Value);
			if (geometry.ShapeAdjustValues.Count > 1)
			{
				secondAdjust = (float)((double)Math.Min(width, height) * geometry.ShapeAdjustValues[1].Value);
			}
		}
		// Points lie on the right edge, bottom centre, left centre and top edge. For bounds at
		// (0,0) sized 100 by 60 with no geometry, both adjusts are 30, giving (100,45), (50,60),
		// (0,30) and (15,0).
		return new PointF[4]
		{
			new PointF(right, bottom - firstAdjust / 2f),
			new PointF(centerX, bottom),
			new PointF(left, centerY),
			new PointF(left + secondAdjust / 2f, top)
		};
	}
}
