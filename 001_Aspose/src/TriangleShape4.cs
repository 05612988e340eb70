/*
 * Builds a right-triangle shape whose right angle sits at the bottom-left of its bounds, and
 * places its text area in the lower-left of that triangle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class TriangleShape4 : ShapeBase
{
	internal TriangleShape4(RenderContext context, float left, float top, ShapeOptions2 options)
		: base(context, left, top, options)
	{
	}

	internal override GraphicsPath CreateOutline(RectangleF bounds)
	{
		return BuildTrianglePaths(buci, bounds)[0];
	}

	/// <summary>
	/// The first path runs top-left, bottom-right, bottom-left and closes. The second path is
	/// returned empty.
	/// </summary>
	internal static GraphicsPath[] BuildTrianglePaths(ShapeObject shape, RectangleF bounds)
	{
		GraphicsPath outline = new GraphicsPath();
		GraphicsPath extra = new GraphicsPath();
		PointF[] points = new PointF[3];
		points[0] = new PointF(bounds.X, bounds.Y);
		points[1] = new PointF(bounds.Right, bounds.Bottom);
		points[2] = new PointF(bounds.X, bounds.Bottom);
		outline.AddLine(points[0], points[1]);
		outline.AddLine(points[1], points[2]);
		outline.AddLine(points[2], points[0]);
		outline.CloseFigure();
		return new GraphicsPath[2] { outline, extra };
	}

	internal override RectangleF ComputeBounds(RectangleF textBounds)
	{
		PointF[] points = new PointF[3];
		RectangleF shapeBounds = new RectangleF(bucg, buch, buci.GetRectangle().Width, buci.GetRectangle().Height);
		points[0] = new PointF(bucl, bucm);
		points[1] = new PointF(shapeBounds.Width + bucl, shapeBounds.Height + bucm);
		points[2] = new PointF(bucl, shapeBounds.Height + bucm);
		// The text box starts 10% across and 60% down, spanning half the width and 30% of the
		// height. A 100 by 50 shape at offset (0,0) gives (10,30,50,15) before the flip transform.
		textBounds.X = points[0].X + shapeBounds.Width * 0.1f;
		textBounds.Y = points[0].Y + shapeBounds.Height * 0.6f;
		textBounds.Width = shapeBounds.Width * 0.5f;
		textBounds.Height = shapeBounds.Height * 0.3f;
		ShapeGeometryHelper.ApplyFlipTransform(buce, textBounds, buci);
		return textBounds;
	}

	/// <summary>
	/// Returns the three corners and the midpoints of the left edge, bottom edge and hypotenuse.
	/// The order is top-left, mid-left, bottom-left, mid-bottom, bottom-right, hypotenuse middle.
	/// </summary>
	internal static PointF[] GetTrianglePoints(RectangleF bounds)
	{
		float x = bounds.X;
		float bottom;
		float y = bounds.Y;
		float midX;
		float midY;
		float right = bounds.X + bounds.Width;
		bottom = bounds.Y + bounds.Height;
		midX = x + bounds.Width / 2f;
		midY = y + bounds.Height / 2f;
		return new PointF[6]
		{
			new PointF(x, y),
			new PointF(x, midY),
			new PointF(x, bottom),
			new PointF(midX, bottom),
			new PointF(right, bottom),
			new PointF(midX, midY)
		};
	}
}
