/*
 * Builds the outline of a two-headed bent arrow as a twelve-point polygon. The shape's
 * LineDrawType decides which way the heads point: up and left, down and left, down and right, or
 * up and right. Every size is the smaller side of the bounds scaled by one of three adjust values
 * over Proportion, or by a fixed default when the geometry is absent or has fewer than three
 * values. TextRect reuses the same sizes to place text on the horizontal shaft. The static
 * GetConnectionPoints recomputes the sizes from fractional adjust values and returns eight anchor
 * points for connectors.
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
	internal class ShapeLeftUpArrowShape2007 : BaseShape
	{
		internal ShapeLeftUpArrowShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, (BaseShapeDrawing)shape)
		{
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
			// Every size is a share of the shorter side, so stretching the box keeps the arrow's
			// proportions; a 100 x 80 box gives 80 here.
			float num8 = (float)Math.Min(num3, num4);
			if (((BaseShapeDrawing)_shape).Geometry != null)
			{
				if (((BaseShapeDrawing)_shape).Geometry.AdjustValues.Count > 2)
				{
					// Index 0 becomes the shaft thickness, index 1 half the head width and index 2
					// the head length, as the point formulas below use them; all three must be
					// present or the defaults apply.
					num5 = num8 * (Convert.ToSingle(((BaseShapeDrawing)_shape).Geometry.AdjustValues[0]) / Proportion);
					num6 = num8 * Convert.ToSingle(((BaseShapeDrawing)_shape).Geometry.AdjustValues[1]) / Proportion;
					num7 = num8 * Convert.ToSingle(((BaseShapeDrawing)_shape).Geometry.AdjustValues[2]) / Proportion;
				}
				else
				{
					num5 = num8 * (25000f / Proportion);
					num6 = num8 * (25000f / Proportion);
					num7 = num8 * (25000f / Proportion);
				}
			}
			else
			{
				num5 = num8 * (25000f / Proportion);
				num6 = num8 * (25000f / Proportion);
				num7 = num8 * (25000f / Proportion);
			}
			GraphicsPath graphicsPath = new GraphicsPath();
			// Distance from a head's outer corner to the near side of the shaft: half the head
			// width minus half the shaft. With 80 as the shorter side and every value a quarter of
			// Proportion, the three sizes are 20, 20, 20 and this is 10.
			float num9 = num6 - num5 / 2f;
			PointF[] array = new PointF[12];
			switch (((BaseShapeDrawing)_shape).LineDrawType)
			{
			// Case 1 starts at the upper head's left corner and rises to its tip on the top edge.
			// It runs down the outer side of the vertical shaft, along the lower side of the
			// horizontal shaft, round the left tip, and back along the inner edges. Case 2 mirrors
			// this vertically, case 3 both ways and case 4 horizontally; any other LineDrawType
			// leaves the array at its default points.
			case 1:
				array[0] = new PointF(num + (num3 - 2f * num6), num2 + num7);
				array[1] = new PointF(num + (num3 - num6), num2);
				array[2] = new PointF(num + num3, num2 + num7);
				array[3] = new PointF(num + (num3 - num9), num2 + num7);
				array[4] = new PointF(num + (num3 - num9), num2 + (num4 - num9));
				array[5] = new PointF(num + num7, num2 + (num4 - num9));
				array[6] = new PointF(num + num7, num2 + num4);
				array[7] = new PointF(num, num2 + (num4 - num6));
				array[8] = new PointF(num + num7, num2 + (num4 - 2f * num6));
				array[9] = new PointF(num + num7, num2 + (num4 - 2f * num6 + num9));
				array[10] = new PointF(num + (num3 - 2f * num6 + num9), num2 + (num4 - 2f * num6 + num9));
				array[11] = new PointF(num + (num3 - 2f * num6 + num9), num2 + num7);
				break;
			case 2:
				array[0] = new PointF(num + (num3 - 2f * num6), num2 + num4 - num7);
				array[1] = new PointF(num + (num3 - num6), num2 + num4);
				array[2] = new PointF(num + num3, num2 + num4 - num7);
				array[3] = new PointF(num + (num3 - num9), num2 + num4 - num7);
				array[4] = new PointF(num + (num3 - num9), num2 + num9);
				array[5] = new PointF(num + num7, num2 + num9);
				array[6] = new PointF(num + num7, num2);
				array[7] = new PointF(num, num2 + num6);
				array[8] = new PointF(num + num7, num2 + 2f * num6);
				array[9] = new PointF(num + num7, num2 + 2f * num6 - num9);
				array[10] = new PointF(num + (num3 - 2f * num6 + num9), num2 + 2f * num6 - num9);
				array[11] = new PointF(num + (num3 - 2f * num6 + num9), num2 + num4 - num7);
				break;
			case 3:
				array[0] = new PointF(num + 2f * num6, num2 + num4 - num7);
				array[1] = new PointF(num + num6, num2 + num4);
				array[2] = new PointF(num, num2 + num4 - num7);
				array[3] = new PointF(num + num9, num2 + num4 - num7);
				array[4] = new PointF(num + num9, num2 + num9);
				array[5] = new PointF(num + num3 - num7, num2 + num9);
				array[6] = new PointF(num + num3 - num7, num2);
				array[7] = new PointF(num + num3, num2 + num6);
				array[8] = new PointF(num + num3 - num7, num2 + 2f * num6);
				array[9] = new PointF(num + num3 - num7, num2 + 2f * num6 - num9);
				array[10] = new PointF(num + 2f * num6 - num9, num2 + 2f * num6 - num9);
				array[11] = new PointF(num + 2f * num6 - num9, num2 + num4 * 1f - num7);
				break;
			case 4:
				array[0] = new PointF(num + 2f * num6, num2 + num7);
				array[1] = new PointF(num + num6, num2);
				array[2] = new PointF(num, num2 + num7);
				array[3] = new PointF(num + num9, num2 + num7);
				array[4] = new PointF(num + num9, num2 + (num4 - num9));
				array[5] = new PointF(num + num3 - num7, num2 + (num4 - num9));
				array[6] = new PointF(num + num3 - num7, num2 + num4);
				array[7] = new PointF(num + num3, num2 + (num4 - num6));
				array[8] = new PointF(num + num3 - num7, num2 + (num4 - 2f * num6));
				array[9] = new PointF(num + num3 - num7, num2 + (num4 - 2f * num6 + num9));
				array[10] = new PointF(num + 2f * num6 - num9, num2 + (num4 - 2f * num6 + num9));
				array[11] = new PointF(num + 2f * num6 - num9, num2 + num7);
				break;
			}
			// AddPolygon closes the outline from the last point back to the first.
			graphicsPath.AddPolygon(array);
			return graphicsPath;
		}

		internal override RectangleF TextRect(RectangleF r)
		{
			// Uses fixed quarter fractions of the shorter side unless three adjust values exist;
			// in that case it applies the same scaling over Proportion as the outline.
			float num = (float)Math.Min(r.Width, r.Height);
			float num2 = num * 0.25f;
			float num3 = num * 0.25f;
			float num4 = num * 0.25f;
			ShapeGeometry geometry = ((BaseShapeDrawing)_shape).Geometry;
			if (geometry != null && geometry.AdjustValues.Count > 2)
			{
				num2 = num * Convert.ToSingle(geometry.AdjustValues[0]) / Proportion;
				num3 = num * Convert.ToSingle(geometry.AdjustValues[1]) / Proportion;
				num4 = num * Convert.ToSingle(geometry.AdjustValues[2]) / Proportion;
			}
			// The band lies on the horizontal shaft. It starts at the left head's base less the
			// head-to-shaft offset, its top is half a shaft above the centre line (num3 up from
			// the bottom), and it is one shaft thick. For a 100 x 80 box with quarter fractions:
			// offset 10, X = r.X + 10, Y = r.Bottom - 30, height 20, width 60.
			float num5 = num3 - num2 / 2f;
			float num6 = r.X + num4 - num5;
			float num7 = r.Bottom - num3 - num2 / 2f;
			float height = num2;
			float width = r.Width - num4 - num2;
			return new RectangleF
			{
				X = num6,
				Y = num7,
				Height = height,
				Width = width
			};
		}

		/// <summary>
		/// Adjust values here are read as plain fractions of the shorter side, 0.25 when fewer than
		/// three exist, and the points follow the case-1 layout whatever the draw type.
		/// </summary>
		internal static PointF[] GetConnectionPoints(RectangleF r, Aspose.Cells.Drawing.Geometry geometry)
		{
			float num = r.X;
			float num2 = r.Y;
			float num3 = r.X + r.Width;
			float num4 = r.Y + r.Height;
			float num5 = num + r.Width / 2f;
			float num6 = num2 + r.Height / 2f;
			float num7 = r.Width;
			float num8 = r.Height;
			float num9 = (float)Math.Min(num7, num8);
			float num10 = num9 * 0.25f;
			float num11 = num9 * 0.25f;
			float num12 = num9 * 0.25f;
			if (geometry != null && geometry.ShapeAdjustValues.Count > 2)
			{
				num10 = num9 * (float)geometry.ShapeAdjustValues[0].Value;
				num11 = num9 * (float)geometry.ShapeAdjustValues[1].Value;
				num12 = num9 * (float)geometry.ShapeAdjustValues[2].Value;
			}
			float num13 = num11 - num10 / 2f;
			PointF[] array = new PointF[8];
			// Order: top tip, upper head's left corner, left head's upper corner, left tip, left
			// head's lower corner, middle of the horizontal shaft's lower edge, middle of the
			// vertical shaft's right edge, upper head's right corner. For a 100 x 80 box at the
			// origin with 0.25 fractions: (80,0), (60,20), (20,40), (0,60), (20,80), (55,70),
			// (90,45), (100,20).
			array[0] = new PointF(num3 - num11, num2);
			array[1] = new PointF(num3 - 2f * num11, num2 + num12);
			array[2] = new PointF(num + num12, num4 - 2f * num11);
			array[3] = new PointF(num, num4 - num11);
			array[4] = new PointF(array[2].X, num4);
			array[5] = new PointF(num + num12 + (num7 - num12 - num13) / 2f, num4 - num13);
			array[6] = new PointF(num3 - num13, num2 + num12 + (num8 - num12 - num13) / 2f);
			array[7] = new PointF(num3, array[1].Y);
			return array;
		}
	}
}
