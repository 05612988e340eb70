/*
 * Draws a scroll-like outline. BuildPath traces the top and bottom rims as pairs of half-width
 * arcs and joins them with straight sides, and DrawShape narrows the bounds before the base
 * drawing runs.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ScrollShape : ShapeBase
{
	internal ScrollShape(RenderContext context, float left, float top, ShapeOptions2 options)
		: base(context, left, top, (ShapeObject)options)
	{
	}

	internal override GraphicsPath BuildPath(RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		GraphicsPath path = new GraphicsPath();
		// Cases 1 and 3 and cases 2 and 4 use opposite arc sweeps, so the rims curl the other way;
		// any other value leaves the path empty.
		switch (RenderContext2.xau)
		{
		case 1:
		case 3:
			path.AddArc(x, y, 0.5f * width, 0.2f * height, 180f, -180f);
			path.AddArc(x + 0.5f * width, y, 0.5f * width, 0.2f * height, 180f, 180f);
			// The sides run from 10% to 90% of the height, where the 20%-tall rim ellipses have
			// their centres.
			path.AddLine(x + width, y + 0.1f * height, x + width, y + 0.9f * height);
			path.AddArc(x + 0.5f * width, y + 0.8f * height, 0.5f * width, 0.2f * height, 0f, -180f);
			path.AddArc(x, y + 0.8f * height, 0.5f * width, 0.2f * height, 0f, 180f);
			path.AddLine(x, y + 0.9f * height, x, y + 0.1f * height);
			break;
		case 2:
		case 4:
			path.AddArc(x, y, 0.5f * width, 0.2f * height, 180f, 180f);
			path.AddArc(x + bounds.Width * 0.5f, y, 0.5f * width, 0.2f * height, 180f, -180f);
			path.AddLine(x + width, y + 0.1f * height, x + width, y + 0.9f * height);
			path.AddArc(x + bounds.Width * 0.5f, y + 0.8f * height, 0.5f * width, 0.2f * height, 0f, 180f);
			path.AddArc(x, y + 0.8f * height, 0.5f * width, 0.2f * height, 0f, -180f);
			path.AddLine(x, y + 0.9f * height, x, y + 0.1f * height);
			break;
		}
		return path;
	}

	internal override void DrawShape(RectangleF bounds)
	{
		bounds = GetInnerBounds(bounds);
		base.DrawShape(bounds);
	}

	private RectangleF GetInnerBounds(RectangleF bounds)
	{
		float left = bounds.X;
		// Keeps the middle band: for a height of 100 starting at 0, the inner bounds start at 20
		// and are 60 tall.
		float top = bounds.Y + bounds.Height * 0.2f;
		return new RectangleF(left, top, bounds.Width, bounds.Height * 0.6f);
	}

	internal static PointF[] DiamondPoints(RectangleF bounds)
	{
		float left = bounds.X;
		float top = bounds.Y;
		float right = bounds.X + bounds.Width;
		float bottom = bounds.Y + bounds.Height;
		float centerX = left + bounds.Width / 2f;
		float centerY = top + bounds.Height / 2f;
		float height = bounds.Height;
		// The order is top, left, bottom, right; a 40 by 100 box at the origin gives (20,10),
		// (0,50), (20,90) and (40,50).
		return new PointF[]
		{
			new PointF(centerX, top + 0.1f * height),
			new PointF(left, centerY),
			new PointF(centerX, bottom - 0.1f * height),
			new PointF(right, centerY)
		};
	}
}
