/*
 * Renders a twelve-sided polygon whose vertices sit at fixed fractions (0.14, 0.37, 0.63, 0.86 and
 * the box edges) of the box, so it stretches with the box. GenerateRoundedGraph returns the
 * outline. TextRect insets the text area to the rectangle whose corners are the four diagonal
 * vertices, then defers to the base implementation. The static helper returns one connection point
 * per vertex.
 */
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// 十二边形
	/// </summary>
	internal class ShapeDodecagonShape2007 : BaseShape
	{
		internal ShapeDodecagonShape2007(AbstractGraphics g, float x, float y,
			ShapeShape2007 shape)
			: base(g, x, y, shape)
		{
		}

		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			GraphicsPath NewGraph = new GraphicsPath();

			// The origin comes from the render offsets; only the rectangle's size is used.
			float fOriginX = _offsetX;
			float fOriginY = _offsetY;

			// Vertices run clockwise from the left end of the top edge, with two vertices on each
			// of the four box edges.
			PointF[] points = new PointF[12];
			points[0] = new PointF(fOriginX + 0.37f * rectangle.Width, fOriginY);
			points[1] = new PointF(fOriginX + 0.63f * rectangle.Width, fOriginY);
			points[2] = new PointF(fOriginX + 0.86f * rectangle.Width, fOriginY + 0.14f * rectangle.Height);
			points[3] = new PointF(fOriginX + 1 * rectangle.Width, fOriginY + 0.37f * rectangle.Height);
			points[4] = new PointF(fOriginX + 1 * rectangle.Width, fOriginY + 0.63f * rectangle.Height);
			points[5] = new PointF(fOriginX + 0.86f * rectangle.Width, fOriginY + 0.86f * rectangle.Height);
			points[6] = new PointF(fOriginX + 0.63f * rectangle.Width, fOriginY + 1 * rectangle.Height);
			points[7] = new PointF(fOriginX + 0.37f * rectangle.Width, fOriginY + 1 * rectangle.Height);
			points[8] = new PointF(fOriginX + 0.14f * rectangle.Width, fOriginY + 0.86f * rectangle.Height);
			points[9] = new PointF(fOriginX, fOriginY + 0.63f * rectangle.Height);

			points[10] = new PointF(fOriginX, fOriginY + 0.37f * rectangle.Height);
			points[11] = new PointF(fOriginX + 0.14f * rectangle.Width, fOriginY + 0.14f * rectangle.Height);

			NewGraph.AddLine(points[0], points[1]);
			NewGraph.AddLine(points[1], points[2]);
			NewGraph.AddLine(points[2], points[3]);
			NewGraph.AddLine(points[3], points[4]);
			NewGraph.AddLine(points[4], points[5]);
			NewGraph.AddLine(points[5], points[6]);
			NewGraph.AddLine(points[6], points[7]);
			NewGraph.AddLine(points[7], points[8]);
			NewGraph.AddLine(points[8], points[9]);
			NewGraph.AddLine(points[9], points[10]);
			NewGraph.AddLine(points[10], points[11]);
			NewGraph.AddLine(points[11], points[0]);

			NewGraph.CloseFigure();
			return NewGraph;
		}

		internal override RectangleF TextRect(RectangleF rectText)
		{
			// Insets 14% (1 − 0.86) of the width and height on every side, giving the rectangle
			// spanned by the four diagonal vertices. Example: 100×100 at (0,0) becomes (14, 14,
			// 72, 72) before base.TextRect runs.
			float xMargin = rectText.Width * (1 - 0.86f);
			float yMargin = rectText.Height * (1 - 0.86f);

			rectText.X += xMargin;
			rectText.Y += yMargin;
			rectText.Width -= 2 * xMargin;
			rectText.Height -= 2 * yMargin;

			return base.TextRect(rectText);
		}

		internal static PointF[] GetConnectionPoints(RectangleF r)
		{
			float x = r.X;
			float y = r.Y;
			float right = r.X + r.Width;
			float bottom = r.Y + r.Height;
			float cx = x + r.Width / 2;
			float cy = y + r.Height / 2;
			float width = r.Width;
			float height = r.Height;
			// Twelve points, one per vertex, starting at (0.86, 0.14) and going clockwise. Later
			// points reuse earlier X and Y values so that mirrored points match exactly.
			PointF[] pts = new PointF[12];
			pts[0] = new PointF(x + width * (.86f), y + height * .14f);
			pts[1] = new PointF(right, y + height * .37f);
			pts[2] = new PointF(right, y + height * .63f);
			pts[3] = new PointF(pts[0].X, y + height * .86f);

			pts[4] = new PointF(x + width * (.63f), bottom);
			pts[5] = new PointF(x + width * (.37f), bottom);
			pts[6] = new PointF(x + width * (.14f), pts[3].Y);
			pts[7] = new PointF(x, pts[2].Y);
			pts[8] = new PointF(x, pts[1].Y);
			pts[9] = new PointF(pts[6].X, pts[0].Y);

			pts[10] = new PointF(pts[5].X, y);
			pts[11] = new PointF(pts[4].X, y);

			return pts;
		}
	}
}
