/*
 * Builds a ring as two ellipses in one GraphicsPath, an outer one from the shape's position and
 * size and an inset inner one; under the default alternate fill mode the inner ellipse becomes a
 * hole.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class DonutPathShape : ShapeBase
{
	internal DonutPathShape(RenderContext context, float left, float top, ShapeOptions2 options) : base(context, left, top, (ShapeObject)options)
	{
	}

	internal override GraphicsPath CreateDonutPath(RectangleF bounds)
	{
		float left = bucl;
		float top = bucm;
		RectangleF rectangle = buci.GetRectangle();
		float width = rectangle.Width;
		rectangle = buci.GetRectangle();
		float height = rectangle.Height;
		float ratio = 0f;
		// Without frame values the ratio defaults to 0.25; otherwise it is the first buyr entry
		// divided by bucj.
		ratio = ((buci.GetFrame() == null) ? 0.25f : ((buci.GetFrame().buyr.Count <= 0) ? 0.25f : (Convert.ToSingle(buci.GetFrame().buyr[0]) / bucj)));
		GraphicsPath graphicsPath = new GraphicsPath();
		RectangleF rect = new RectangleF(left, top, width, height);
		graphicsPath.AddEllipse(rect);
		float minSide = ((!(width < height)) ? height : width);
		// Each edge moves in by ratio times the shorter side: 100 by 60 with ratio 0.25 moves
		// every edge 15 inward, which leaves 70 by 30.
		rect.Inflate((0f - ratio) * minSide, (0f - ratio) * minSide);
		graphicsPath.AddEllipse(rect);
		return graphicsPath;
	}
}
