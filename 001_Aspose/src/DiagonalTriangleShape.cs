/*
 * Builds the outline of a rectangle with one diagonally cut corner. GetOutlinePath takes the cut
 * size from the frame's first adjust value divided by bucj, or half the bounds by default, and
 * then emits a triangle, a full rectangle or a four-point polygon chosen by buci.xau, all shifted
 * by bucl and bucm. GetAdjustedPoints is a separate static helper that returns four reference
 * points from a Geometry's first adjust value.
 */
using Aspose.Cells.Drawing;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class DiagonalTriangleShape : ShapeBase
{
	internal DiagonalTriangleShape(RenderContext context, float width, float height, ShapeOptions2 options)
		: base(context, width, height, options)
	{
	}

	internal override GraphicsPath GetOutlinePath(RectangleF bounds)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		PointF[] points = new PointF[4];
		float cutHeight = 0f;
		float cutWidth = 0f;
		if (buci.GetFrame() != null)
		{
			if (buci.GetFrame().buyr.Count > 0)
			{
				// Example: bounds 100x50 with buyr[0] of 25000 and bucj of 100000 give cutHeight
				// 12.5 and cutWidth 25, and with xau 1 the points are (0,12.5), (25,0), (100,0)
				// and (0,50), each shifted by (bucl, bucm).
				cutHeight = bounds.Height * Convert.ToSingle(buci.GetFrame().buyr[0]) / (float)bucj;
				cutWidth = bounds.Width * Convert.ToSingle(buci.GetFrame().buyr[0]) / (float)bucj;
			}
			else
			{
				cutHeight = bounds.Height * 0.5f;
				cutWidth = bounds.Width * 0.5f;
			}
		}
		else
		{
			cutHeight = bounds.Height * 0.5f;
			cutWidth = bounds.Width * 0.5f;
		}
		// Only the height cut is tested. A zero or negative cut, including any cut on a
		// zero-height bounds, draws the triangle of the top-left, top-right and bottom-left
		// corners.
		if ((double)cutHeight <= 0.0)
		{
			points[0] = new PointF((float)bucl, (float)bucm);
			points[1] = new PointF(bounds.Width + (float)bucl, (float)bucm);
			points[2] = new PointF((float)bucl, bounds.Height + (float)bucm);
			graphicsPath.AddLine(points[0], points[1]);
			graphicsPath.AddLine(points[1], points[2]);
			graphicsPath.AddLine(points[2], points[0]);
			graphicsPath.CloseFigure();
			return graphicsPath;
		}
		// A cut equal to the full height, for example an adjust value equal to bucj, gives the
		// plain rectangle.
		if (Math.Abs((double)cutHeight - (double)bounds.Height) < 1E-05)
		{
			graphicsPath.AddRectangle(new RectangleF((float)bucl, (float)bucm, bounds.Width, bounds.Height));
			return graphicsPath;
		}
		// Cases 1 to 4 cut the top-left, bottom-left, bottom-right and top-right corner
		// respectively.
		switch (buci.xau)
		{
		case 1:
			points[0] = new PointF((float)bucl, cutHeight + (float)bucm);
			points[1] = new PointF(cutWidth + (float)bucl, (float)bucm);
			points[2] = new PointF(bounds.Width + (float)bucl, (float)bucm);
			points[3] = new PointF((float)bucl, bounds.Height + (float)bucm);
			break;
		case 2:
			points[0] = new PointF((float)bucl, (float)bucm);
			points[1] = new PointF(bounds.Width + (float)bucl, bounds.Height + (float)bucm);
			points[2] = new PointF(cutWidth + (float)bucl, bounds.Height + (float)bucm);
			points[3] = new PointF((float)bucl, (float)((double)bounds.Height - (double)cutHeight + (double)bucm));
			break;
		case 3:
			points[0] = new PointF(bounds.Width + (float)bucl, (float)bucm);
			points[1] = new PointF(bounds.Width + (float)bucl, (float)((double)bounds.Height - (double)cutHeight + (double)bucm));
			points[2] = new PointF((float)((double)bounds.Width - (double)cutWidth + (double)bucl), bounds.Height + (float)bucm);
			points[3] = new PointF((float)bucl, bounds.Height + (float)bucm);
			break;
		case 4:
			points[0] = new PointF((float)bucl, (float)bucm);
			points[1] = new PointF((float)((double)bounds.Width - (double)cutWidth + (double)bucl), (float)bucm);
			points[2] = new PointF(bounds.Width + (float)bucl, cutHeight + (float)bucm);
			points[3] = new PointF(bounds.Width + (float)bucl, bounds.Height + (float)bucm);
			break;
		}
		graphicsPath.AddLine(points[0], points[1]);
		graphicsPath.AddLine(points[1], points[2]);
		graphicsPath.AddLine(points[2], points[3]);
		graphicsPath.AddLine(points[3], points[0]);
		graphicsPath.CloseFigure();
		return graphicsPath;
	}

	/// <summary>
	/// Reads the adjust value directly as a fraction, with no bucj scaling. For bounds (0,0,100,50)
	/// and the 0.5 default, the result is the center (50,25), then (0,37.5) on the left edge,
	/// (25,12.5), and (75,0) on the top edge.
	/// </summary>
	internal static PointF[] GetAdjustedPoints(RectangleF bounds, Geometry geometry)
	{
		float left = bounds.X;
		float top = bounds.Y;
		float right = bounds.X + bounds.Width;
		float bottom = bounds.Y + bounds.Height;
		float centerX = left + bounds.Width / 2f;
		float centerY = top + bounds.Height / 2f;
		float width = bounds.Width;
		float height = bounds.Height;
		float adjust = 0.5f;
		if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
		{
			adjust = (float)geometry.ShapeAdjustValues[0].Value;
		}
		PointF center = new PointF(centerX, centerY);
		PointF leftPoint = new PointF(left, bottom - height * (1f - adjust) / 2f);
		PointF middlePoint = new PointF(left + width * adjust / 2f, top + height * adjust / 2f);
		PointF topPoint = new PointF(right - width * (1f - adjust) / 2f, top);
		return new PointF[4] { center, leftPoint, middlePoint, topPoint };
	}
}
