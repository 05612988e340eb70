/*
 * Builds the outline of a callout: a central box with four arrows reaching from it to the middle
 * of each edge, as one closed 32-point polygon traced clockwise from the left tip. The three arrow
 * sizes are shares of the shorter side. The box's width and height are shares of the rectangle's
 * width and height, both taken from the fourth adjust value. Defaults apply unless four values
 * exist, and LineDrawType is not consulted.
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
	internal class ShapeQuadArrowCalloutShape2007 : BaseShape
	{
		internal ShapeQuadArrowCalloutShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, (BaseShapeDrawing)shape)
		{
		}

		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			float num = 0f;
			float num2 = 0f;
			float num3 = 0f;
			float num4 = 0f;
			float num5 = 0f;
			PointF[] array = new PointF[32];
			float num6 = (float)Math.Min(rectangle.Width, rectangle.Height);
			if (((BaseShapeDrawing)_shape).Geometry != null)
			{
				// Index 0 is the shaft thickness, 1 half the head width, 2 the head length, and 3
				// the box size as a share of each side, so a wide rectangle gets a wide box.
				if (((BaseShapeDrawing)_shape).Geometry.AdjustValues.Count > 3)
				{
					num = num6 * (Convert.ToSingle(((BaseShapeDrawing)_shape).Geometry.AdjustValues[0]) / Proportion);
					num2 = num6 * Convert.ToSingle(((BaseShapeDrawing)_shape).Geometry.AdjustValues[1]) / Proportion;
					num3 = num6 * Convert.ToSingle(((BaseShapeDrawing)_shape).Geometry.AdjustValues[2]) / Proportion;
					num4 = rectangle.Height * Convert.ToSingle(((BaseShapeDrawing)_shape).Geometry.AdjustValues[3]) / Proportion;
					num5 = rectangle.Width * Convert.ToSingle(((BaseShapeDrawing)_shape).Geometry.AdjustValues[3]) / Proportion;
				}
				else
				{
					num = num6 * (18515f / Proportion);
					num2 = num6 * 18515f / Proportion;
					num3 = num6 * 18515f / Proportion;
					num4 = rectangle.Height * 48123f / Proportion;
					num5 = rectangle.Width * 48123f / Proportion;
				}
			}
			else
			{
				num = num6 * (18515f / Proportion);
				num2 = num6 * 18515f / Proportion;
				num3 = num6 * 18515f / Proportion;
				num4 = rectangle.Height * 48123f / Proportion;
				num5 = rectangle.Width * 48123f / Proportion;
			}
			// Each arm repeats the same pattern: tip, barb, shaft side, box corner. Take a 200 x
			// 100 rectangle at the origin with shaft 20, half head 20, head 20 and box 100 x 50:
			// points 0 to 4 are (0,50), (20,30), (20,40), (50,40), (50,25).
			array[0] = new PointF(rectangle.X, rectangle.Y + rectangle.Height / 2f);
			array[1] = new PointF(rectangle.X + num3, rectangle.Y + rectangle.Height / 2f - num2);
			array[2] = new PointF(rectangle.X + num3, rectangle.Y + rectangle.Height / 2f - num / 2f);
			array[3] = new PointF(rectangle.X + (rectangle.Width - num5) / 2f, rectangle.Y + rectangle.Height / 2f - num / 2f);
			array[4] = new PointF(rectangle.X + (rectangle.Width - num5) / 2f, rectangle.Y + (rectangle.Height - num4) / 2f);
			array[5] = new PointF(rectangle.X + rectangle.Width / 2f - num / 2f, rectangle.Y + (rectangle.Height - num4) / 2f);
			array[6] = new PointF(rectangle.X + rectangle.Width / 2f - num / 2f, rectangle.Y + num3);
			array[7] = new PointF(rectangle.X + (rectangle.Width - 2f * num2) / 2f, rectangle.Y + num3);
			// Points 5 to 11 form the top arm: they climb the shaft's left side, pass the tip at
			// the top centre and come down the right side to the box. In the example the shaft
			// runs from x 90 to 110 and the head base is at y 20.
			array[8] = new PointF(rectangle.X + rectangle.Width / 2f, rectangle.Y);
			array[9] = new PointF(rectangle.X + rectangle.Width / 2f + num2, rectangle.Y + num3);
			array[10] = new PointF(rectangle.X + rectangle.Width / 2f + num / 2f, rectangle.Y + num3);
			array[11] = new PointF(rectangle.X + rectangle.Width / 2f + num / 2f, rectangle.Y + (rectangle.Height - num4) / 2f);
			array[12] = new PointF(rectangle.X + (rectangle.Width - (rectangle.Width - num5) / 2f), rectangle.Y + (rectangle.Height - num4) / 2f);
			array[13] = new PointF(rectangle.X + (rectangle.Width - (rectangle.Width - num5) / 2f), rectangle.Y + rectangle.Height / 2f - num / 2f);
			array[14] = new PointF(rectangle.X + rectangle.Width - num3, rectangle.Y + rectangle.Height / 2f - num / 2f);
			array[15] = new PointF(rectangle.X + rectangle.Width - num3, rectangle.Y + rectangle.Height / 2f - num2);
			// The right arm has its tip at the right edge's midpoint; points 12 and 20 are the
			// box's right corners, (150,25) and (150,75) in the example.
			array[16] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height / 2f);
			array[17] = new PointF(rectangle.X + rectangle.Width - num3, rectangle.Y + rectangle.Height / 2f + num2);
			array[18] = new PointF(rectangle.X + rectangle.Width - num3, rectangle.Y + rectangle.Height / 2f + num / 2f);
			array[19] = new PointF(rectangle.X + (rectangle.Width - (rectangle.Width - num5) / 2f), rectangle.Y + rectangle.Height / 2f + num / 2f);
			array[20] = new PointF(rectangle.X + (rectangle.Width - (rectangle.Width - num5) / 2f), rectangle.Y + (rectangle.Height - num4) / 2f + num4);
			array[21] = new PointF(rectangle.X + rectangle.Width / 2f + num / 2f, rectangle.Y + (rectangle.Height - num4) / 2f + num4);
			array[22] = new PointF(rectangle.X + rectangle.Width / 2f + num / 2f, rectangle.Y + rectangle.Height - num3);
			array[23] = new PointF(rectangle.X + rectangle.Width / 2f + num2, rectangle.Y + rectangle.Height - num3);
			// The bottom arm mirrors the top one, and points 28 to 31 come back along the left
			// arm's lower side; AddPolygon closes the last point back to the left tip.
			array[24] = new PointF(rectangle.X + rectangle.Width / 2f, rectangle.Y + rectangle.Height);
			array[25] = new PointF(rectangle.X + (rectangle.Width - 2f * num2) / 2f, rectangle.Y + rectangle.Height - num3);
			array[26] = new PointF(rectangle.X + rectangle.Width / 2f - num / 2f, rectangle.Y + rectangle.Height - num3);
			array[27] = new PointF(rectangle.X + rectangle.Width / 2f - num / 2f, rectangle.Y + (rectangle.Height - num4) / 2f + num4);
			array[28] = new PointF(rectangle.X + (rectangle.Width - num5) / 2f, rectangle.Y + (rectangle.Height - num4) / 2f + num4);
			array[29] = new PointF(rectangle.X + (rectangle.Width - num5) / 2f, rectangle.Y + rectangle.Height / 2f + num / 2f);
			array[30] = new PointF(rectangle.X + num3, rectangle.Y + rectangle.Height / 2f + num / 2f);
			array[31] = new PointF(rectangle.X + num3, rectangle.Y + rectangle.Height / 2f + num2);
			graphicsPath.AddPolygon(array);
			return graphicsPath;
		}
	}
}
