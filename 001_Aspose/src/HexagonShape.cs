/*
 * Builds a closed six-sided path in a rectangle by cutting the left and right corners inward by an
 * inset. The inset is the frame's first adjustment scaled by ShapeScale, or 0.24 of the shorter
 * side when there is none. An inset of zero or less yields the plain rectangle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class HexagonShape
	: ShapeBase
{
	internal HexagonShape(RenderContext context, float dx, float dy, ShapeRenderer2 renderer)
		: base(context, dx, dy, renderer)
	{
	}

	internal override GraphicsPath lee(RectangleF rect)
	{
		GraphicsPath path = new GraphicsPath();
		float inset;
		if (RenderContext2.GetFrame().buyr.Count > 0)
		{
			inset = System.Math.Min(rect.Width, rect.Height) * System.Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale;
		}
		else
		{
			inset = System.Math.Min(rect.Width, rect.Height) * 0.24f;
		}

		if (inset <= 0f)
		{
			path.AddRectangle(rect);
			path.CloseFigure();
			return path;
		}

		// Vertices are offset by bucl and bucm, not rect.X and rect.Y; a 100 by 60 rectangle with
		// no adjustment gives inset 14.4 and points (14.4,0), (85.6,0), (100,30), (85.6,60),
		// (14.4,60), (0,30).
		PointF[] points = new PointF[]
		{
			new PointF(inset + bucl, bucm),
			new PointF(rect.Width - inset + bucl, bucm),
			new PointF(rect.Width + bucl, rect.Height / 2f + bucm),
			new PointF(rect.Width - inset + bucl, rect.Height + bucm),
			new PointF(inset + bucl, rect.Height + bucm),
			new PointF(bucl, rect.Height / 2f + bucm)
		};

		for (int i = 0; i < points.Length; i++)
		{
			// The modulo joins the last vertex back to the first.
			path.AddLine(points[i], points[(i + 1) % points.Length]);
		}

		path.CloseFigure();
		return path;
	}
}
