/*
 * Computes the outline of a vertical double-headed arrow inside the bounds: a head at the top and
 * bottom with a centred shaft between them. Two sizes come from the frame's adjustment list:
 * barWidth, the shaft width, and barHeight, the y where the lower head starts, which also puts the
 * upper head's base at bounds.Height - barHeight. Degenerate sizes fall back to simpler paths, and
 * points are translated by bucl and bucm except where the buci.xau case omits them.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class StarShape3 : ShapeBase
{
	internal StarShape3(RenderContext context, float offsetX, float offsetY, ShapeRenderer2 renderer)
		: base(context, offsetX, offsetY, renderer)
	{
	}

	/// <summary>
	/// Every branch of the first switch assigns both sizes, so the initial values of 1 never reach
	/// the geometry.
	/// </summary>
	internal override GraphicsPath GetPath(RectangleF bounds)
	{
		float barWidth = 1f;
		float barHeight = 1f;
		PointF[] points = new PointF[10];
		GraphicsPath path = new GraphicsPath();
		switch (buci.GetFrame().buyr.Count)
		{
		// With one adjustment, column 327 makes its row the shaft-width value and the head uses
		// the fixed 4342; any other column makes it the head value and the width uses the fixed
		// 5116. E.g. width 100 and a row equal to bucj/4 give barWidth = 100 - 2*0.25*100 = 50.
		case 1:
			if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 327)
			{
				barWidth = bounds.Width - 2f * (Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj) * bounds.Width;
				barHeight = bounds.Height - bounds.Height * (4342f / bucj);
			}
			else
			{
				barWidth = bounds.Width - 2f * (bounds.Width * (5116f / bucj));
				barHeight = bounds.Height - Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj * bounds.Height;
			}
			break;
		// Two adjustments: the first row sets the shaft width, the second the head height, both as
		// fractions of bucj.
		case 2:
			barWidth = bounds.Width - 2f * (Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / bucj) * bounds.Width;
			barHeight = bounds.Height - Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[1]).GetRow()) / bucj * bounds.Height;
			break;
		// No adjustments, or more than two: both fixed values are used.
		default:
			barHeight = bounds.Height - bounds.Height * (4342f / bucj);
			barWidth = bounds.Width - 2f * (bounds.Width * (5116f / bucj));
			break;
		}
		// Shaft width non-positive and barHeight equal to bounds.Width: three unclosed segments,
		// one across the middle and two down the right edge, meeting at the right-middle point.
		if (barWidth <= 0f && barHeight == bounds.Width)
		{
			points[0] = new PointF(bucl, bounds.Height / 2f + bucm);
			points[1] = new PointF(bounds.Width + bucl, bucm);
			points[2] = new PointF(bounds.Width + bucl, bounds.Height / 2f + bucm);
			points[3] = new PointF(bounds.Width + bucl, bounds.Height + bucm);
			path.AddLine(points[0], points[2]);
			path.AddLine(points[1], points[2]);
			path.AddLine(points[2], points[3]);
			return path;
		}
		// Both sizes non-positive: a triangle from the left corners to the right-middle point.
		if (barWidth <= 0f && barHeight <= 0f)
		{
			points[0] = new PointF(bucl, bucm);
			points[1] = new PointF(bounds.Width + bucl, bounds.Height / 2f + bucm);
			points[2] = new PointF(bucl, bounds.Height + bucm);
			path.AddLine(points[0], points[1]);
			path.AddLine(points[1], points[2]);
			path.AddLine(points[2], points[0]);
			return path;
		}
		// Points go from the upper head's left corner over the top tip, down the shaft's right
		// side, round the bottom tip and up the shaft's left side. Shaft edges sit at (W -
		// barWidth)/2 and that plus barWidth, e.g. 25 and 75 for W = 100, barWidth = 50. Cases 1,
		// 2 and 4 match; case 3 leaves most points untranslated, and other values leave all ten at
		// the origin.
		switch (buci.xau)
		{
		case 1:
			points[0] = new PointF(bucl, bounds.Height - barHeight + bucm);
			points[1] = new PointF(bounds.Width / 2f + bucl, bucm);
			points[2] = new PointF(bounds.Width + bucl, bounds.Height - barHeight + bucm);
			points[3] = new PointF((bounds.Width - barWidth) / 2f + barWidth + bucl, bounds.Height - barHeight + bucm);
			points[4] = new PointF((bounds.Width - barWidth) / 2f + barWidth + bucl, barHeight + bucm);
			points[5] = new PointF(bounds.Width + bucl, barHeight + bucm);
			points[6] = new PointF(bounds.Width / 2f + bucl, bounds.Height + bucm);
			points[7] = new PointF(bucl, barHeight + bucm);
			points[8] = new PointF((bounds.Width - barWidth) / 2f + bucl, barHeight + bucm);
			points[9] = new PointF((bounds.Width - barWidth) / 2f + bucl, bounds.Height - barHeight + bucm);
			break;
		case 2:
			points[0] = new PointF(bucl, bounds.Height - barHeight + bucm);
			points[1] = new PointF(bounds.Width / 2f + bucl, bucm);
			points[2] = new PointF(bounds.Width + bucl, bounds.Height - barHeight + bucm);
			points[3] = new PointF((bounds.Width - barWidth) / 2f + barWidth + bucl, bounds.Height - barHeight + bucm);
			points[4] = new PointF((bounds.Width - barWidth) / 2f + barWidth + bucl, barHeight + bucm);
			points[5] = new PointF(bounds.Width + bucl, barHeight + bucm);
			points[6] = new PointF(bounds.Width / 2f + bucl, bounds.Height + bucm);
			points[7] = new PointF(bucl, barHeight + bucm);
			points[8] = new PointF((bounds.Width - barWidth) / 2f + bucl, barHeight + bucm);
			points[9] = new PointF((bounds.Width - barWidth) / 2f + bucl, bounds.Height - barHeight + bucm);
			break;
		case 3:
			points[0] = new PointF(bucl, bounds.Height - barHeight);
			points[1] = new PointF(bounds.Width / 2f, bucm);
			points[2] = new PointF(bounds.Width, bounds.Height - barHeight);
			points[3] = new PointF((bounds.Width - barWidth) / 2f + barWidth, bounds.Height - barHeight);
			points[4] = new PointF((bounds.Width - barWidth) / 2f + barWidth, barHeight);
			points[5] = new PointF(bounds.Width, barHeight);
			points[6] = new PointF(bounds.Width / 2f, bounds.Height);
			points[7] = new PointF(bucl, barHeight);
			points[8] = new PointF((bounds.Width - barWidth) / 2f, barHeight);
			points[9] = new PointF((bounds.Width - barWidth) / 2f, bounds.Height - barHeight);
			break;
		case 4:
			points[0] = new PointF(bucl, bounds.Height - barHeight + bucm);
			points[1] = new PointF(bounds.Width / 2f + bucl, bucm);
			points[2] = new PointF(bounds.Width + bucl, bounds.Height - barHeight + bucm);
			points[3] = new PointF((bounds.Width - barWidth) / 2f + barWidth + bucl, bounds.Height - barHeight + bucm);
			points[4] = new PointF((bounds.Width - barWidth) / 2f + barWidth + bucl, barHeight + bucm);
			points[5] = new PointF(bounds.Width + bucl, barHeight + bucm);
			points[6] = new PointF(bounds.Width / 2f + bucl, bounds.Height + bucm);
			points[7] = new PointF(bucl, barHeight + bucm);
			points[8] = new PointF((bounds.Width - barWidth) / 2f + bucl, barHeight + bucm);
			points[9] = new PointF((bounds.Width - barWidth) / 2f + bucl, bounds.Height - barHeight + bucm);
			break;
		}
		// Ten segments join the points in order and back to the first before the figure is closed.
		path.AddLine(points[0], points[1]);
		path.AddLine(points[1], points[2]);
		path.AddLine(points[2], points[3]);
		path.AddLine(points[3], points[4]);
		path.AddLine(points[4], points[5]);
		path.AddLine(points[5], points[6]);
		path.AddLine(points[6], points[7]);
		path.AddLine(points[7], points[8]);
		path.AddLine(points[8], points[9]);
		path.AddLine(points[9], points[0]);
		path.CloseFigure();
		return path;
	}
}
