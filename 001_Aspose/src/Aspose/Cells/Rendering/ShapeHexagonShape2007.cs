/*
 * Builds a hexagon with flat top and bottom edges and side points at mid-height. The side cut is
 * worked out by CalcSp from the first adjust value or 20% of the width. GenerateRoundedGraph also
 * stores the rectangle between the flat edges in mTextRect. DrawText draws inside GetInnerRect,
 * which returns mTextRect for FlowChartPreparation shapes. For other shapes it shrinks the shape's
 * own rectangle according to the side cut. GetConnectionPoints gives six points from fractional
 * adjust values.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeHexagonShape2007 : BaseShape
	{
		/// <summary>
		/// Text box for FlowChartPreparation shapes. It starts as the full shape rectangle and is
		/// replaced each time GenerateRoundedGraph builds the outline.
		/// </summary>
		private RectangleF mTextRect = default(RectangleF);

		internal ShapeHexagonShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
		{
			mTextRect = new RectangleF(x, y, shape.OriginalRect.Width, shape.OriginalRect.Height);
		}

		/// <summary>
		/// Returns the horizontal distance from each side to where the top and bottom edges begin.
		/// It is clamped to half the width so the two top corners never cross; for example, an
		/// adjusted 70 on a 100-wide shape becomes 50.
		/// </summary>
		private float CalcSp(RectangleF rectangle)
		{
			float num = rectangle.Width * 0.2f;
			if (_shape.Geometry != null)
			{
				if (_shape.Geometry.AdjustValues.Count > 0)
				{
					num = Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;
				}
			}
			float num2 = rectangle.Width / 2f;
			if (num > num2)
			{
				num = num2;
			}
			return num;
		}

		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			float num = CalcSp(rectangle);
			// A zero or negative cut gives a plain rectangle. In that case mTextRect keeps its
			// earlier value.
			if (num <= 0f)
			{
				graphicsPath.AddRectangle(rectangle);
				graphicsPath.CloseFigure();
				return graphicsPath;
			}
			PointF[] array = new PointF[6];
			// Unlike several sibling shapes, this one positions points from rectangle.X/Y rather
			// than from the drawing offsets.
			array[0] = new PointF(num + rectangle.X, rectangle.Y);
			array[1] = new PointF(rectangle.Width - num + rectangle.X, rectangle.Y);
			array[2] = new PointF(rectangle.Width + rectangle.X, rectangle.Height / 2f + rectangle.Y);
			array[3] = new PointF(rectangle.Width - num + rectangle.X, rectangle.Height + rectangle.Y);
			array[4] = new PointF(num + rectangle.X, rectangle.Height + rectangle.Y);
			array[5] = new PointF(rectangle.X, rectangle.Height / 2f + rectangle.Y);
			graphicsPath.AddLine(array[0], array[1]);
			graphicsPath.AddLine(array[1], array[2]);
			graphicsPath.AddLine(array[2], array[3]);
			graphicsPath.AddLine(array[3], array[4]);
			graphicsPath.AddLine(array[4], array[5]);
			graphicsPath.AddLine(array[5], array[0]);
			graphicsPath.CloseFigure();
			// The text box spans the top flat edge horizontally and the full height vertically.
			mTextRect = new RectangleF(array[0].X, array[0].Y, array[1].X - array[0].X, array[4].Y - array[0].Y);
			return graphicsPath;
		}

		internal override void DrawText()
		{
			RectangleF rect = GetInnerRect(_shape.OriginalRect);
			base.DrawText(rect);
		}

		private RectangleF GetInnerRect(RectangleF rectangle)
		{
			// This result depends on GenerateRoundedGraph having run first. Before that, mTextRect
			// is still the full rectangle set in the constructor.
			if (_shape.AutoShapeType == AutoShapeType.FlowChartPreparation)
			{
				return mTextRect;
			}
			float num = CalcSp(rectangle);
			RectangleF originalRect = _shape.OriginalRect;
			float num4;
			float num5;
			// A near-zero cut uses a fixed 9% inset on every side.
			if ((double)num < 0.0001)
			{
				num4 = 0.09f * originalRect.Width;
				num5 = 0.09f * originalRect.Height;
			}
			else
			{
				// The horizontal inset is cut * 0.8W / (cut + 0.8W), and the vertical inset is the
				// same value scaled by H/W. Example: W=100, H=50, cut 20 gives 1600/100 = 16
				// across and 8 down, so the text box is 68x34.
				float num2 = originalRect.Width * 0.8f;
				float num3 = num * num2 / (num + num2);
				num4 = num3;
				num5 = originalRect.Height / originalRect.Width * num3;
			}
			rectangle.X += num4;
			rectangle.Width -= num4 * 2f;
			rectangle.Y += num5;
			rectangle.Height -= num5 * 2f;
			return rectangle;
		}

		/// <summary>
		/// Rotates the rectangle's corners 90 degrees about its centre and rebuilds a rectangle
		/// from them. The result has the same centre with width and height swapped; (0,0,100,50)
		/// becomes (25,-25,50,100).
		/// </summary>
		private RectangleF TransRectangle(RectangleF rect)
		{
			System.Drawing.PointF pt = new System.Drawing.PointF(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f);
			System.Drawing.PointF[] array = new System.Drawing.PointF[4]
			{
				new System.Drawing.PointF(rect.Left, rect.Top),
				new System.Drawing.PointF(rect.Left, rect.Bottom),
				new System.Drawing.PointF(rect.Right, rect.Bottom),
				new System.Drawing.PointF(rect.Right, rect.Top)
			};
			Matrix matrix = new Matrix();
			matrix.RotateAt(90f, pt);
			matrix.TransformPoints(array);
			RectangleF result = new RectangleF(array[1].X, array[1].Y, array[0].X - array[1].X, array[2].Y - array[1].Y);
			return result;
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
			float num5 = width * 0.2f;
			if (geometry != null)
			{
				if (geometry.ShapeAdjustValues.Count > 0)
				{
					// Here the adjust value is a plain fraction of the shorter side, with no
					// division by Proportion and no half-width clamp.
					num5 = (float)(Math.Min(width, height) * geometry.ShapeAdjustValues[0].Value);
				}
			}
			PointF[] array = new PointF[6];
			// The order is right middle, bottom-right corner, bottom-left corner, left middle,
			// top-left corner and top-right corner. The top corners reuse the x values of the
			// bottom ones.
			array[0] = new PointF(num, num4);
			array[1] = new PointF(num - num5, num2);
			array[2] = new PointF(x + num5, num2);
			array[3] = new PointF(x, num4);
			array[4] = new PointF(array[2].X, y);
			array[5] = new PointF(array[1].X, y);
			return array;
		}
	}
}
