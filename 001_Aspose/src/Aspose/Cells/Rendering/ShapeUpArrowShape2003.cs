/*
 * Builds the outline of a plain arrow with a rectangular shaft and a triangular head, fitted to
 * rectangle and placed at _offsetX/_offsetY. Adjust values become the shaft width (mid) and the
 * shaft length (height). Degenerate sizes fall back to open lines or a bare triangle. Otherwise
 * LineDrawType chooses a tip-up or tip-down seven-point outline, joined into one closed figure.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// 上箭头
	/// </summary>
	internal class ShapeUpArrowShape2003 : BaseShape
	{
		/// <summary>
		/// Passes everything to BaseShape and keeps no state of its own.
		/// </summary>
		internal ShapeUpArrowShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, (BaseShapeDrawing) shape)
		{
		}

		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			float mid = 1;
			float height = 1;

			PointF[] arrowPoint = new PointF[7];
			GraphicsPath path = new GraphicsPath();

			// With two values, [1] sets the shaft width and [0] sets the length, read by position
			// only with no ID check. Width is rectangle.Width minus twice the fraction
			// v/Proportion of it, so a value of half Proportion or more makes mid zero or
			// negative. Example: width 100 and height 200 with both values a quarter of Proportion
			// give mid 50 and height 150.
			switch (this._shape.Geometry.AdjustValues.Count)
			{
				case 2:
					mid = ((rectangle.Width) - 2 * ((Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value)) / Proportion) * rectangle.Width);
					height = ((rectangle.Height) - ((Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value)) / Proportion) * rectangle.Height);
					break;
				// One value: ID 327 sets the shaft length and any other ID sets the width. The
				// other measure takes its default fraction.
				case 1://Geometry(ArrowHeadHeight)
					if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 327)
					{
						height = ((rectangle.Height) - ((Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value)) / Proportion) * rectangle.Height);
						mid = ((rectangle.Width) - 2 * ((rectangle.Width) * (5332f / Proportion)));
					}
					else//ArrowHeadWidth,ArrowHeadLength
					{
						mid = ((rectangle.Width) - 2 * ((Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value)) / Proportion) * rectangle.Width);
						height = (rectangle.Height) - (rectangle.Height) * (5317f / Proportion);
					}
					break;
				default://没有参数
					height = (rectangle.Height) - (rectangle.Height) * (5317f / Proportion);
					mid = ((rectangle.Width) - 2 * (rectangle.Width) * (5332f / Proportion));
					break;
			}
			// A non-positive width with a full-length shaft (a head value of zero) draws only open
			// lines. These are a top edge through the centre and a centre line down to the bottom,
			// returned without closing.
			if (mid <= 0 && height == rectangle.Height)
			{
				arrowPoint[0] = new PointF(_offsetX, _offsetY);
				arrowPoint[1] = new PointF(_offsetX + rectangle.Width / 2, _offsetY);
				arrowPoint[2] = new PointF(_offsetX + rectangle.Width, _offsetY);
				arrowPoint[3] = new PointF(_offsetX + rectangle.Width / 2, rectangle.Height + _offsetY);
				path.AddLine(arrowPoint[0], arrowPoint[1]);
				path.AddLine(arrowPoint[1], arrowPoint[2]);
				path.AddLine(arrowPoint[1], arrowPoint[3]);
				return path;
			}
			// A non-positive width and length give just a triangle. Its tip is at the bottom for
			// LineDrawType 2 or 3 and at the top otherwise. Any other combination, including a
			// non-positive width alone, reaches the normal outline below.
			if (mid <= 0 && height <= 0)
			{
				bool tipDown = this._shape.LineDrawType == 2 || this._shape.LineDrawType == 3;
				float tipY = tipDown ? rectangle.Height + _offsetY : _offsetY;
				float baseY = tipDown ? _offsetY : rectangle.Height + _offsetY;
				arrowPoint[0] = new PointF(_offsetX + rectangle.Width / 2, tipY);
				arrowPoint[1] = new PointF(_offsetX + rectangle.Width, baseY);
				arrowPoint[2] = new PointF(_offsetX, baseY);
				path.AddLine(arrowPoint[0], arrowPoint[1]);
				path.AddLine(arrowPoint[1], arrowPoint[2]);
				path.AddLine(arrowPoint[2], arrowPoint[0]);
				return path;
			}
			switch (this._shape.LineDrawType)
			{
				// Tip up: the head base lies at rectangle height minus height. In the example, the
				// head base is at _offsetY+50, the shaft spans _offsetX+25 to _offsetX+75 down to
				// the bottom, and the tip is at (_offsetX+50, _offsetY).
				case 1:
					{
						arrowPoint[0] = new PointF(_offsetX, (rectangle.Height) - height + _offsetY);
						arrowPoint[1] = new PointF((rectangle.Width) / 2 + _offsetX, _offsetY);
						arrowPoint[2] = new PointF((rectangle.Width) + _offsetX, (rectangle.Height) - height + _offsetY);
						arrowPoint[3] = new PointF(((rectangle.Width) - mid) / 2 + mid + _offsetX, (rectangle.Height) - height + _offsetY);
						arrowPoint[4] = new PointF(((rectangle.Width) - mid) / 2 + mid + _offsetX, (rectangle.Height) + _offsetY);
						arrowPoint[5] = new PointF(((rectangle.Width) - mid) / 2 + _offsetX, (rectangle.Height) + _offsetY);
						arrowPoint[6] = new PointF(((rectangle.Width) - mid) / 2 + _offsetX, (rectangle.Height) - height + _offsetY);
						break;
					}
				// Tip down, with cases 2 and 3 identical: the shaft runs from the top edge down to
				// height, and the head widens there and narrows to the tip at the bottom centre.
				case 2:
					{
						arrowPoint[0] = new PointF(_offsetX + (rectangle.Width - mid) / 2, _offsetY);
						arrowPoint[1] = new PointF(_offsetX + (rectangle.Width - mid) / 2 + mid, _offsetY);
						arrowPoint[2] = new PointF(_offsetX + (rectangle.Width - mid) / 2 + mid, height + _offsetY);
						arrowPoint[3] = new PointF(_offsetX + rectangle.Width, height + _offsetY);
						arrowPoint[4] = new PointF(_offsetX + rectangle.Width / 2, rectangle.Height + _offsetY);
						arrowPoint[5] = new PointF(_offsetX, height + _offsetY);
						arrowPoint[6] = new PointF(_offsetX + (rectangle.Width - mid) / 2, height + _offsetY);
						break;
					}
				case 3:
					{
						arrowPoint[0] = new PointF(_offsetX + (rectangle.Width - mid) / 2, _offsetY);
						arrowPoint[1] = new PointF(_offsetX + (rectangle.Width - mid) / 2 + mid, _offsetY);
						arrowPoint[2] = new PointF(_offsetX + (rectangle.Width - mid) / 2 + mid, height + _offsetY);
						arrowPoint[3] = new PointF(_offsetX + rectangle.Width, height + _offsetY);
						arrowPoint[4] = new PointF(_offsetX + rectangle.Width / 2, rectangle.Height + _offsetY);
						arrowPoint[5] = new PointF(_offsetX, height + _offsetY);
						arrowPoint[6] = new PointF(_offsetX + (rectangle.Width - mid) / 2, height + _offsetY);
						break;
					}
				case 4:
					{
						// Same corners as case 1. A LineDrawType outside 1 to 4 leaves all seven
						// points at (0,0).
						arrowPoint[0] = new PointF(_offsetX, (rectangle.Height) - height + _offsetY);
						arrowPoint[1] = new PointF(_offsetX + (rectangle.Width) / 2, _offsetY);
						arrowPoint[2] = new PointF(_offsetX + (rectangle.Width), (rectangle.Height) - height + _offsetY);
						arrowPoint[3] = new PointF(_offsetX + ((rectangle.Width - mid) / 2) + mid, (rectangle.Height) - height + _offsetY);
						arrowPoint[4] = new PointF(_offsetX + ((rectangle.Width - mid) / 2) + mid, (rectangle.Height) + _offsetY);
						arrowPoint[5] = new PointF(_offsetX + ((rectangle.Width - mid) / 2), (rectangle.Height) + _offsetY);
						arrowPoint[6] = new PointF(_offsetX + ((rectangle.Width - mid) / 2), (rectangle.Height) - height + _offsetY);
						break;
					}
			}
			// Consecutive AddLine segments join into one figure that runs from point 0 through
			// point 6 and back to point 0.
			path.AddLine(arrowPoint[0], arrowPoint[1]);
			path.AddLine(arrowPoint[1], arrowPoint[2]);
			path.AddLine(arrowPoint[2], arrowPoint[3]);
			path.AddLine(arrowPoint[3], arrowPoint[4]);
			path.AddLine(arrowPoint[4], arrowPoint[5]);
			path.AddLine(arrowPoint[5], arrowPoint[6]);
			path.AddLine(arrowPoint[6], arrowPoint[0]);
			path.CloseFigure();//不加入这句，会连成线
			path.CloseFigure();//不加入这句，会连成线
			return path;
		}
	}
}
