/*
 * Builds an eleven-point callout: a rectangular box with an arrow coming out of one side. The box
 * is on the left pointing right for LineDrawType 1 or 2, and on the right pointing left for 3 or
 * 4. The outline is placed at _offsetX, _offsetY with the shape's original size; the rectangle
 * passed in only seeds the text area. The text area is kept in a field that DrawText reads, and
 * GetConnectionPoints gives anchors for the right-pointing layout from fractional adjust values.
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
	internal class ShapeRightArrowCalloutShape2007 : BaseShape
	{
		private RectangleF mTextRect = default(RectangleF);

		internal ShapeRightArrowCalloutShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, (BaseShapeDrawing)shape)
		{
			mTextRect = new RectangleF(x, y, shape.OriginalRect.Width, shape.OriginalRect.Height);
		}

		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			// Reset on every call, so the mirrored cases, which set no box, draw text in the whole
			// given rectangle and not in a box left from an earlier call.
			mTextRect = new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
			float num = _offsetX;
			float y = _offsetY;
			float width = _shape.OriginalRect.Width;
			float height = _shape.OriginalRect.Height;
			float num2 = 0f;
			float num3 = 0f;
			float num4 = 0f;
			float num5 = 0f;
			float num6 = 0f;
			float num7 = 0f;
			float num8 = 0f;
			float num9 = 0f;
			float num10 = (float)Math.Min(width, height);
			if (((BaseShapeDrawing)_shape).Geometry != null)
			{
				if (((BaseShapeDrawing)_shape).Geometry.AdjustValues.Count > 3)
				{
					// Indexes 0 to 2 are the shaft thickness, half the head width and the head
					// length, as shares of the shorter side; index 3 is the box width as a share
					// of the full width. All four are needed, otherwise the defaults apply.
					num2 = num10 * (Convert.ToSingle(((BaseShapeDrawing)_shape).Geometry.AdjustValues[0]) / Proportion);
					num3 = num10 * Convert.ToSingle(((BaseShapeDrawing)_shape).Geometry.AdjustValues[1]) / Proportion;
					num4 = num10 * Convert.ToSingle(((BaseShapeDrawing)_shape).Geometry.AdjustValues[2]) / Proportion;
					num5 = width * Convert.ToSingle(((BaseShapeDrawing)_shape).Geometry.AdjustValues[3]) / Proportion;
				}
				else
				{
					num2 = num10 * (25000f / Proportion);
					num3 = num10 * (25000f / Proportion);
					num4 = num10 * (25000f / Proportion);
					num5 = width * (64616f / Proportion);
				}
			}
			else
			{
				num2 = num10 * (25000f / Proportion);
				num3 = num10 * (25000f / Proportion);
				num4 = num10 * (25000f / Proportion);
				num5 = width * (64616f / Proportion);
			}
			// num7 is where the head starts, num8 the gap from the top to the head's base corner,
			// num9 the gap from the top to the shaft. For a 200 x 100 shape with sizes 25, 25, 25
			// and a 130 box: num7 175, num8 25, num9 37.5.
			num6 = num5;
			num7 = width - num4;
			num8 = height / 2f - num3;
			num9 = height / 2f - num2 / 2f;
			GraphicsPath graphicsPath = new GraphicsPath();
			PointF[] array = new PointF[11];
			switch (((BaseShapeDrawing)_shape).LineDrawType)
			{
			case 1:
			case 2:
				array[0] = new PointF(num, y);
				array[1] = new PointF(num + num6, y);
				array[2] = new PointF(num + num6, y + num9);
				array[3] = new PointF(num + num7, y + num9);
				array[4] = new PointF(num + num7, y + num8);
				array[5] = new PointF(num + width, y + height / 2f);
				array[6] = new PointF(num + num7, y + height - num8);
				array[7] = new PointF(num + num7, y + height - num9);
				array[8] = new PointF(num + num6, y + height - num9);
				array[9] = new PointF(num + num6, y + height);
				array[10] = new PointF(num, y + height);
				graphicsPath.AddPolygon(array);
				// Text goes only in the box, at full height, from its left edge to where the shaft
				// begins.
				mTextRect = new RectangleF(array[0], new SizeF(array[1].X - array[0].X, height));
				break;
			case 3:
			case 4:
				array[0] = new PointF(num + width - num6, y);
				array[1] = new PointF(num + width, y);
				array[2] = new PointF(num + width, y + height);
				array[3] = new PointF(num + width - num6, y + height);
				array[4] = new PointF(num + width - num6, y + height - num9);
				array[5] = new PointF(num + num4, y + height - num9);
				array[6] = new PointF(num + num4, y + height - num8);
				array[7] = new PointF(num, y + height / 2f);
				array[8] = new PointF(num + num4, y + num8);
				array[9] = new PointF(num + num4, y + num9);
				array[10] = new PointF(num + width - num6, y + num9);
				graphicsPath.AddPolygon(array);
				break;
			}
			return graphicsPath;
		}

		internal override void DrawText()
		{
			DrawText(mTextRect);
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
			// Box width as a fraction of the width, default 0.64616; the top and bottom anchors
			// sit over the box centre, e.g. X + 64.616 for a width of 200.
			float num7 = width * 0.64616f;
			if (geometry != null && geometry.ShapeAdjustValues.Count > 3)
			{
				num7 = width * (float)geometry.ShapeAdjustValues[3].Value;
			}
			PointF[] array = new PointF[4];
			array[0] = new PointF(num + num7 / 2f, num2);
			array[1] = new PointF(num, num6);
			array[2] = new PointF(array[0].X, num4);
			array[3] = new PointF(num3, num6);
			return array;
		}
	}
}
