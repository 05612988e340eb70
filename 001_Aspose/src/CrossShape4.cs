/*
 * Builds the outline of a cross-shaped figure: the rectangle with a square notch of side num
 * removed from each corner, as one closed twelve-point polygon. The notch size comes from the
 * first entry of the frame's buyr list scaled against ScaleLimit, or defaults to 24% of the
 * shorter side. The points are offset by bucl and bucm rather than by rc.X and rc.Y.
 */
using System;

#pragma warning disable CS1591

internal sealed class CrossShape4 : ShapeBase
{
	internal CrossShape4(RenderContext context, float x, float y, ShapeRenderer2 renderer)
		: base(context, x, y, renderer)
	{
	}

	internal override System.Drawing.Drawing2D.GraphicsPath CreatePath(System.Drawing.RectangleF rc)
	{
		System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
		System.Drawing.PointF[] array = new System.Drawing.PointF[12];
		float num = 0f;
		// The notch is measured against the shorter side so the arms never cross each other. With
		// the default and a 100 by 50 rectangle, num is 50 times 0.24, which is 12.
		if (buci.GetFrame().buyr.Count > 0)
		{
			num = Math.Min(rc.Width, rc.Height) * Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / ScaleLimit;
		}
		else
		{
			num = Math.Min(rc.Width, rc.Height) * 0.24f;
		}
		// A zero or negative notch leaves no arms to draw, so the plain rectangle is returned
		// instead.
		if (num <= 0f)
		{
			path.AddRectangle(rc);
			path.CloseFigure();
			return path;
		}
		// The points trace the outline starting at the left edge, num down from the top. Each
		// corner turns inward by num and back out, so the four arms are each Width minus 2num or
		// Height minus 2num long.
		array[0] = new System.Drawing.PointF(bucl, num + bucm);
		array[1] = new System.Drawing.PointF(num + bucl, num + bucm);
		array[2] = new System.Drawing.PointF(num + bucl, bucm);
		array[3] = new System.Drawing.PointF(rc.Width - num + bucl, bucm);
		array[4] = new System.Drawing.PointF(rc.Width - num + bucl, num + bucm);
		array[5] = new System.Drawing.PointF(rc.Width + bucl, num + bucm);
		array[6] = new System.Drawing.PointF(rc.Width + bucl, rc.Height - num + bucm);
		array[7] = new System.Drawing.PointF(rc.Width - num + bucl, rc.Height - num + bucm);
		array[8] = new System.Drawing.PointF(rc.Width - num + bucl, rc.Height + bucm);
		array[9] = new System.Drawing.PointF(num + bucl, rc.Height + bucm);
		array[10] = new System.Drawing.PointF(num + bucl, rc.Height - num + bucm);
		array[11] = new System.Drawing.PointF(bucl, rc.Height - num + bucm);
		path.AddLine(array[0], array[1]);
		path.AddLine(array[1], array[2]);
		path.AddLine(array[2], array[3]);
		path.AddLine(array[3], array[4]);
		path.AddLine(array[4], array[5]);
		path.AddLine(array[5], array[6]);
		path.AddLine(array[6], array[7]);
		path.AddLine(array[7], array[8]);
		path.AddLine(array[8], array[9]);
		path.AddLine(array[9], array[10]);
		path.AddLine(array[10], array[11]);
		path.AddLine(array[11], array[0]);
		path.CloseFigure();
		return path;
	}
}
