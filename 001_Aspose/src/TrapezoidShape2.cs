/*
 * Builds a four-point trapezoid path inside the given bounds. One pair of corners is pulled inward
 * by an inset taken from the current frame's first adjustment value, or from a fixed default when
 * there is none.
 */
using System;

internal sealed class TrapezoidShape2 : ShapeBase
{
	internal TrapezoidShape2(RenderContext context, float left, float top, ShapeRenderer2 renderer) : base(context, left, top, renderer)
	{
	}

	internal override System.Drawing.Drawing2D.GraphicsPath GetPath(System.Drawing.RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		System.Drawing.PointF[] points = new System.Drawing.PointF[4];
		float inset;
		if (RenderContext2.GetFrame().buyr.Count > 0)
		{
			// The inset scales the bounds width; an adjustment value of half ShapeScale gives an
			// inset of half the width.
			inset = bounds.Width * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale);
		}
		else
		{
			inset = bounds.Width * (5507f / ShapeScale);
		}
		switch (RenderContext2.xau)
		{
			case 1:
			case 4:
				// Values 1 and 4 keep the top edge at full width and narrow the bottom; 2 and 3 do
				// the reverse. Any other value leaves all four points at (0, 0).
				points[0] = new System.Drawing.PointF(x, y);
				points[1] = new System.Drawing.PointF(x + width, y);
				points[2] = new System.Drawing.PointF(x + width - inset, y + height);
				points[3] = new System.Drawing.PointF(x + inset, y + height);
				break;
			case 2:
			case 3:
				points[0] = new System.Drawing.PointF(x + inset, y);
				points[1] = new System.Drawing.PointF(x + width - inset, y);
				points[2] = new System.Drawing.PointF(x + width, y + height);
				points[3] = new System.Drawing.PointF(x, y + height);
				break;
		}
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		graphicsPath.AddPolygon(points);
		return graphicsPath;
	}
}
