/*
 * Builds a 24-point outline of a cross-shaped arrow with a head at the middle of each edge, and
 * works out a text band along the horizontal shaft. The band is stored in a field while the
 * outline is generated, and DrawText reads it. Text placement therefore follows the most recent
 * GenerateRoundedGraph call; before that call, the band is the whole original rectangle at the
 * constructor's x and y.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using SkiaSharp;
using System.Runtime.Versioning;
using System.Runtime.CompilerServices;
using Aspose.Cells.Rendering;
using Aspose.Cells.Drawing;
namespace Aspose.Cells.Rendering
{
	internal class ShapeQuadArrowShape2007 : BaseShape
	{
		private RectangleF mTextRect = default(RectangleF);

		internal ShapeQuadArrowShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, (BaseShapeDrawing)shape)
		{
			mTextRect = new RectangleF(x, y, shape.OriginalRect.Width, shape.OriginalRect.Height);
		}

		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			float num = rectangle.X;
			float num2 = rectangle.Y;
			float num3 = rectangle.Width;
			float num4 = rectangle.Height;
			float num5 = 0f;
			float num6 = 0f;
			float num7 = 0f;
			float num8 = (float)Math.Min(num3, num4);
			// The three sizes need all three adjust values; otherwise each falls back to the same
			// default share of the shorter side.
			if (((BaseShapeDrawing)_shape).Geometry != null && ((BaseShapeDrawing)_shape).Geometry.AdjustValues.Count > 2)
			{
				num5 = num8 * (Convert.ToSingle(((BaseShapeDrawing)_shape).Geometry.AdjustValues[0]) / Proportion);
				num6 = num8 * Convert.ToSingle(((BaseShapeDrawing)_shape).Geometry.AdjustValues[1]) / Proportion;
				num7 = num8 * Convert.ToSingle(((BaseShapeDrawing)_shape).Geometry.AdjustValues[2]) / Proportion;
			}
			else
			{
				num5 = num8 * (22500f / Proportion);
				num6 = num8 * (22500f / Proportion);
				num7 = num8 * (22500f / Proportion);
			}
			// num9 is the inset from each side to a head's outer corner, num11 half the shaft,
			// num12 how far a barb stands out past the shaft, and num13 the inset from a side to
			// the vertical shaft. For a 100 x 100 box with all shares 0.2: num9 30, num10 20,
			// num11 10, num12 10, num13 40.
			float num9 = num3 / 2f - num6;
			float num10 = num7;
			float num11 = num5 / 2f;
			float num12 = num6 - num5 / 2f;
			float num13 = num3 / 2f - num11;
			PointF[] array = new PointF[24];
			// Traced clockwise from the top head's left corner: top, right, bottom and left heads
			// in turn, each as corner, tip, corner, followed by the shaft edges back toward the
			// centre.
			array[0] = new PointF(num + num9, num2 + num10);
			array[1] = new PointF(num + num3 / 2f, num2);
			array[2] = new PointF(num + num3 - num9, num2 + num10);
			array[3] = new PointF(num + num3 - num13, num2 + num10);
			array[4] = new PointF(num + num3 - num13, num2 + num4 / 2f - num11);
			array[5] = new PointF(num + num3 - num10, num2 + num4 / 2f - num11);
			array[6] = new PointF(num + num3 - num10, num2 + num4 / 2f - num11 - num12);
			array[7] = new PointF(num + num3, num2 + num4 / 2f);
			array[8] = new PointF(num + num3 - num10, num2 + num4 / 2f + num11 + num12);
			array[9] = new PointF(num + num3 - num10, num2 + num4 / 2f + num11);
			array[10] = new PointF(num + num3 - num13, num2 + num4 / 2f + num11);
			array[11] = new PointF(num + num3 - num13, num2 + num4 - num10);
			array[12] = new PointF(num + num3 - num9, num2 + num4 - num10);
			array[13] = new PointF(num + num3 / 2f, num2 + num4);
			array[14] = new PointF(num + num9, num2 + num4 - num10);
			array[15] = new PointF(num + num9 + num12, num2 + num4 - num10);
			array[16] = new PointF(num + num9 + num12, num2 + num4 / 2f + num11);
			array[17] = new PointF(num + num10, num2 + num4 / 2f + num11);
			array[18] = new PointF(num + num10, num2 + num4 / 2f + num11 + num12);
			array[19] = new PointF(num, num2 + num4 / 2f);
			array[20] = new PointF(num + num10, num2 + num4 / 2f - num11 - num12);
			array[21] = new PointF(num + num10, num2 + num4 / 2f - num11);
			array[22] = new PointF(num + num9 + num12, num2 + num4 / 2f - num11);
			array[23] = new PointF(num + num9 + num12, num2 + num10);
			// The line through the left tip and its upper barb is intersected with the top of the
			// horizontal shaft. If the head length or half-width is zero, the edge is vertical
			// or flat, and the tip or the head base is used instead.
			float num14 = (array[19].Y - array[20].Y) / (array[19].X - array[20].X);
			// This is the line's y at x = 0, so the barb edge is y = num14 * x + num15. In the
			// example the left tip is (0,50) and the barb is (20,30): slope -1, intercept 50.
			float num15 = (array[19].X * array[20].Y - array[20].X * array[19].Y) / (array[19].X - array[20].X);
			float y = array[21].Y;
			float num16 = (array[19].X == array[20].X) ? array[19].X : (num14 == 0f ? array[21].X : (y - num15) / num14);
			float x = array[21].X - num16;
			// The band starts where the barb edge meets the shaft top, is widened by the same
			// amount on the right, and is one shaft thick. In the example the crossing is at x 10
			// and the shaft gap spans 20 to 80, so the band is (10, 40, 80, 20).
			mTextRect = new RectangleF(num16, y, array[5].X - array[21].X + x * 2f, num5);
			GraphicsPath graphicsPath = new GraphicsPath();
			graphicsPath.AddPolygon(array);
			return graphicsPath;
		}

		internal override void DrawText()
		{
			DrawText(mTextRect);
		}
	}
}
