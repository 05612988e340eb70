/*
 * Builds a seven-sided polygon outline from fixed fractions of the shape's width and height. In
 * the upright form the apex is at the top; in the flipped form the apex is at the bottom and a
 * flat edge is at the top. The text area is inset from the bounding box, and seven connection
 * points follow the upright form's corners.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeHeptagonShape2007 : BaseShape
	{
		internal ShapeHeptagonShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
		{
		}

		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			float offsetX = _offsetX;
			float offsetY = _offsetY;
			float width = rectangle.Width;
			float height = rectangle.Height;
			PointF[] array = new PointF[7];
			// Cases 2 and 3 are the vertical mirror of cases 1 and 4: each y fraction f becomes 1
			// - f, so 0.2 becomes 0.8 and 0.64 becomes 0.36. Any other LineDrawType leaves every
			// point at the origin.
			switch (_shape.LineDrawType)
			{
			case 1:
			case 4:
				// Points are placed from _offsetX/_offsetY, so the rectangle contributes only its
				// size.
				array[0] = new PointF(offsetX + 0.5f * width, offsetY);
				array[1] = new PointF(offsetX + 0.9f * width, offsetY + 0.2f * height);
				array[2] = new PointF(offsetX + width, offsetY + 0.64f * height);
				array[3] = new PointF(offsetX + 0.72f * width, offsetY + height);
				array[4] = new PointF(offsetX + 0.28f * width, offsetY + height);
				array[5] = new PointF(offsetX, offsetY + 0.64f * height);
				array[6] = new PointF(offsetX + 0.1f * width, offsetY + 0.2f * height);
				break;
			case 2:
			case 3:
				array[0] = new PointF(offsetX + 0.28f * width, offsetY);
				array[1] = new PointF(offsetX + 0.72f * width, offsetY);
				array[2] = new PointF(offsetX + width, offsetY + 0.36f * height);
				array[3] = new PointF(offsetX + 0.9f * width, offsetY + 0.8f * height);
				array[4] = new PointF(offsetX + 0.5f * width, offsetY + height);
				array[5] = new PointF(offsetX + 0.1f * width, offsetY + 0.8f * height);
				array[6] = new PointF(offsetX, offsetY + 0.36f * height);
				break;
			}
			graphicsPath.AddLine(array[0], array[1]);
			graphicsPath.AddLine(array[1], array[2]);
			graphicsPath.AddLine(array[2], array[3]);
			graphicsPath.AddLine(array[3], array[4]);
			graphicsPath.AddLine(array[4], array[5]);
			graphicsPath.AddLine(array[5], array[6]);
			graphicsPath.AddLine(array[6], array[0]);
			graphicsPath.CloseFigure();
			return graphicsPath;
		}

		internal override RectangleF TextRect(RectangleF rectText)
		{
			// The inset is 10% of the width on each side and 20% of the height at top and bottom.
			// A 100x50 box becomes 80x30 at (10, 10) before the base class adjusts it.
			float num = rectText.Width * 0.1f;
			float num2 = rectText.Height * 0.2f;
			rectText.X += num;
			rectText.Y += num2;
			rectText.Width -= 2f * num;
			rectText.Height -= 2f * num2;
			return base.TextRect(rectText);
		}

		internal static PointF[] GetConnectionPoints(RectangleF r)
		{
			float num = r.X;
			float num2 = r.Y;
			float num3 = r.X + r.Width;
			float num4 = r.Y + r.Height;
			float x = num + r.Width / 2f;
			float y = num2 + r.Height / 2f;
			float width = r.Width;
			float height = r.Height;
			// The points are the corners of the upright form only, whatever LineDrawType the shape
			// uses. They start at the upper-right corner, run clockwise and end at the top apex.
			// The left-side points reuse the y values of their right-side counterparts.
			PointF[] array = new PointF[7];
			array[0] = new PointF(num + width * 0.9f, num2 + height * 0.2f);
			array[1] = new PointF(num + width, num2 + height * 0.64f);
			array[2] = new PointF(num + width * 0.72f, num4);
			array[3] = new PointF(num + width * 0.28f, num4);
			array[4] = new PointF(num, array[1].Y);
			array[5] = new PointF(num + width * 0.1f, array[0].Y);
			array[6] = new PointF(x, num2);
			return array;
		}
	}
}
