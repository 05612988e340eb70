/*
 * Builds a five-point pentagon arrow: a rectangle with one end drawn to a point, on the right for
 * LineDrawType 1 or 2 and on the left for 3 or 4. The point's depth is the shorter side times the
 * first adjust value over Proportion, or a default when no value exists. GetConnectionPoints gives
 * the top and bottom middle of the rectangular part and the midpoints of both ends, in the
 * right-pointing layout.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using SkiaSharp;
using System.Runtime.Versioning;
using System.Runtime.CompilerServices;
using Aspose.Cells.Rendering;
namespace Aspose.Cells.Rendering
{
	internal class ShapePentagonShape2007 : BaseShape
	{
		internal ShapePentagonShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, (BaseShapeDrawing)shape)
		{
		}

		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			float x = rectangle.X;
			float y = rectangle.Y;
			float width = rectangle.Width;
			float height = rectangle.Height;
			float num = 0f;
			float num2 = (float)Math.Min(width, height);
			if (((BaseShapeDrawing)_shape).Geometry != null)
			{
				if (((BaseShapeDrawing)_shape).Geometry.AdjustValues.Count > 0)
				{
					num = num2 * (Convert.ToSingle(((BaseShapeDrawing)_shape).Geometry.AdjustValues[0]) / Proportion);
				}
				else
				{
					num = num2 * (50000f / Proportion);
				}
			}
			else
			{
				num = num2 * (50000f / Proportion);
			}
			GraphicsPath graphicsPath = new GraphicsPath();
			float num3 = (height - num) / 2f;
			PointF[] array = new PointF[5];
			switch (((BaseShapeDrawing)_shape).LineDrawType)
			{
			case 1:
			case 2:
				// Goes clockwise from the top-left corner to the tip at mid height; a 100 x 40 box
				// with a depth of 20 puts the head base at x + 80.
				array[0] = new PointF(x, y);
				array[1] = new PointF(x + width - num, y);
				array[2] = new PointF(x + width, y + height / 2f);
				array[3] = new PointF(x + width - num, y + height);
				array[4] = new PointF(x, y + height);
				graphicsPath.AddPolygon(array);
				break;
			case 3:
			case 4:
				array[0] = new PointF(x + width, y);
				array[1] = new PointF(x + num, y);
				array[2] = new PointF(x, y + height / 2f);
				array[3] = new PointF(x + num, y + height);
				array[4] = new PointF(x + width, y + height);
				// The mirrored case adds five separate segments instead of one polygon, and the
				// last segment returns to the first point.
				graphicsPath.AddLine(array[0], array[1]);
				graphicsPath.AddLine(array[1], array[2]);
				graphicsPath.AddLine(array[2], array[3]);
				graphicsPath.AddLine(array[3], array[4]);
				graphicsPath.AddLine(array[4], array[0]);
				break;
			}
			return graphicsPath;
		}

		internal static PointF[] GetConnectionPoints(RectangleF r, Aspose.Cells.Drawing.Geometry geometry)
		{
			float num = r.X;
			float num2 = r.Y;
			float num3 = r.X + r.Width;
			float num4 = r.Y + r.Height;
			float num5 = num + r.Width / 2f;
			float num6 = num2 + r.Height / 2f;
			float width = r.Width;
			float height = r.Height;
			float num7 = (float)Math.Min(width, height);
			float num8 = num7 * 0.5f;
			if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
			{
				num8 = num7 * (float)geometry.ShapeAdjustValues[0].Value;
			}
			PointF[] array = new PointF[4];
			// The top anchor is centred over the part before the head: width 100, height 40 and
			// fraction 0.5 give a depth of 20 and an anchor at X + 40.
			array[0] = new PointF(num + (width - num8) / 2f, num2);
			array[1] = new PointF(num, num6);
			array[2] = new PointF(array[0].X, num4);
			array[3] = new PointF(num3, num6);
			return array;
		}
	}
}
