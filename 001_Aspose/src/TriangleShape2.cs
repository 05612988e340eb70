/*
 * Builds a triangle path whose base runs along the top edge of the bounds, with the apex at the
 * bottom center.
 */
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class TriangleShape2 : ShapeBase
{
	internal TriangleShape2(RenderContext context, float offsetX, float offsetY, ShapeRenderer2 shape)
		: base(context, offsetX, offsetY, (ShapeObject)shape)
	{
	}

	internal override GraphicsPath BuildPath(RectangleF bounds)
	{
		PointF[] points;
		float left = bounds.X;
		float top = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		points = new PointF[3];
		points[0] = new PointF(left, top);
		points[1] = new PointF(left + width, top);
		points[2] = new PointF(left + width / 2f, top + height);
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddPolygon(points);
		return graphicsPath;
	}

	/// <summary>
	/// Swaps in the inner rectangle before the base adjustment. Example: bounds (0, 0, 100, 60)
	/// become (25, 0, 50, 30), a quarter width in from the left, at half the width and height, and
	/// aligned to the top.
	/// </summary>
	internal override void AdjustBounds(RectangleF bounds)
	{
		bounds = GetInnerBounds(bounds);
		base.AdjustBounds(bounds);
	}

	private RectangleF GetInnerBounds(RectangleF bounds)
	{
		float x = bounds.X + bounds.Width / 4f;
		float y = bounds.Y;
		return new RectangleF(x, y, bounds.Width / 2f, bounds.Height / 2f);
	}
}
