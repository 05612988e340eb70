/*
 * Builds an eight-point outline of an arrow with a V notch cut into its tail, pointing right for
 * LineDrawType 1 or 2 and left for 3 or 4. The shaft thickness and head length come from two
 * adjust values over Proportion, or from a default when fewer than two exist. The notch depth is
 * derived so that its slope matches the head's. GetConnectionPoints repeats the sizing with
 * fractional adjust values and returns the two head-base corners, the notch point and the tip,
 * always in the right-pointing layout.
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
	internal class ShapeNotchedRightArrowShape2007 : BaseShape
	{
		internal ShapeNotchedRightArrowShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, (BaseShapeDrawing)shape)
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
			float num7 = (float)Math.Min(num3, num4);
			if (((BaseShapeDrawing)_shape).Geometry != null)
			{
				if (((BaseShapeDrawing)_shape).Geometry.AdjustValues.Count > 1)
				{
					// When the box is taller than wide, the shorter side is the width, and
					// dividing by width over height turns the result into height times value over
					// Proportion. That matches the other branch, so the shaft thickness always
					// scales with the height.
					if (num4 > num3)
					{
						num5 = num7 * (Convert.ToSingle(((BaseShapeDrawing)_shape).Geometry.AdjustValues[0]) / (Proportion * num3 / num4));
					}
					else
					{
						num5 = num7 * (Convert.ToSingle(((BaseShapeDrawing)_shape).Geometry.AdjustValues[0]) / Proportion);
					}
					num6 = num7 * Convert.ToSingle(((BaseShapeDrawing)_shape).Geometry.AdjustValues[1]) / Proportion;
				}
				else
				{
					if (num4 > num3)
					{
						num5 = num7 * (50000f / (Proportion * num3 / num4));
					}
					else
					{
						num5 = num7 * (50000f / Proportion);
					}
					num6 = num7 * (50000f / Proportion);
				}
			}
			else
			{
				if (num4 > num3)
				{
					num5 = num7 * (50000f / (Proportion * num3 / num4));
				}
				else
				{
					num5 = num7 * (50000f / Proportion);
				}
				num6 = num7 * (50000f / Proportion);
			}
			GraphicsPath graphicsPath = new GraphicsPath();
			// num8 is the gap above and below the shaft. Because num8 + num5/2 is half the height,
			// the notch depth num10 equals head length times shaft thickness over height. Example:
			// a 100 x 40 box with both values half of Proportion gives shaft 20, head 20, gap 10
			// and notch 10.
			float num8 = (num4 - num5) / 2f;
			float num9 = num5 / 2f;
			float num10 = num9 / (num8 + num5 / 2f) * num6;
			PointF[] array = new PointF[8];
			int lineDrawType = ((BaseShapeDrawing)_shape).LineDrawType;
			switch (lineDrawType)
			{
			case 1:
			case 2:
				// The tip and the notch point (array[7]) both lie on the vertical centre line; the
				// notch sits num10 in from the tail.
				array[0] = new PointF(num, num2 + num8);
				array[1] = new PointF(num + num3 - num6, num2 + num8);
				array[2] = new PointF(num + num3 - num6, num2);
				array[3] = new PointF(num + num3, num2 + num4 / 2f);
				array[4] = new PointF(num + num3 - num6, num2 + num4);
				array[5] = new PointF(num + num3 - num6, num2 + num4 - num8);
				array[6] = new PointF(num, num2 + num4 - num8);
				array[7] = new PointF(num + num10, num2 + num8 + num5 / 2f);
				break;
			case 3:
			case 4:
				array[0] = new PointF(num + num3, num2 + num8);
				array[1] = new PointF(num + num6, num2 + num8);
				array[2] = new PointF(num + num6, num2);
				array[3] = new PointF(num, num2 + num4 / 2f);
				array[4] = new PointF(num + num6, num2 + num4);
				array[5] = new PointF(num + num6, num2 + num4 - num8);
				array[6] = new PointF(num + num3, num2 + num4 - num8);
				array[7] = new PointF(num + num3 - num10, num2 + num8 + num5 / 2f);
				break;
			}
			graphicsPath.AddPolygon(array);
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
			float num7 = r.Width;
			float num8 = r.Height;
			float num9 = (float)Math.Min(num7, num8);
			// Uses the same height-based shaft thickness as the outline, with 0.5 as the default
			// fraction of the shorter side.
			float num10 = num9 * 0.5f / ((!(num8 > num7)) ? 1f : (num7 / num8));
			float num11 = num9 * 0.5f;
			if (geometry != null && geometry.ShapeAdjustValues.Count > 1)
			{
				num10 = num9 * (float)geometry.ShapeAdjustValues[0].Value / ((!(num8 > num7)) ? 1f : (num7 / num8));
				num11 = num9 * (float)geometry.ShapeAdjustValues[1].Value;
			}
			float num12 = (num8 - num10) / 2f;
			float num13 = num10 / 2f / (num12 + num10 / 2f) * num11;
			PointF[] array = new PointF[4];
			// Points: top corner of the head base, notch point, bottom corner of the head base,
			// tip.
			array[0] = new PointF(num3 - num11, num2);
			array[1] = new PointF(num + num13, num6);
			array[2] = new PointF(array[0].X, num4);
			array[3] = new PointF(num3, num6);
			return array;
		}
	}
}
