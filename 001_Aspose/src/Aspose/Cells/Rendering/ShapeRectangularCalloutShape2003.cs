/*
 * Draws a rectangular callout, a box with a wedge-shaped pointer whose tip is set by adjust values
 * 327 (horizontal) and 328 (vertical). GenerateRoundedGraph turns these into an angle around the
 * box and picks one of eight sectors bounded by the box's axes and diagonals. It then builds a
 * closed seven-point path: tip, one pointer base point, the four corners and the other base point.
 * When the tip lies left of or above the box, the box is drawn shifted right or down so the tip
 * sits on the rectangle's left or top edge. DrawText repeats the same angle and sector logic so
 * the text rectangle follows the shifted box.
 */
using System;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
	internal class ShapeRectangularCalloutShape2003 : BaseShape
	{
		internal ShapeRectangularCalloutShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
		{
		}
		internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
			float num = 0f;
			float num2 = 0f;
			PointF[] array = new PointF[7];
			// These defaults are also used in DrawText; the two methods must keep the same
			// defaults and branch logic or text and outline will part.
			float num3 = 1111f;
			float num4 = 26041f;
			System.Collections.ArrayList adjustValues = this._shape.Geometry.AdjustValues;
			if (adjustValues.Count > 0)
			{
				foreach (AgdShape agdShape2 in adjustValues)
				{
					AgdShape agdShape = agdShape2;
					if (agdShape.ID == 327)
					{
						num3 = Convert.ToSingle(agdShape.Value);
					}
					if (agdShape.ID == 328)
					{
						num4 = Convert.ToSingle(agdShape.Value);
					}
				}
				// The offsets are absolute distances from the rectangle's top-left corner; the
				// signs stay in num3 and num4 and pick the branches below.
				num = Math.Abs(rectangle.Width * (num3 / Proportion));
				num2 = Math.Abs(rectangle.Height * (num4 / Proportion));
				// If both values are positive and the tip lies within the box, no pointer is drawn
				// and the path is only the rectangle. This check only runs when the shape has
				// adjust values.
				if (num3 > 0f && num4 > 0f && num <= rectangle.Width && num2 <= rectangle.Height)
				{
					graphicsPath.AddRectangle(rectangle);
					return graphicsPath;
				}
			}
			else
			{
				num3 = 1111f;
				num4 = 26041f;
				num = rectangle.Width * Math.Abs(num3 / Proportion);
				num2 = rectangle.Height * Math.Abs(num4 / Proportion);
			}
			// num5 is atan(width / height) in degrees, the angle between the vertical and the box
			// diagonal; width 216 and height 108 give about 63.4. The sector limits below, such as
			// 90 - num5 and 90 + num5, are the diagonal directions.
			float num5 = (float)(Math.Atan((double)(rectangle.Width / rectangle.Height)) * 180.0 / Math.PI);
			// num6 is the tip's direction in degrees. The sector branches treat 0 as right, 90 as
			// down, 180 as left and 270 as up.
			float num6 = 0f;
			if (num3 > 0f && num4 > 0f)
			{
				// Tip below the box and left of centre, measured from the centre; the next case is
				// a tip right of the box and above centre. Any other positive pair takes the angle
				// from the top-left corner.
				if (num < rectangle.Width / 2f && num2 > rectangle.Height)
				{
					num6 = 90f + (float)(Math.Atan((double)((rectangle.Width / 2f - num) / (num2 - rectangle.Height / 2f))) * 180.0 / Math.PI);
				}
				else if (num > rectangle.Width && num2 < rectangle.Height / 2f)
				{
					num6 = 360f - (float)(Math.Atan((double)((rectangle.Height / 2f - num2) / (num - rectangle.Width / 2f))) * 180.0 / Math.PI);
				}
				else
				{
					num6 = (float)(Math.Atan((double)(num2 / num)) * 180.0 / Math.PI);
				}
			}
			else if (num3 < 0f && num4 > 0f)
			{
				if (num2 > rectangle.Height / 2f)
				{
					num6 = 90f + (float)(Math.Atan((double)((rectangle.Width / 2f + num) / (num2 - rectangle.Height / 2f))) * 180.0 / Math.PI);
				}
				else
				{
					num6 = 180f + (float)(Math.Atan((double)((rectangle.Height / 2f - num2) / (num + rectangle.Width / 2f))) * 180.0 / Math.PI);
				}
			}
			else if (num3 < 0f && num4 < 0f)
			{
				num6 = 180f + (float)(Math.Atan((double)((rectangle.Height / 2f + num2) / (num + rectangle.Width / 2f))) * 180.0 / Math.PI);
			}
			else
			{
				if (num > rectangle.Width / 2f)
				{
					num6 = 360f - (float)(Math.Atan((double)((rectangle.Height / 2f + num2) / (num - rectangle.Width / 2f))) * 180.0 / Math.PI);
				}
				else
				{
					num6 = 180f + (float)(Math.Atan((double)((rectangle.Height / 2f + num2) / (rectangle.Width / 2f - num))) * 180.0 / Math.PI);
				}
			}
			// Sector below the right-hand side of the horizontal axis: the pointer base sits on
			// the right edge at 58% and 83% of the height.
			if (num6 >= 0f && num6 < 90f - num5)
			{
				array[0] = new PointF(rectangle.X + num, rectangle.Y + num2);
				array[1] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height * 0.83f);
				array[2] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);
				array[3] = new PointF(rectangle.X, rectangle.Y + rectangle.Height);
				array[4] = new PointF(rectangle.X, rectangle.Y);
				array[5] = new PointF(rectangle.X + rectangle.Width, rectangle.Y);
				array[6] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height * 0.58f);
			}
			else if (num6 >= 90f - num5 && num6 < 90f)
			{
				array[0] = new PointF(rectangle.X + num, rectangle.Y + num2);
				array[1] = new PointF(rectangle.X + rectangle.Width * 0.58f, rectangle.Y + rectangle.Height);
				array[2] = new PointF(rectangle.X, rectangle.Y + rectangle.Height);
				array[3] = new PointF(rectangle.X, rectangle.Y);
				array[4] = new PointF(rectangle.X + rectangle.Width, rectangle.Y);
				array[5] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);
				array[6] = new PointF(rectangle.X + rectangle.Width * 0.83f, rectangle.Y + rectangle.Height);
			}
			else if (num6 >= 90f && num6 <= 90f + num5)
			{
				// The pointer base is on the bottom edge at 17% and 42% of the width. With a
				// negative num3, the box is drawn num to the right so the tip lands on
				// rectangle.X.
				if (num3 < 0f)
				{
					float num7 = num;
					array[0] = new PointF(rectangle.X, num2 + rectangle.Y);
					array[1] = new PointF(num7 + 0.17f * rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);
					array[2] = new PointF(num7 + rectangle.X, rectangle.Height + rectangle.Y);
					array[3] = new PointF(num7 + rectangle.X, rectangle.Y);
					array[4] = new PointF(num7 + rectangle.Width + rectangle.X, rectangle.Y);
					array[5] = new PointF(num7 + rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);
					array[6] = new PointF(num7 + 0.42f * rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);
				}
				else
				{
					array[0] = new PointF(rectangle.X + num, num2 + rectangle.Y);
					array[1] = new PointF(0.17f * rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);
					array[2] = new PointF(rectangle.X, rectangle.Height + rectangle.Y);
					array[3] = new PointF(rectangle.X, rectangle.Y);
					array[4] = new PointF(rectangle.Width + rectangle.X, rectangle.Y);
					array[5] = new PointF(rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);
					array[6] = new PointF(0.42f * rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);
				}
			}
			else if (num6 >= 90f + num5 && num6 < 180f)
			{
				// In this sector the box is always drawn num to the right, with the pointer base
				// on the box's left edge at 58% and 83% of the height.
				float num7 = num;
				array[0] = new PointF(rectangle.X, num2 + rectangle.Y);
				array[1] = new PointF(num7 + rectangle.X, rectangle.Height * 0.58f + rectangle.Y);
				array[2] = new PointF(num7 + rectangle.X, rectangle.Y);
				array[3] = new PointF(num7 + rectangle.Width + rectangle.X, rectangle.Y);
				array[4] = new PointF(num7 + rectangle.Width + rectangle.X, rectangle.Y + rectangle.Height);
				array[5] = new PointF(num7 + rectangle.X, rectangle.Height + rectangle.Y);
				array[6] = new PointF(num7 + rectangle.X, rectangle.Height * 0.83f + rectangle.Y);
			}
			else if (num6 >= 180f && num6 <= 180f + (90f - num5))
			{
				// A negative num4 also shifts the box down by num2, so the tip becomes the
				// rectangle's top-left corner; the pointer base is at 17% and 42% of the height.
				if (num4 < 0f)
				{
					float num7 = num;
					float num8 = num2;
					array[0] = new PointF(rectangle.X, rectangle.Y);
					array[1] = new PointF(num7 + rectangle.X, rectangle.Height * 0.17f + num8 + rectangle.Y);
					array[2] = new PointF(num7 + rectangle.X, num8 + rectangle.Y);
					array[3] = new PointF(num7 + rectangle.Width + rectangle.X, num8 + rectangle.Y);
					array[4] = new PointF(num7 + rectangle.Width + rectangle.X, rectangle.Y + rectangle.Height + num2);
					array[5] = new PointF(num7 + rectangle.X, num2 + rectangle.Height + rectangle.Y);
					array[6] = new PointF(num7 + rectangle.X, rectangle.Height * 0.42f + num8 + rectangle.Y);
				}
				else
				{
					float num7 = num;
					array[0] = new PointF(rectangle.X, num2 + rectangle.Y);
					array[1] = new PointF(num7 + rectangle.X, rectangle.Height * 0.17f + rectangle.Y);
					array[2] = new PointF(num7 + rectangle.X, rectangle.Y);
					array[3] = new PointF(num7 + rectangle.Width + rectangle.X, rectangle.Y);
					array[4] = new PointF(num7 + rectangle.Width + rectangle.X, rectangle.Y + rectangle.Height);
					array[5] = new PointF(num7 + rectangle.X, rectangle.Height + rectangle.Y);
					array[6] = new PointF(num7 + rectangle.X, rectangle.Height * 0.42f + rectangle.Y);
				}
			}
			else if (num6 >= 180f + (90f - num5) && num6 < 270f)
			{
				// The pointer base is on the top edge at 42% and 17% of the width, with the box
				// moved down by num2. A negative num3 also moves it right, putting the tip at the
				// top-left corner.
				if (num3 < 0f)
				{
					float num7 = num;
					float num8 = num2;
					array[0] = new PointF(rectangle.X, rectangle.Y);
					array[1] = new PointF(num7 + 0.42f * rectangle.Width + rectangle.X, num8 + rectangle.Y);
					array[2] = new PointF(num7 + rectangle.Width + rectangle.X, num8 + rectangle.Y);
					array[3] = new PointF(num7 + rectangle.Width + rectangle.X, num8 + rectangle.Height + rectangle.Y);
					array[4] = new PointF(num7 + rectangle.X, rectangle.Y + rectangle.Height + num8);
					array[5] = new PointF(num7 + rectangle.X, num8 + rectangle.Y);
					array[6] = new PointF(num7 + 0.17f * rectangle.Width + rectangle.X, num8 + rectangle.Y);
				}
				else
				{
					float num7 = num2;
					array[0] = new PointF(rectangle.X + num, rectangle.Y);
					array[1] = new PointF(0.42f * rectangle.Width + rectangle.X, num7 + rectangle.Y);
					array[2] = new PointF(rectangle.Width + rectangle.X, num7 + rectangle.Y);
					array[3] = new PointF(rectangle.Width + rectangle.X, num7 + rectangle.Height + rectangle.Y);
					array[4] = new PointF(rectangle.X, rectangle.Y + num7 + rectangle.Height);
					array[5] = new PointF(rectangle.X, num7 + rectangle.Y);
					array[6] = new PointF(rectangle.Width * 0.17f + rectangle.X, num7 + rectangle.Y);
				}
			}
			else if (num6 >= 270f && num6 <= 270f + num5)
			{
				// Both branches build the same points: the tip on the top edge at X + num, and the
				// box moved down by num2 with the base at 83% and 58% of the width.
				if (num > rectangle.Width)
				{
					float num8 = num2;
					array[0] = new PointF(rectangle.X + num, rectangle.Y);
					array[1] = new PointF(0.83f * rectangle.Width + rectangle.X, num8 + rectangle.Y);
					array[2] = new PointF(rectangle.Width + rectangle.X, num8 + rectangle.Y);
					array[3] = new PointF(rectangle.Width + rectangle.X, num8 + rectangle.Height + rectangle.Y);
					array[4] = new PointF(rectangle.X, rectangle.Y + num8 + rectangle.Height);
					array[5] = new PointF(rectangle.X, num8 + rectangle.Y);
					array[6] = new PointF(0.58f * rectangle.Width + rectangle.X, num8 + rectangle.Y);
				}
				else
				{
					float num7 = num2;
					array[0] = new PointF(rectangle.X + num, rectangle.Y);
					array[1] = new PointF(0.83f * rectangle.Width + rectangle.X, num7 + rectangle.Y);
					array[2] = new PointF(rectangle.Width + rectangle.X, num7 + rectangle.Y);
					array[3] = new PointF(rectangle.Width + rectangle.X, num7 + rectangle.Height + rectangle.Y);
					array[4] = new PointF(rectangle.X, rectangle.Y + num7 + rectangle.Height);
					array[5] = new PointF(rectangle.X, num7 + rectangle.Y);
					array[6] = new PointF(0.58f * rectangle.Width + rectangle.X, num7 + rectangle.Y);
				}
			}
			else if (num6 >= 270f + num5 && num6 <= 360f)
			{
				// The pointer base is on the right edge at 42% and 17% of the height. A negative
				// num4 moves the box down by num2 so the tip sits on the top edge.
				if (num4 < 0f)
				{
					float num8 = num2;
					array[0] = new PointF(rectangle.X + num, rectangle.Y);
					array[1] = new PointF(rectangle.Width + rectangle.X, 0.42f * rectangle.Height + num8 + rectangle.Y);
					array[2] = new PointF(rectangle.Width + rectangle.X, num8 + rectangle.Height + rectangle.Y);
					array[3] = new PointF(rectangle.X, num8 + rectangle.Height + rectangle.Y);
					array[4] = new PointF(rectangle.X, rectangle.Y + num8);
					array[5] = new PointF(rectangle.Width + rectangle.X, num8 + rectangle.Y);
					array[6] = new PointF(rectangle.Width + rectangle.X, num8 + rectangle.Height * 0.17f + rectangle.Y);
				}
				else
				{
					array[0] = new PointF(rectangle.X + num, rectangle.Y + num2);
					array[1] = new PointF(rectangle.Width + rectangle.X, 0.42f * rectangle.Height + rectangle.Y);
					array[2] = new PointF(rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);
					array[3] = new PointF(rectangle.X, rectangle.Height + rectangle.Y);
					array[4] = new PointF(rectangle.X, rectangle.Y);
					array[5] = new PointF(rectangle.Width + rectangle.X, rectangle.Y);
					array[6] = new PointF(rectangle.Width + rectangle.X, rectangle.Height * 0.17f + rectangle.Y);
				}
			}
			// The path runs from the tip to the first base point, around the four corners, then to
			// the second base point and back to the tip; CloseFigure closes the outline at the
			// tip.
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
		internal override void DrawText()
		{
			// This runs before the text rectangle is built from the shape's own X, Y and size.
			this._graphics.RestoreRootTransorm();
			float num = 0f;
			float num2 = 0f;
			float num3 = 1111f;
			float num4 = 26041f;
			System.Collections.ArrayList adjustValues = this._shape.Geometry.AdjustValues;
			if (adjustValues.Count > 0)
			{
				foreach (AgdShape agdShape2 in adjustValues)
				{
					AgdShape agdShape = agdShape2;
					if (agdShape.ID == 327)
					{
						num3 = Convert.ToSingle(agdShape.Value);
					}
					if (agdShape.ID == 328)
					{
						num4 = Convert.ToSingle(agdShape.Value);
					}
				}
				// These are the same offsets as in GenerateRoundedGraph, but divided by 21600 and
				// based on the shape's size, with no early exit for a tip inside the box. For
				// example, width 216, height 108 and values 1111 and 26041 give num of about 11.1
				// and num2 of about 130.2.
				num = Math.Abs(this._shape.Width * (num3 / 21600f));
				num2 = Math.Abs(this._shape.Height * (num4 / 21600f));
			}
			else
			{
				num3 = 1111f;
				num4 = 26041f;
				num = this._shape.Width * Math.Abs(num3 / Proportion);
				num2 = this._shape.Height * Math.Abs(num4 / Proportion);
			}
			// Continuing the example: num5 = atan(2), about 63.4. The tip is below the box and
			// left of centre, so num6 = 90 + atan(96.9 / 76.2), about 141.8. That falls in [90,
			// 153.4] with a positive num3, so OriginalRect is used unchanged.
			float num5 = (float)(Math.Atan((double)(this._shape.Width / this._shape.Height)) * 180.0 / Math.PI);
			float num6 = 0f;
			if (num3 > 0f && num4 > 0f)
			{
				if (num < this._shape.Width / 2f && num2 > this._shape.Height)
				{
					num6 = 90f + (float)(Math.Atan((double)((this._shape.Width / 2f - num) / (num2 - this._shape.Height / 2f))) * 180.0 / Math.PI);
				}
				else if (num > this._shape.Width && num2 < this._shape.Height / 2f)
				{
					num6 = 360f - (float)(Math.Atan((double)((this._shape.Height / 2f - num2) / (num - this._shape.Width / 2f))) * 180.0 / Math.PI);
				}
				else
				{
					num6 = (float)(Math.Atan((double)(num2 / num)) * 180.0 / Math.PI);
				}
			}
			else if (num3 < 0f && num4 > 0f)
			{
				if (num2 > this._shape.Height / 2f)
				{
					num6 = 90f + (float)(Math.Atan((double)((this._shape.Width / 2f + num) / (num2 - this._shape.Height / 2f))) * 180.0 / Math.PI);
				}
				else
				{
					num6 = 180f + (float)(Math.Atan((double)((this._shape.Height / 2f - num2) / (num + this._shape.Width / 2f))) * 180.0 / Math.PI);
				}
			}
			else if (num3 < 0f && num4 < 0f)
			{
				num6 = 180f + (float)(Math.Atan((double)((this._shape.Height / 2f + num2) / (num + this._shape.Width / 2f))) * 180.0 / Math.PI);
			}
			else
			{
				if (num > this._shape.Width / 2f)
				{
					num6 = 360f - (float)(Math.Atan((double)((this._shape.Height / 2f + num2) / (num - this._shape.Width / 2f))) * 180.0 / Math.PI);
				}
				else
				{
					num6 = 180f + (float)(Math.Atan((double)((this._shape.Height / 2f + num2) / (this._shape.Width / 2f - num))) * 180.0 / Math.PI);
				}
			}
			// Where the outline shifted the box right by num or down by num2, the same offsets are
			// added here; the size always comes from OriginalRect.
			RectangleF originalRect = default(RectangleF);
			if (num6 >= 0f && num6 <= 90f - num5)
			{
				originalRect = this._shape.OriginalRect;
			}
			else if (num6 > 90f - num5 && num6 < 90f)
			{
				originalRect = this._shape.OriginalRect;
			}
			else if (num6 >= 90f && num6 <= 90f + num5)
			{
				if (num3 < 0f)
				{
					float num7 = num;
					originalRect = new RectangleF(this._shape.X + num7, this._shape.Y, this._shape.OriginalRect.Width, this._shape.OriginalRect.Height);
				}
				else
				{
					originalRect = this._shape.OriginalRect;
				}
			}
			else if (num6 >= 90f + num5 && num6 < 180f)
			{
				float num7 = num;
				originalRect = new RectangleF(this._shape.X + num7, this._shape.Y, this._shape.OriginalRect.Width, this._shape.OriginalRect.Height);
			}
			else if (num6 >= 180f && num6 <= 180f + (90f - num5))
			{
				if (num4 < 0f)
				{
					float num7 = num;
					float num8 = num2;
					originalRect = new RectangleF(this._shape.X + num7, this._shape.Y + num8, this._shape.OriginalRect.Width, this._shape.OriginalRect.Height);
				}
				else
				{
					float num7 = num;
					originalRect = new RectangleF(this._shape.X + num7, this._shape.Y, this._shape.OriginalRect.Width, this._shape.OriginalRect.Height);
				}
			}
			else if (num6 >= 180f + (90f - num5) && num6 < 270f)
			{
				if (num3 < 0f)
				{
					float num7 = num;
					float num8 = num2;
					originalRect = new RectangleF(this._shape.X + num7, this._shape.Y + num8, this._shape.OriginalRect.Width, this._shape.OriginalRect.Height);
				}
				else
				{
					float num8 = num2;
					originalRect = new RectangleF(this._shape.X, this._shape.Y + num8, this._shape.OriginalRect.Width, this._shape.OriginalRect.Height);
				}
			}
			else if (num6 >= 270f && num6 <= 270f + num5)
			{
				float num8 = num2;
				originalRect = new RectangleF(this._shape.X, this._shape.Y + num8, this._shape.OriginalRect.Width, this._shape.OriginalRect.Height);
			}
			else if (num6 >= 270f + num5 && num6 <= 360f)
			{
				if (num4 < 0f)
				{
					float num8 = num2;
					originalRect = new RectangleF(this._shape.X, this._shape.Y + num8, this._shape.OriginalRect.Width, this._shape.OriginalRect.Height);
				}
				else
				{
					originalRect = this._shape.OriginalRect;
				}
			}
			// RectangleF is a struct, so rect is a copy and Inflate leaves OriginalRect untouched.
			// A line weight of 2 pulls each side in by 1, shrinking width and height by 2.
			RectangleF rect = originalRect;
			if (!this._shape.Line.IsNoLine)
			{
				rect.Inflate(-(this._shape.Line.Weight / 2f), -(this._shape.Line.Weight / 2f));
			}
			// The offset depends only on font size. With left or top alignment and a left margin
			// that truncates to 0, X moves right but width does not, so the right edge moves too.
			// With bottom or right alignment and a zero right margin, only the width shrinks.
			float textOffSetWidth = UtilShape2003.GetTextOffSetWidth(this._shape.Font.Size);
			if (this._shape.TextHorizontalAlignment == TextAlignmentType.Left || this._shape.TextHorizontalAlignment == TextAlignmentType.Top)
			{
				if ((int)this._shape.TextFrame.LeftMargin == 0)
				{
					rect.X += textOffSetWidth;
				}
			}
			else if (this._shape.TextHorizontalAlignment == TextAlignmentType.Bottom || this._shape.TextHorizontalAlignment == TextAlignmentType.Right)
			{
				if ((int)this._shape.TextFrame.RightMargin == 0)
				{
					rect.Width -= textOffSetWidth;
				}
			}
			// Text that is exactly one newline draws nothing, although the layout above has
			// already been worked out.
			if (this._shape.Text.Equals("\n"))
			{
				return;
			}
			// Drawing uses the shape's text orientation, font, font colour and both alignments
			// inside the adjusted rectangle.
			UtilShape2003.DrawText(this._graphics, this._shape, rect, this._shape.Text, this._shape.TextOrientation, this._shape.Font, this._shape.FontColor, this._shape.TextHorizontalAlignment, this._shape.TextVerticalAlignment);
		}
	}
}
