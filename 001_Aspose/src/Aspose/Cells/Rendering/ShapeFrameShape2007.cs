/*
 * Builds a frame outline as a GraphicsPath: an outer rectangle and an inner rectangle inset by a
 * border width. The border width is the first adjust value over Proportion times the shorter side,
 * or 13% of the height by default. A non-positive width gives a plain rectangle.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeFrameShape2007 : BaseShape
	{
		internal ShapeFrameShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
		{
		}

		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			PointF[] array = new PointF[8];
			float value = 0f;
			if (_shape.Geometry != null)
			{
				if (_shape.Geometry.AdjustValues.Count > 0)
				{
					// The adjusted width scales by the shorter side. The default below uses the
					// height alone, so a wide shape gets a thinner default border than its width
					// might suggest.
					value = Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;
				}
				else
				{
					value = rectangle.Height * 0.13f;
				}
			}
			else
			{
				value = rectangle.Height * 0.13f;
			}
			if (value <= 0f)
			{
				// A zero or negative border would make the inner rectangle equal to or larger than
				// the outer one, so a single rectangle is returned instead.
				graphicsPath.AddRectangle(rectangle);
				graphicsPath.CloseFigure();
				return graphicsPath;
			}
			// Corners are placed from _offsetX/_offsetY, so only the rectangle's width and height
			// are used, not its X and Y.
			array[0] = new PointF(_offsetX, _offsetY);
			array[1] = new PointF(rectangle.Width + _offsetX, _offsetY);
			array[2] = new PointF(rectangle.Width + _offsetX, rectangle.Height + _offsetY);
			array[3] = new PointF(_offsetX, rectangle.Height + _offsetY);
			array[4] = new PointF(value + _offsetX, value + _offsetY);
			array[5] = new PointF(rectangle.Width - value + _offsetX, value + _offsetY);
			array[6] = new PointF(rectangle.Width - value + _offsetX, rectangle.Height - value + _offsetY);
			array[7] = new PointF(value + _offsetX, rectangle.Height - value + _offsetY);
			graphicsPath.AddLine(array[0], array[1]);
			graphicsPath.AddLine(array[1], array[2]);
			graphicsPath.AddLine(array[2], array[3]);
			graphicsPath.AddLine(array[3], array[0]);
			graphicsPath.CloseFigure();
			// The inner rectangle is a second closed figure. Under the path's default alternate
			// fill mode, filling leaves it as a hole. Example: 100x50 with the default gives a
			// border of 6.5 and an inner box from (6.5, 6.5) to (93.5, 43.5).
			graphicsPath.AddLine(array[4], array[5]);
			graphicsPath.AddLine(array[5], array[6]);
			graphicsPath.AddLine(array[6], array[7]);
			graphicsPath.AddLine(array[7], array[4]);
			graphicsPath.CloseFigure();
			return graphicsPath;
		}
	}
}
