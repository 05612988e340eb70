/*
 * Renders a ten-sided polygon whose vertices sit at fixed fractions of the box width and height,
 * so the shape stretches with the box. GenerateRoundedGraph builds the outline, and TextRect
 * narrows the text area to the polygon's middle band before deferring to the base implementation.
 * The static helper returns the same ten vertices as connection points.
 */
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// 十边形
	/// </summary>
	internal class ShapeDecagonShape2007 : BaseShape
	{
		internal ShapeDecagonShape2007(AbstractGraphics g, float x, float y,
			ShapeShape2007 shape)
			: base(g, x, y, shape)
		{
		}

		/// <summary>
		/// 十边形，绘制Path
		/// </summary>
		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			GraphicsPath NewGraph = new GraphicsPath();

			// The origin is the render offset; only the size of rectangle is used, not its X and
			// Y.
			float fOriginX = _offsetX;
			float fOriginY = _offsetY;
            float fOriginW = rectangle.Width;
            float fOriginH = rectangle.Height;

			// Vertices run clockwise from the left end of the top edge. Across they sit at
			// 0.34/0.66 and 0.1/0.9, and down at 0.19/0.5/0.81.
			PointF[] points = new PointF[10];
			points[0] = new PointF(fOriginX + 0.34f * fOriginW, fOriginY);
			points[1] = new PointF(fOriginX + 0.66f * fOriginW, fOriginY);
			points[2] = new PointF(fOriginX + 0.9f * fOriginW, fOriginY + 0.19f * fOriginH);
			points[3] = new PointF(fOriginX + 1f * fOriginW, fOriginY + 0.5f * fOriginH);
			points[4] = new PointF(fOriginX + 0.9f * fOriginW, fOriginY + 0.81f * fOriginH);
			points[5] = new PointF(fOriginX + 0.66f * fOriginW, fOriginY + 1 * fOriginH);
			points[6] = new PointF(fOriginX + 0.34f * fOriginW, fOriginY + 1 * fOriginH);
			points[7] = new PointF(fOriginX + 0.1f * fOriginW, fOriginY + 0.81f * fOriginH);
			points[8] = new PointF(fOriginX + 0, fOriginY + 0.5f * fOriginH);
			points[9] = new PointF(fOriginX + 0.1f * fOriginW, fOriginY + 0.19f * fOriginH);

			NewGraph.AddLine(points[0], points[1]);
			NewGraph.AddLine(points[1], points[2]);
			NewGraph.AddLine(points[2], points[3]);
			NewGraph.AddLine(points[3], points[4]);
			NewGraph.AddLine(points[4], points[5]);
			NewGraph.AddLine(points[5], points[6]);
			NewGraph.AddLine(points[6], points[7]);
			NewGraph.AddLine(points[7], points[8]);
			NewGraph.AddLine(points[8], points[9]);
			NewGraph.AddLine(points[9], points[0]);

			NewGraph.CloseFigure();
			return NewGraph;
		}

		internal override RectangleF TextRect(RectangleF rectText)
		{
			// Insets 10% of the width on each side and 19% (1 − 0.81) of the height on each side,
			// which is the band between the upper and lower slanted edges. Example: 100×50 at
			// (0,0) becomes (10, 9.5, 80, 31) before base.TextRect runs.
			float xMargin = rectText.Width * 0.1f;
			float yMargin = rectText.Height * (1 - 0.81f);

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

			// Ten connection points, one per vertex, starting at the upper-right vertex (0.9,
			// 0.19) and going clockwise. Later points reuse earlier X and Y values so that
			// symmetric points line up exactly.
			PointF[] pts = new PointF[10];
			pts[0] = new PointF(x + width * (.9f), y + height * .19f);
			pts[1] = new PointF(right, cy);
			pts[2] = new PointF(pts[0].X, y + height * .81f);
			pts[3] = new PointF(x + width * (.66f), bottom);
			pts[4] = new PointF(x + width * (.34f), bottom);

			pts[5] = new PointF(x + width * (.1f), pts[2].Y);
			pts[6] = new PointF(x, cy);
			pts[7] = new PointF(pts[5].X, pts[0].Y);
			pts[8] = new PointF(pts[4].X, y);
			pts[9] = new PointF(pts[3].X, y);

			return pts;
		}
	}
}
