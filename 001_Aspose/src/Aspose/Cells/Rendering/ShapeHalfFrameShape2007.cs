/*
 * Builds the half-frame outline: two arms of a frame meeting at one corner, whose far ends are cut
 * along the rectangle's diagonal. The two adjust values, over Proportion and times the shorter
 * side, give the thickness of the horizontal and vertical arms. When the raw values add up to
 * Proportion the arms fill the shape and a triangle is drawn instead. LineDrawType chooses which
 * corner the arms meet at. GetConnectionPoints gives the slanted end midpoints and the outer edge
 * midpoints, using fractional adjust values.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeHalfFrameShape2007 : BaseShape
	{
		internal ShapeHalfFrameShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
		{
		}

		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			PointF[] array = new PointF[6];
			float num = 0f;
			float num2 = 0f;
			float num3 = 0f;
			if (_shape.Geometry != null)
			{
				if (_shape.Geometry.AdjustValues.Count > 1)
				{
					// num is the thickness of the horizontal arm, measured down the y axis. num2
					// is the thickness of the vertical arm, measured along the x axis.
					num = Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;
					num2 = Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion;
					// num3 stays 0 on the default paths.
					num3 = Convert.ToSingle(_shape.Geometry.AdjustValues[0]) + Convert.ToSingle(_shape.Geometry.AdjustValues[1]);
				}
				else
				{
					num = Math.Min(rectangle.Width, rectangle.Height) * (33333f / Proportion);
					num2 = Math.Min(rectangle.Width, rectangle.Height) * (33333f / Proportion);
				}
			}
			else
			{
				num = Math.Min(rectangle.Width, rectangle.Height) * (33333f / Proportion);
				num2 = Math.Min(rectangle.Width, rectangle.Height) * (33333f / Proportion);
			}
			// Only the horizontal arm is checked; a zero or negative value there gives a plain
			// rectangle.
			if (num <= 0f)
			{
				graphicsPath.AddRectangle(rectangle);
				graphicsPath.CloseFigure();
				return graphicsPath;
			}
			// The arms cover the whole area, so the shape collapses to a right triangle whose
			// right angle sits at the corner chosen by LineDrawType. Any value outside 2 to 4 uses
			// the top-left corner.
			if (num3 == Proportion)
			{
				switch (_shape.LineDrawType)
				{
				case 2:
					array[0] = new PointF(_offsetX, _offsetY);
					array[1] = new PointF(rectangle.Width + _offsetX, rectangle.Height + _offsetY);
					array[2] = new PointF(_offsetX, rectangle.Height + _offsetY);
					break;
				case 3:
					array[0] = new PointF(rectangle.Width + _offsetX, _offsetY);
					array[1] = new PointF(rectangle.Width + _offsetX, rectangle.Height + _offsetY);
					array[2] = new PointF(_offsetX, rectangle.Height + _offsetY);
					break;
				case 4:
					array[0] = new PointF(_offsetX, _offsetY);
					array[1] = new PointF(rectangle.Width + _offsetX, _offsetY);
					array[2] = new PointF(rectangle.Width + _offsetX, rectangle.Height + _offsetY);
					break;
				default:
					array[0] = new PointF(_offsetX, _offsetY);
					array[1] = new PointF(rectangle.Width + _offsetX, _offsetY);
					array[2] = new PointF(_offsetX, rectangle.Height + _offsetY);
					break;
				}
				graphicsPath.AddLine(array[0], array[1]);
				graphicsPath.AddLine(array[1], array[2]);
				graphicsPath.AddLine(array[2], array[0]);
			}
			else
			{
				// num4 is where the inner edge of the horizontal arm meets the diagonal from
				// top-right to bottom-left: x = W * (H - num) / H. num5 is the same for the
				// vertical arm: y = H * (W - num2) / W. Example: W = H = 90 and num = num2 = 30
				// give num4 = num5 = 60.
				float num4 = (rectangle.Height - num) * rectangle.Width / rectangle.Height;
				float num5 = (rectangle.Width - num2) * rectangle.Height / rectangle.Width;
				switch (_shape.LineDrawType)
				{
				// Arms meet at the top-left. With the example above the outline runs (0,0),
				// (90,0), (60,30), (30,30), (30,60), (0,90), relative to the offset.
				case 1:
					array[0] = new PointF(_offsetX, _offsetY);
					array[1] = new PointF(rectangle.Width + _offsetX, _offsetY);
					array[2] = new PointF(num4 + _offsetX, num + _offsetY);
					array[3] = new PointF(num2 + _offsetX, num + _offsetY);
					array[4] = new PointF(num2 + _offsetX, num5 + _offsetY);
					array[5] = new PointF(_offsetX, rectangle.Height + _offsetY);
					break;
				// Arms meet at the bottom-left, which mirrors case 1 vertically.
				case 2:
					array[0] = new PointF(_offsetX, _offsetY);
					array[1] = new PointF(num2 + _offsetX, rectangle.Height - num5 + _offsetY);
					array[2] = new PointF(num2 + _offsetX, rectangle.Height - num + _offsetY);
					array[3] = new PointF(num4 + _offsetX, rectangle.Height - num + _offsetY);
					array[4] = new PointF(rectangle.Width + _offsetX, rectangle.Height + _offsetY);
					array[5] = new PointF(_offsetX, rectangle.Height + _offsetY);
					break;
				// Arms meet at the bottom-right, which mirrors case 1 through the centre.
				case 3:
					array[0] = new PointF(_offsetX + rectangle.Width, _offsetY);
					array[1] = new PointF(rectangle.Width + _offsetX, _offsetY + rectangle.Height);
					array[2] = new PointF(_offsetX, rectangle.Height + _offsetY);
					array[3] = new PointF(rectangle.Width - num4 + _offsetX, rectangle.Height - num + _offsetY);
					array[4] = new PointF(rectangle.Width - num2 + _offsetX, rectangle.Height - num + _offsetY);
					array[5] = new PointF(_offsetX + rectangle.Width - num2, rectangle.Height - num5 + _offsetY);
					break;
				// Arms meet at the top-right, which mirrors case 1 horizontally.
				case 4:
					array[0] = new PointF(_offsetX, _offsetY);
					array[1] = new PointF(rectangle.Width + _offsetX, _offsetY);
					array[2] = new PointF(rectangle.Width + _offsetX, rectangle.Height + _offsetY);
					array[3] = new PointF(rectangle.Width - num2 + _offsetX, num5 + _offsetY);
					array[4] = new PointF(rectangle.Width - num2 + _offsetX, num + _offsetY);
					array[5] = new PointF(rectangle.Width - num4 + _offsetX, num + _offsetY);
					break;
				}
				graphicsPath.AddLine(array[0], array[1]);
				graphicsPath.AddLine(array[1], array[2]);
				graphicsPath.AddLine(array[2], array[3]);
				graphicsPath.AddLine(array[3], array[4]);
				graphicsPath.AddLine(array[4], array[5]);
				graphicsPath.AddLine(array[5], array[0]);
				graphicsPath.CloseFigure();
			}
			return graphicsPath;
		}

		internal static PointF[] GetConnectionPoints(RectangleF r, Geometry geometry)
		{
			float x = r.X;
			float y = r.Y;
			float num = r.X + r.Width;
			float num2 = r.Y + r.Height;
			float num3 = x + r.Width / 2f;
			float num4 = y + r.Height / 2f;
			float width = r.Width;
			float height = r.Height;
			float num5 = Math.Min(width, height) / 3f;
			// These defaults make each arm a third of the shorter side. The adjust values here are
			// multiplied in as fractions with no division by Proportion.
			double num6 = Math.Min(width, height) / 3f;
			if (geometry != null && geometry.ShapeAdjustValues.Count > 1)
			{
				num5 = (float)(Math.Min(width, height) * geometry.ShapeAdjustValues[0].Value);
				num6 = Math.Min(width, height) * geometry.ShapeAdjustValues[1].Value;
			}
			PointF[] array = new PointF[4];
			// Midpoint of the slanted end of the horizontal arm, halfway between (right, top) and
			// the arm's inner diagonal point.
			array[0] = new PointF(num - width / height * num5 / 2f, y + num5 / 2f);
			// Midpoint of the slanted end of the vertical arm, near the bottom-left. The last two
			// points are the midpoints of the left and top outer edges.
			array[1] = new PointF(x + (float)num6 / 2f, num2 - height / width * (float)num6 / 2f);
			array[2] = new PointF(x, num4);
			array[3] = new PointF(num3, y);
			return array;
		}
	}
}
