/*
 * A shape with a triangular outline. CreatePath joins the top-left and top-right corners of the
 * bounds to the bottom center, and DrawText confines text to the upper middle, where the triangle
 * is widest.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class TriangleShape8 : ShapeBase
{
	internal TriangleShape8(RenderContext context, float x, float y, ShapeOptions2 options)
		: base(context, x, y, (ShapeObject)options)
	{
	}

	internal override GraphicsPath CreatePath(RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		PointF[] array = new PointF[3];
		array[0] = new PointF(x, y);
		array[1] = new PointF(x + width, y);
		array[2] = new PointF(x + width / 2f, y + height);
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddPolygon(array);
		return graphicsPath;
	}

	internal override void DrawText(RectangleF bounds)
	{
		bounds = GetTextBounds(bounds);
		base.DrawText(bounds);
	}

	private RectangleF GetTextBounds(RectangleF bounds)
	{
		// The text box covers the middle half of the width and the top half of the height. For
		// bounds (0, 0, 100, 60) it is (25, 0, 50, 30), whose bottom corners touch the triangle's
		// sides.
		float x = bounds.X + bounds.Width / 4f;
		float y = bounds.Y;
		RectangleF rectangleF = new RectangleF(x, y, bounds.Width / 2f, bounds.Height / 2f);
		ShapeGeometryHelper.ApplyFlipTransform(GraphicsCanvas, rectangleF, RenderContext2);
		return rectangleF;
	}

	/// <summary>
	/// Returns top center, a left point a quarter of the width in, bottom center and a right point
	/// a quarter in from the right. For bounds (0, 0, 100, 60) these are (50, 0), (25, 30), (50,
	/// 60) and (75, 30).
	/// </summary>
	internal static PointF[] DiamondVertices(RectangleF bounds)
	{
		float num = bounds.X;
		float num2 = bounds.Y;
		float num3 = bounds.X + bounds.Width;
		float num4 = bounds.Y + bounds.Height;
		float num5 = num + bounds.Width / 2f;
		float num6 = num2 + bounds.Height / 2f;
		return new PointF[4]
		{
			new PointF(num5, num2),
			new PointF(num + bounds.Width / 4f, num6),
			new PointF(num5, num4),
			new PointF(num3 - bounds.Width / 4f, num6)
		};
	}
}
