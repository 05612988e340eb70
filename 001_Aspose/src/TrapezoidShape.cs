/*
 * Draws a trapezoid whose top edge spans the full width of bounds and whose bottom edge runs from
 * 20% to 80% of that width. For bounds (0,0,100,50) the points are (0,0), (100,0), (80,50) and
 * (20,50). Paint narrows bounds to their middle 60% before applying the flip transform and the
 * base painting.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class TrapezoidShape : ShapeBase
{
	internal TrapezoidShape(RenderContext context, float offsetX, float offsetY, ShapeOptions2 options)
		: base(context, offsetX, offsetY, options)
	{
	}

	internal override GraphicsPath GetPath(RectangleF bounds)
	{
		return CreateTrapezoidPaths(ShapeInfo, bounds)[0];
	}

	internal static GraphicsPath[] CreateTrapezoidPaths(ShapeObject shape, RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		PointF[] points = new PointF[4]
		{
			new PointF(x, y),
			new PointF(x + width, y),
			new PointF(x + 0.8f * width, y + height),
			new PointF(x + 0.2f * width, y + height)
		};
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddPolygon(points);
		return new GraphicsPath[1] { graphicsPath };
	}

	internal override void Paint(RectangleF bounds)
	{
		bounds = GetTextBounds(bounds);
		ShapeGeometryHelper.ApplyFlipTransform(Canvas, bounds, ShapeInfo);
		base.Paint(bounds);
	}

	private RectangleF GetTextBounds(RectangleF bounds)
	{
		// Bounds 100 wide move right by 20 and become 60 wide; Y and height stay the same.
		float x = bounds.X + bounds.Width / 5f;
		float y = bounds.Y;
		return new RectangleF(x, y, 0.6f * bounds.Width, bounds.Height);
	}
}
