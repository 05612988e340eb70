/*
 * Draws a diamond inside a bounding rectangle. BuildDiamondPath joins the midpoints of the
 * rectangle's top, right, bottom and left edges and adds the horizontal line across the middle.
 * ApplyInsetBounds hands the base class a centred rectangle half as wide and half as tall.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// This class contains the real Diamond shape drawing functionality.
/// </summary>
internal sealed class DiamondGeometry : ShapeBase
{
	internal DiamondGeometry(RenderContext graph, float X, float Y, ShapeOptions2 shape)
		: base(graph, X, Y, shape)
	{
	}

	/// <summary>
	/// Gets the diamond outline together with its horizontal diagonal.
	/// </summary>
	internal override GraphicsPath BuildDiamondPath(RectangleF r)
	{
		float x = r.X;
		float y = r.Y;
		float width = r.Width;
		float height = r.Height;
		PointF[] points = new PointF[4]
		{
			new PointF(x + width / 2f, y),
			new PointF(x + width, y + height / 2f),
			new PointF(x + width / 2f, y + height),
			new PointF(x, y + height / 2f)
		};
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddPolygon(points);
		graphicsPath.AddLine(x, y + height / 2f, x + width, y + height / 2f);
		return graphicsPath;
	}

	internal override void ApplyInsetBounds(RectangleF r)
	{
		r = GetInnerRect(r);
		base.ApplyInsetBounds(r);
	}

	private RectangleF GetInnerRect(RectangleF rect)
	{
		// For (0, 0, 100, 40) this gives (25, 10, 50, 20), whose corners lie exactly on the
		// diamond's edges.
		float x = rect.X + rect.Width / 4f;
		float y = rect.Y + rect.Height / 4f;
		return new RectangleF(x, y, rect.Width / 2f, rect.Height / 2f);
	}
}
