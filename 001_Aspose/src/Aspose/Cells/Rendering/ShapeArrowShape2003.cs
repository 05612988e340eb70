/*
 * Draws a straight line for a shape with the shape's pen, or nothing when the line is set to none.
 * Each end is first pulled inward by an inset chosen from that end's arrowhead style. The line is
 * then drawn vertically if the width is zero, horizontally if the height is zero, and corner to
 * corner otherwise. LineDrawType picks the direction and so which end takes the begin inset. Only
 * the corner-to-corner branch writes StartPoint and EndPoint back to the shape.
 */
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
	internal class ShapeArrowShape2003 : BaseShape
	{
		internal ShapeArrowShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
		}

		internal override void DrawShapeGraph()
		{
			if (!_shape.Line.IsNoLine)
			{
				GarmenixPen pen = UtilShape2003.GetPen(_shape.Line);
				System.Drawing.PointF pt;
				System.Drawing.PointF pt2;
				double weight = _shape.Line.Weight;
				// Only ArrowOpen insets the begin end, by 0.6 of the line weight, so weight 2
				// gives about 1.2. Every other listed style, and any unlisted one, leaves the
				// inset at 0. The end arrowhead below follows the same rule.
				double num = 0.0;
				switch (_shape.Line.BeginheadStyle)
				{
				case ArrowheadStyleType.Arrow:
				case ArrowheadStyleType.ArrowStealth:
					num = 0.0;
					break;
				case ArrowheadStyleType.ArrowOpen:
					num = weight * 0.60000002384185791;
					break;
				case ArrowheadStyleType.ArrowOval:
					num = 0.0;
					break;
				case ArrowheadStyleType.ArrowDiamond:
					num = 0.0;
					break;
				}
				double num2 = 0.0;
				switch (_shape.Line.EndheadStyle)
				{
				case ArrowheadStyleType.Arrow:
				case ArrowheadStyleType.ArrowStealth:
					num2 = 0.0;
					break;
				case ArrowheadStyleType.ArrowOpen:
					num2 = weight * 0.60000002384185791;
					break;
				case ArrowheadStyleType.ArrowOval:
					num2 = 0.0;
					break;
				case ArrowheadStyleType.ArrowDiamond:
					num2 = 0.0;
					break;
				}
				// Zero width gives a vertical line at the horizontal centre of ActualRect, running
				// from ActualRect.Y to OriginalRect.Bottom.
				if (_shape.Width == 0f)
				{
					pt = default(System.Drawing.PointF);
					pt.X = _shape.ActualRect.X + _shape.ActualRect.Width / 2f;
					pt.Y = _shape.ActualRect.Y;
					pt2 = default(System.Drawing.PointF);
					pt2.X = _shape.ActualRect.X + _shape.ActualRect.Width / 2f;
					pt2.Y = _shape.OriginalRect.Bottom;
					// Types 1 and 4 draw top to bottom, so the begin inset lowers the top point.
					// Any other type draws bottom to top, so the begin inset raises the bottom
					// point.
					if (_shape.LineDrawType == 1 || _shape.LineDrawType == 4)
					{
						pt.Y += (float)num;
						pt2.Y -= (float)num2;
						_graphics.DrawLine(pen, pt, pt2);
					}
					else
					{
						pt2.Y -= (float)num;
						pt.Y += (float)num2;
						_graphics.DrawLine(pen, pt2, pt);
					}
				}
				else if (_shape.Height == 0f)
				{
					// Zero height gives a horizontal line at the vertical centre, placed from the
					// shape's own X and Y rather than from ActualRect. Types 1 and 2 run left to
					// right and other types right to left.
					pt = default(System.Drawing.PointF);
					pt.X = _shape.X;
					pt.Y = _shape.Y + _shape.ActualRect.Height / 2f;
					pt2 = default(System.Drawing.PointF);
					pt2.X = _shape.X + _shape.Width;
					pt2.Y = _shape.Y + _shape.ActualRect.Height / 2f;
					if (_shape.LineDrawType == 1 || _shape.LineDrawType == 2)
					{
						pt.X += (float)num;
						pt2.X -= (float)num2;
						_graphics.DrawLine(pen, pt, pt2);
					}
					else
					{
						pt2.X -= (float)num;
						pt.X += (float)num2;
						_graphics.DrawLine(pen, pt2, pt);
					}
				}
				else
				{
					// Each inset lies along the diagonal, so it is split into X and Y parts in
					// proportion to width and height over the diagonal length. For example, width
					// 30, height 40 and an open begin head at weight 2 give length 50, an X part
					// of 30*1.2/50 = 0.72 and a Y part of 0.96. Both sides are non-zero in this
					// branch, so the length is never 0.
					double num3 = System.Math.Sqrt(System.Math.Pow(_shape.Width, 2.0) + System.Math.Pow(_shape.Height, 2.0));
					double num4 = (double)_shape.Width * num / num3;
					double num5 = (double)_shape.Height * num / num3;
					double num6 = (double)_shape.Width * num2 / num3;
					double num7 = (double)_shape.Height * num2 / num3;
					System.Drawing.PointF pointF = new System.Drawing.PointF(_shape.ActualRect.X, _shape.ActualRect.Y);
					System.Drawing.PointF pointF2 = new System.Drawing.PointF(_shape.ActualRect.X, _shape.ActualRect.Y + _shape.Height);
					System.Drawing.PointF pointF3 = new System.Drawing.PointF(_shape.ActualRect.X + _shape.Width, _shape.ActualRect.Y + _shape.Height);
					System.Drawing.PointF pointF4 = new System.Drawing.PointF(_shape.ActualRect.X + _shape.Width, _shape.ActualRect.Y);
					// Type 1 runs top-left to bottom-right, 2 runs bottom-left to top-right, 3
					// runs bottom-right to top-left, and any other value runs top-right to
					// bottom-left. The stored points are the inset ones actually drawn.
					if (_shape.LineDrawType == 1)
					{
						pointF.X += (float)num4;
						pointF.Y += (float)num5;
						pointF3.X -= (float)num6;
						pointF3.Y -= (float)num7;
						_graphics.DrawLine(pen, pointF, pointF3);
						_shape.StartPoint = pointF;
						_shape.EndPoint = pointF3;
					}
					else if (_shape.LineDrawType == 2)
					{
						pointF2.X += (float)num4;
						pointF2.Y -= (float)num5;
						pointF4.X -= (float)num6;
						pointF4.Y += (float)num7;
						_graphics.DrawLine(pen, pointF2, pointF4);
						_shape.StartPoint = pointF2;
						_shape.EndPoint = pointF4;
					}
					else if (_shape.LineDrawType == 3)
					{
						pointF3.X -= (float)num4;
						pointF3.Y -= (float)num5;
						pointF.X += (float)num6;
						pointF.Y += (float)num7;
						_graphics.DrawLine(pen, pointF3, pointF);
						_shape.StartPoint = pointF3;
						_shape.EndPoint = pointF;
					}
					else
					{
						pointF4.X -= (float)num4;
						pointF4.Y += (float)num5;
						pointF2.X += (float)num6;
						pointF2.Y -= (float)num7;
						_graphics.DrawLine(pen, pointF4, pointF2);
						_shape.StartPoint = pointF4;
						_shape.EndPoint = pointF2;
					}
				}
			}
		}
	}
}
