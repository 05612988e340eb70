/*
 * Builds a ten-point closed outline from fixed fractions of a rectangle, with tips at the middle
 * of the left and right sides and slanted corners between them. GetPath places that outline at the
 * base fields bucl and bucm. InflateBounds narrows a rectangle to the band inside the slanted
 * corners before handing it to the base class. The static GetVertices returns the same points
 * anchored at the bounds' own corner.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ArrowShape5 : ShapeBase
{
	internal ArrowShape5(RenderContext context, float left, float top, ShapeOptions2 options)
		: base(context, left, top, options)
	{
	}

	internal override GraphicsPath GetPath(RectangleF bounds)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		PointF[] array;
		// Only Width and Height of bounds are read here; the origin comes from the base fields, so
		// bounds.X and bounds.Y do not move the path.
		float num = bucl;
		float num2 = bucm;
		float num3 = bounds.Width;
		float num4 = bounds.Height;
		array = new PointF[10];
		// Points run clockwise from the top edge: for a 100 by 50 box at origin (0,0) they start
		// at (34,0), (66,0), (90,9.5) and reach the right tip at (100,25).
		array[0] = new PointF(num + 0.34f * num3, num2);
		array[1] = new PointF(num + 0.66f * num3, num2);
		array[2] = new PointF(num + 0.9f * num3, num2 + 0.19f * num4);
		array[3] = new PointF(num + num3, num2 + 0.5f * num4);
		array[4] = new PointF(num + 0.9f * num3, num2 + 0.81f * num4);
		array[5] = new PointF(num + 0.66f * num3, num2 + num4);
		array[6] = new PointF(num + 0.34f * num3, num2 + num4);
		array[7] = new PointF(num + 0.1f * num3, num2 + 0.81f * num4);
		array[8] = new PointF(num, num2 + 0.5f * num4);
		array[9] = new PointF(num + 0.1f * num3, num2 + 0.19f * num4);
		graphicsPath.AddLine(array[0], array[1]);
		graphicsPath.AddLine(array[1], array[2]);
		graphicsPath.AddLine(array[2], array[3]);
		graphicsPath.AddLine(array[3], array[4]);
		graphicsPath.AddLine(array[4], array[5]);
		graphicsPath.AddLine(array[5], array[6]);
		graphicsPath.AddLine(array[6], array[7]);
		graphicsPath.AddLine(array[7], array[8]);
		graphicsPath.AddLine(array[8], array[9]);
		graphicsPath.AddLine(array[9], array[0]);
		graphicsPath.CloseFigure();
		return graphicsPath;
	}

	internal override RectangleF InflateBounds(RectangleF bounds)
	{
		// Trims 10% of the width and 19% of the height from each side, the insets of the slanted
		// corners: 100 by 100 at (0,0) becomes 80 by 62 at (10,19).
		float num = bounds.Width * 0.1f;
		float num2 = bounds.Height * 0.19f;
		bounds.X += num;
		bounds.Y += num2;
		bounds.Width -= 2f * num;
		bounds.Height -= 2f * num2;
		return base.InflateBounds(bounds);
	}

	internal static PointF[] GetVertices(RectangleF bounds)
	{
		PointF[] array;
		float x = bounds.X;
		float y = bounds.Y;
		float num = bounds.X + bounds.Width;
		float num2 = bounds.Y + bounds.Height;
		float num3 = y + bounds.Height / 2f;
		float x2 = bounds.Width;
		float y2 = bounds.Height;
		array = new PointF[10];
		// Same fractions as GetPath, but the list starts at the upper right slanted corner and
		// uses bounds.X and bounds.Y as origin.
		array[0] = new PointF(x + x2 * 0.9f, y + y2 * 0.19f);
		array[1] = new PointF(num, num3);
		array[2] = new PointF(array[0].X, y + y2 * 0.81f);
		array[3] = new PointF(x + x2 * 0.66f, num2);
		array[4] = new PointF(x + x2 * 0.34f, num2);
		array[5] = new PointF(x + x2 * 0.1f, array[2].Y);
		array[6] = new PointF(x, num3);
		array[7] = new PointF(array[5].X, array[0].Y);
		array[8] = new PointF(array[4].X, y);
		array[9] = new PointF(array[3].X, y);
		return array;
	}
}
