/*
 * Static helpers for drawing legacy shapes: they turn fill and line formats into brushes and pens,
 * draw shape text, and compute bounding rectangles for lines, connectors, callouts and rotated
 * shapes. Text enters through DrawText, which chooses stacked vertical, rich or plain string
 * drawing. Stacked drawing first asks GetStackedTextSize for the size of the column block, then
 * repeats the same wrapping rules while placing each character. The bounds methods share
 * GetArrowTopPoint, ArrayListToArray and GetRectFromPoints, and the rotation helpers turn corner
 * points about a centre with a Matrix before taking their extremes. No instance state is kept; the
 * only shared static is defaultFont.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Rendering.TrueType;

namespace Aspose.Cells.Rendering
{
	internal struct UtilShape2003
	{
		/// <summary>
		/// Returns a new brush that the caller owns and must dispose. A no-fill returns a solid
		/// brush of Color.Empty, whose ARGB value is zero and which is therefore fully transparent,
		/// so callers can paint without checking the fill first.
		/// </summary>
		internal static Brush GetFillBrush(ShapeFill fill, GraphicsPath path)
		{
			if (fill.IsNoFill)
			{
				return new SolidBrush(Color.Empty);
			}
			Brush result = null;
			if (fill.IsFillFormat)
			{
				// Format fills build their brush from the path with the translucence flag off and
				// a factor of 1; any other fill becomes a plain brush of FillColor.
				result = fill.FillFormat.GetBrush(path, null, isTranslucencePct: false, 1f);
			}
			else
			{
				result = new SolidBrush(fill.FillColor);
			}
			return result;
		}

		/// <summary>
		/// Hands the whole fill together with depth and lightness to the format fill. The
		/// solid-colour branch ignores depth and lightness here, unlike the rectangle overload
		/// below, which runs them through GetFillColor.
		/// </summary>
		internal static Brush GetFillBrush(ShapeFill fill, GraphicsPath path, float depth, float lightness)
		{
			if (fill.IsNoFill)
			{
				return new SolidBrush(Color.Empty);
			}
			Brush result = null;
			if (fill.IsFillFormat)
			{
				result = fill.FillFormat.GetBrush(fill, path, depth, lightness);
			}
			else
			{
				result = new SolidBrush(fill.FillColor);
			}
			return result;
		}

		internal static Brush GetFillBrush(ShapeFill fill, RectangleF rect)
		{
			if (fill.IsNoFill)
			{
				return new SolidBrush(Color.Empty);
			}
			Brush result = null;
			if (fill.IsFillFormat)
			{
				result = fill.FillFormat.GetBrush(rect);
			}
			else
			{
				result = new SolidBrush(fill.FillColor);
			}
			return result;
		}

		/// <summary>
		/// Depth and lightness change only solid fills, through GetFillColor; a format fill gets
		/// the same rectangle brush as the overload above.
		/// </summary>
		internal static Brush GetFillBrush(ShapeFill fill, RectangleF rect, float depth, float lightness)
		{
			if (fill.IsNoFill)
			{
				return new SolidBrush(Color.Empty);
			}
			Brush result = null;
			if (fill.IsFillFormat)
			{
				result = fill.FillFormat.GetBrush(rect);
			}
			else
			{
				result = new SolidBrush(GetFillColor(fill, depth, lightness));
			}
			return result;
		}

		/// <summary>
		/// Builds the pen in a fixed order: colour and weight first, then the dash style (only when
		/// Pattern is 0), then the compound stripes, and the arrow caps last through SetPenArrow. A
		/// line marked as no-line returns a pen of Color.Empty and skips every later step,
		/// including the caps.
		/// </summary>
		internal static GarmenixPen GetPen(ShapeLineFormat lineFormat)
		{
			if (lineFormat.IsNoLine)
			{
				return new GarmenixPen(Color.Empty);
			}
			GarmenixPen garmenixPen = null;
			// A non-zero Pattern keeps colour and weight but skips the dash mapping, so the pen
			// keeps its default dash style.
			if (lineFormat.Pattern != 0)
			{
				garmenixPen = new GarmenixPen(lineFormat.ForeColor, lineFormat.Weight);
			}
			else
			{
				garmenixPen = new GarmenixPen(lineFormat.ForeColor, lineFormat.Weight);
				switch (lineFormat.DashStyle)
				{
				case LineDashStyleType.Solid:
					garmenixPen.DashStyle = DashStyle.Solid;
					break;
				case LineDashStyleType.RoundDot:
					garmenixPen.DashStyle = DashStyle.Dot;
					garmenixPen.DashCap = DashCap.Round;
					break;
				case LineDashStyleType.SquareDot:
					garmenixPen.DashStyle = DashStyle.Dot;
					break;
				case LineDashStyleType.Dash:
					garmenixPen.DashStyle = DashStyle.Custom;
					// In GDI+, custom dash lengths are multiples of the pen width, so for a 2-unit
					// pen the pattern {4, 3} draws 8 units and then leaves a 6-unit gap.
					garmenixPen.DashPattern = new float[2]
					{
						4f,
						3f
					};
					break;
				case LineDashStyleType.DashDot:
					garmenixPen.DashStyle = DashStyle.Custom;
					garmenixPen.DashPattern = new float[4]
					{
						4f,
						3f,
						1f,
						3f
					};
					break;
				case LineDashStyleType.DashLongDash:
					garmenixPen.DashStyle = DashStyle.Dot;
					break;
				case LineDashStyleType.DashLongDashDot:
					garmenixPen.DashStyle = DashStyle.Dot;
					break;
				case LineDashStyleType.DashLongDashDotDot:
					garmenixPen.DashStyle = DashStyle.Dot;
					break;
				case LineDashStyleType.Custom:
					garmenixPen.DashStyle = DashStyle.Custom;
					// A Custom style with no dash stops falls back to 3 on and 1 off. When stops
					// do exist, no DashPattern is assigned here.
					if (lineFormat.DashStops.Count == 0)
					{
						garmenixPen.DashPattern = new float[2]
						{
							3f,
							1f
						};
					}
					break;
				}
			}
			// CompoundArray values are fractions of the pen width, read in pairs as the start and
			// end of each painted stripe. ThinThin paints 0–1/3 and 2/3–1. ThinThick paints a thin
			// 0–0.2 and a thick 0.4–1. ThickThin paints 0–0.6 and 0.8–1. ThickBetweenThin paints
			// three bands. Any other style keeps a single solid stroke.
			switch (lineFormat.Style)
			{
			case LineStyleType.ThinThin:
				garmenixPen.CompoundArray = new float[4]
				{
					0f,
					1f / 3f,
					2f / 3f,
					1f
				};
				break;
			case LineStyleType.ThinThick:
				garmenixPen.CompoundArray = new float[4]
				{
					0f,
					0.2f,
					0.4f,
					1f
				};
				break;
			case LineStyleType.ThickThin:
				garmenixPen.CompoundArray = new float[4]
				{
					0f,
					0.6f,
					0.8f,
					1f
				};
				break;
			case LineStyleType.ThickBetweenThin:
				garmenixPen.CompoundArray = new float[6]
				{
					0f,
					1f / 6f,
					1f / 3f,
					2f / 3f,
					5f / 6f,
					1f
				};
				break;
			}
			SetPenArrow(garmenixPen, lineFormat);
			return garmenixPen;
		}

		/// <summary>
		/// A head style of 0 means no head. Each end with a non-zero style gets its own cap from
		/// GetCustomCap, with that end's width and length.
		/// </summary>
		private static void SetPenArrow(GarmenixPen pen, ShapeLineFormat lineFormat)
		{
			if (lineFormat.BeginheadStyle != 0)
			{
				GetCustomCap(pen, lineFormat.BeginheadStyle, lineFormat.BeginheadWidth, lineFormat.BeginheadLength, isStart: true, lineFormat);
			}
			if (lineFormat.EndheadStyle != 0)
			{
				GetCustomCap(pen, lineFormat.EndheadStyle, lineFormat.EndheadWidth, lineFormat.EndheadLength, isStart: false, lineFormat);
			}
		}

		/// <summary>
		/// Picks one of three ways to draw. TopToBottom text is stacked in right-to-left columns,
		/// with the box turned for shapes rotated near 90 or 270 degrees. Clockwise and
		/// counter-clockwise text resets the transform through RestoreRootTransorm and swaps the
		/// two alignment axes. After that, rich characters win over the plain string, and a plain
		/// string is drawn only when it holds more than an empty string or a single newline.
		/// </summary>
		internal static void DrawText(AbstractGraphics g, BaseShapeDrawing shape, RectangleF rect, string text, TextOrientationType textOrientation, Font font, Color fontColor, TextAlignmentType horizontalAlignment, TextAlignmentType verticalAlignment)
		{
			if (textOrientation == TextOrientationType.TopToBottom)
			{
				rect = GetRectForRotion(shape.Rotation, rect);
				RenderStackedText(g, text ?? "", font, fontColor, rect.X, rect.Y, rect.Width, rect.Height, horizontalAlignment, verticalAlignment, TextDirectionType.RightToLeft);
				return;
			}
			// Holds the text rotation in degrees that is passed on to DrawRichText or DrawString:
			// -90 for clockwise, 90 for counter-clockwise, 0 otherwise.
			int num = 0;
			// The original alignments are copied because the switch below overwrites the
			// parameters, and each swap must read the values as they came in.
			TextAlignmentType textAlignmentType = horizontalAlignment;
			TextAlignmentType textAlignmentType2 = verticalAlignment;
			switch (textOrientation)
			{
			case TextOrientationType.NoRotation:
				num = 0;
				break;
			case TextOrientationType.ClockWise:
				g.RestoreRootTransorm();
				num = -90;
				// For clockwise text, horizontal Left becomes vertical Bottom, Right becomes Top
				// and Center stays Center. Vertical Top becomes horizontal Left and Bottom becomes
				// Right. For example, Left/Top comes out as horizontal Left with vertical Bottom.
				if (textAlignmentType == TextAlignmentType.Left)
				{
					verticalAlignment = TextAlignmentType.Bottom;
				}
				else if (textAlignmentType == TextAlignmentType.Right)
				{
					verticalAlignment = TextAlignmentType.Top;
				}
				else
				{
					verticalAlignment = textAlignmentType;
				}
				if (textAlignmentType2 == TextAlignmentType.Top)
				{
					horizontalAlignment = TextAlignmentType.Left;
				}
				else if (textAlignmentType2 == TextAlignmentType.Bottom)
				{
					horizontalAlignment = TextAlignmentType.Right;
				}
				else
				{
					horizontalAlignment = textAlignmentType2;
				}
				break;
			case TextOrientationType.CounterClockWise:
				g.RestoreRootTransorm();
				num = 90;
				// This mirrors the clockwise case: horizontal Left becomes Top and Right becomes
				// Bottom, while vertical Top becomes Right and Bottom becomes Left.
				if (textAlignmentType == TextAlignmentType.Left)
				{
					verticalAlignment = TextAlignmentType.Top;
				}
				else if (textAlignmentType == TextAlignmentType.Right)
				{
					verticalAlignment = TextAlignmentType.Bottom;
				}
				else
				{
					verticalAlignment = textAlignmentType;
				}
				if (textAlignmentType2 == TextAlignmentType.Top)
				{
					horizontalAlignment = TextAlignmentType.Right;
				}
				else if (textAlignmentType2 == TextAlignmentType.Bottom)
				{
					horizontalAlignment = TextAlignmentType.Left;
				}
				else
				{
					horizontalAlignment = textAlignmentType2;
				}
				break;
			case TextOrientationType.TopToBottom:
				num = 0;
				break;
			default:
				num = 0;
				break;
			}
			// Rich characters take priority over the text argument, even when that argument is
			// null or empty.
			if (shape.CharsList.Count > 0)
			{
				DrawRichText(g, shape, rect, num, horizontalAlignment, verticalAlignment);
				return;
			}
			if (text == null || text == "" || text.Equals("\n"))
			{
				return;
			}
			// An unrotated text box keeps its rectangle. Every other case swaps the rectangle's
			// width and height when the shape rotation is near 90 or 270 degrees.
			if (shape.Type != ShapeType.TextBox || num != 0)
			{
				rect = GetRectForRotion(shape.Rotation, rect);
			}
			// Text starting with this literal prefix is wrapped as a single Word rich character,
			// with the shape's font colour forced to full alpha. It is added to the shape's
			// CharsList, so every later call for the same shape takes the rich-text branch above.
			if (text.StartsWith("UYGUN OLMAYAN"))
			{
				RichCharacter item = new RichCharacter(text, font, Color.FromArgb(255, shape.FontColor), RichTextType.Word);
				shape.CharsList.Add(item);
				DrawRichText(g, shape, rect, num, horizontalAlignment, verticalAlignment);
			}
			else
			{
				DrawString(g, shape, rect, text, num, font, fontColor, horizontalAlignment, verticalAlignment);
			}
		}

		/// <summary>
		/// Swaps width and height about the same centre when the rotation lies in [45,135) or
		/// [225,315). Any other angle, including a negative one or one of 315 or more, returns an
		/// unchanged copy. For example, 100x40 at (0,0) rotated 90 degrees gives num 60 and the
		/// result (30,-30,40,100); its centre stays at (50,20). A square gives num 0, so only the
		/// no-op swap happens.
		/// </summary>
		private static RectangleF GetRectForRotion(double rotation, RectangleF originalRect)
		{
			float num = Math.Abs(originalRect.Width - originalRect.Height);
			RectangleF result = new RectangleF(originalRect.X, originalRect.Y, originalRect.Width, originalRect.Height);
			if (originalRect.Width > originalRect.Height)
			{
				if ((rotation >= 45.0 && rotation < 135.0) || (rotation >= 225.0 && rotation < 315.0))
				{
					result.X += num / 2f;
					result.Y -= num / 2f;
					result.Width = originalRect.Height;
					result.Height = originalRect.Width;
				}
			}
			else if ((rotation >= 45.0 && rotation < 135.0) || (rotation >= 225.0 && rotation < 315.0))
			{
				result.X -= num / 2f;
				result.Y += num / 2f;
				result.Width = originalRect.Height;
				result.Height = originalRect.Width;
			}
			return result;
		}

		/// <summary>
		/// Sets up the rich-text layout box. With no text rotation, the box is replaced by the
		/// bounds of the rectangle turned by the shape rotation about its centre. With ±90-degree
		/// text that does not rotate with the shape, g is moved to the rectangle's centre and
		/// rotated, and a swapped box centred on the origin is used. Rotation is then set to 0 so
		/// the renderer does not rotate a second time. That translate and rotate are not undone
		/// within this method.
		/// </summary>
		private static void DrawRichText(AbstractGraphics g, BaseShapeDrawing shape, RectangleF rect, int rotation, TextAlignmentType horizontalAlignment, TextAlignmentType verticalAlignment)
		{
			RichAlignment alignment = new RichAlignment();
			alignment.TextDirection = shape.TextDirection;
			alignment.TextOrientation = shape.TextOrientation;
			alignment.TextHorizontalAlignment = GetStringAlignment(horizontalAlignment);
			alignment.TextVerticalAlignment = GetStringAlignment(verticalAlignment);
			RectangleF rect2 = rect;
			if (rotation == 0)
			{
				rect2 = GetRotationRectFromOriginRect(rect, (float)shape.Rotation);
			}
			else if (!shape.SourceShape.TextAlignment.RotateTextWithShape)
			{
				int num = Math.Abs(rotation);
				if (num == 90)
				{
					Point point = new Point((int)(rect.Left + rect.Width / 2f), (int)(rect.Top + rect.Height / 2f));
					g.TranslateTransform(point.X, point.Y);
					g.RotateTransform(-rotation);
					rect2 = new RectangleF((0f - rect.Height) / 2f, (0f - rect.Width) / 2f, rect.Height, rect.Width);
					rotation = 0;
				}
			}
			RichTextShape2003 richTextShape = new RichTextShape2003(rect2, alignment, shape.CharsList, shape.Font);
			// AnchorCtr follows the source shape's own horizontal text alignment, not the possibly
			// swapped horizontalAlignment argument.
			richTextShape.AnchorCtr = shape.SourceShape.TextAlignment.TextHorizontalAlignment == TextAlignmentType.Center;
			// The renderer receives the negated rotation, so clockwise text (-90) is rendered with
			// +90. The PDF flag is passed through from the shape.
			richTextShape.Render(g, -rotation, shape.IsCallByPdf);
		}

		/// <summary>
		/// Draws one character in a column cell. The parameter named oneWord receives the cell size
		/// and chartSize receives the character's measured size, because of the order in which
		/// RenderStackedText passes them. Characters that need turning in vertical text are drawn
		/// rotated 90 degrees about the cell centre inside Save/Restore, so later characters are
		/// not affected.
		/// </summary>
		private static void DrawStackedText(AbstractGraphics g, string s, float left, float top, SizeF oneWord, SizeF chartSize, Font font, Brush brush)
		{
			if (RenderingUtil.IsCharNeedRotateInVertical(s[0]))
			{
				GraphicsState gs = g.Save();
				if (s[0] == '。')
				{
					PointF p = new PointF(left + oneWord.Width / 2f, top + oneWord.Height / 2f);
					// The matrix (-1,0,0,1,2·p.X,0) mirrors horizontally about x = p.X. It then
					// rotates 90 degrees about the cell centre and shifts by an eighth of the
					// cell, so the full stop sits in the corner of its cell.
					Matrix matrix = new Matrix(-1f, 0f, 0f, 1f, p.X * 2f, 0f);
					matrix.RotateAt(90f, new PointF(p.X, p.Y));
					matrix.Translate((0f - oneWord.Height) / 8f, (0f - oneWord.Width) / 8f);
					g.MultiplyTransform(matrix);
					g.DrawString(s, font, brush, left, top);
				}
				else
				{
					g.TranslateTransform(left + oneWord.Width / 2f, top + oneWord.Height / 2f);
					g.RotateTransform(90f);
					g.DrawString(s, font, brush, (0f - oneWord.Width) / 2f, (0f - oneWord.Height) / 2f);
				}
				g.Restore(gs);
			}
			else if (s[0] == '、')
			{
				// The ideographic comma is shifted right by half a cell and up by 5/8 of a cell,
				// with no rotation.
				g.DrawString(s, font, brush, left + oneWord.Width / 2f, top - oneWord.Height * 5f / 8f);
			}
			else
			{
				// Centres the glyph horizontally in its cell by moving it left by half of the
				// glyph width minus the cell width. A 10-unit cell with a 14-unit glyph gives left
				// - 2.
				g.DrawString(s, font, brush, left - (chartSize.Width - oneWord.Width) / 2f, top);
			}
		}

		/// <summary>
		/// Lays text out as single characters in columns of fixed cells, running top to bottom.
		/// Columns advance leftward for RightToLeft and rightward otherwise. The block size from
		/// GetStackedTextSize first aligns x and y inside the given area. Width and height then
		/// become the block size, so every later wrap test measures against the block, not the
		/// original area.
		/// </summary>
		public static void RenderStackedText(AbstractGraphics g, string text, Font font, Color fontColor, float x, float y, float width, float height, TextAlignmentType horizontalAlignment, TextAlignmentType verticalAlignment, TextDirectionType directoryType)
		{
			Size stackedTextSize = GetStackedTextSize(g, text, font, new SizeF(width, height));
			if (horizontalAlignment == TextAlignmentType.Center)
			{
				x += (width - (float)stackedTextSize.Width) / 2f;
			}
			if (horizontalAlignment == TextAlignmentType.Right)
			{
				x = x + width - (float)stackedTextSize.Width;
			}
			if (verticalAlignment == TextAlignmentType.Center)
			{
				y += (height - (float)stackedTextSize.Height) / 2f;
			}
			else if (verticalAlignment == TextAlignmentType.Bottom)
			{
				y = y + height - (float)stackedTextSize.Height;
			}
			width = stackedTextSize.Width;
			height = stackedTextSize.Height;
			// The cell is as wide as "H" rounded up. Its height is half the measured "H" height
			// plus half of font.Height, rounded up; font.Height/2 is integer division. For
			// example, an "H" of 9x18 with font.Height 19 gives 9 + 9 = 18.
			SizeF sizeF = g.MeasureString("H", font);
			sizeF.Width = ToCeilingInt(sizeF.Width);
			sizeF.Height = ToCeilingInt(sizeF.Height / 2f + (float)(font.Height / 2));
			using Brush brush = new SolidBrush(fontColor);
			// num is the x of the current column. For right-to-left text it starts one cell in
			// from the right edge of the block.
			float num = x;
			if (directoryType == TextDirectionType.RightToLeft)
			{
				num = x + width - sizeF.Width;
			}
			float num2 = y;
			// Whitespace runs divide the text into words. Words are drawn a character per cell.
			// Each whitespace character moves one cell down, and a newline inside a run forces a
			// new column. Text with no whitespace goes to the simple loop at the end.
			Regex regex = new Regex("(\\s){1,}");
			MatchCollection matchCollection = regex.Matches(text);
			if (matchCollection.Count > 0)
			{
				// num3 is the index of the last word already included in a vertical-centring pass.
				// Because of it, the offset is worked out once for each group of words that share
				// a column, not once per word.
				int num3 = -1;
				for (int i = 0; i < matchCollection.Count; i++)
				{
					string text2 = "";
					// The word before match i runs from the end of the previous match to the start
					// of this one. For the first match it is everything before it, which is empty
					// when the text starts with whitespace.
					if (i == 0)
					{
						if (matchCollection[i].Index != 0)
						{
							text2 = text.Substring(0, matchCollection[i].Index);
						}
					}
					else
					{
						text2 = text.Substring(matchCollection[i - 1].Index + matchCollection[i - 1].Length, matchCollection[i].Index - (matchCollection[i - 1].Index + matchCollection[i - 1].Length));
					}
					// A word that would run past the bottom of a column that already holds text
					// moves whole to a new column. A word longer than a full column is still
					// broken by the character loop.
					if (num2 != y && num2 + sizeF.Height * (float)text2.Length > height + y)
					{
						if (directoryType == TextDirectionType.RightToLeft)
						{
							num -= sizeF.Width;
						}
						else
						{
							num += sizeF.Width;
						}
						num2 = y;
					}
					// For vertical centring, this adds up the heights of the words from i onward
					// that still fit. Runs without a newline add one cell per whitespace
					// character. The start is then pushed down by half of the leftover height. For
					// example, with a height of 100, 10-unit cells and "ab " as the only word and
					// run, the sum is 30, so drawing starts 35 down.
					if (verticalAlignment == TextAlignmentType.Center && num3 < i)
					{
						float num4 = 0f;
						string text3 = null;
						for (int j = i; j < matchCollection.Count; j++)
						{
							if (j == 0)
							{
								if (matchCollection[j].Index != 0)
								{
									text3 = text.Substring(0, matchCollection[j].Index);
								}
							}
							else
							{
								text3 = text.Substring(matchCollection[j - 1].Index + matchCollection[j - 1].Length, matchCollection[j].Index - (matchCollection[j - 1].Index + matchCollection[j - 1].Length));
							}
							// The sum stops at the first word that does not fit in the remaining
							// height. It also stops on a null word, which happens when the text
							// starts with whitespace and j is 0.
							if (text3 == null || height - num4 < (float)text3.Length * sizeF.Height)
							{
								break;
							}
							num3 = j;
							num4 += (float)text3.Length * sizeF.Height;
							if (matchCollection[j].Value.IndexOf('\n') == -1)
							{
								num4 += (float)(matchCollection[j].Value.Length * (int)sizeF.Height);
							}
						}
						if (height > num4)
						{
							num2 += (height - num4) / 2f;
						}
					}
					// When the next cell would pass the bottom of a column that is not empty, the
					// column moves over and returns to the top. k-- then retries the same
					// character in the new column, and centring is worked out again from the
					// characters left in this word only.
					for (int k = 0; k < text2.Length; k++)
					{
						string text4 = text2.Substring(k, 1);
						SizeF oneWord = g.MeasureString(text4, font);
						if (num2 + sizeF.Height > y + height && num2 != y)
						{
							if (directoryType == TextDirectionType.RightToLeft)
							{
								num -= sizeF.Width;
							}
							else
							{
								num += sizeF.Width;
							}
							num2 = y;
							if (verticalAlignment == TextAlignmentType.Center)
							{
								float num5 = 0f;
								for (int l = k; l < text2.Length; l++)
								{
									num5 += sizeF.Height;
								}
								if (num5 < height)
								{
									num2 += (height - num5) / 2f;
								}
							}
							k--;
						}
						else
						{
							DrawStackedText(g, text4, num, num2, sizeF, oneWord, font, brush);
							num2 += sizeF.Height;
						}
					}
					// A newline inside a run splits it. The whitespace before the newline moves
					// down the current column, stopping early at the bottom. The newline itself
					// always starts a new column. The whitespace after it moves down the new
					// column.
					int num6 = matchCollection[i].Value.IndexOf('\n');
					if (num6 >= 0)
					{
						for (int m = 0; m < num6; m++)
						{
							if (num2 + sizeF.Height > y + height && num2 != y)
							{
								if (directoryType == TextDirectionType.RightToLeft)
								{
									num -= sizeF.Width;
								}
								else
								{
									num += sizeF.Width;
								}
								num2 = y;
								break;
							}
							num2 += sizeF.Height;
						}
						if (directoryType == TextDirectionType.RightToLeft)
						{
							num -= sizeF.Width;
						}
						else
						{
							num += sizeF.Width;
						}
						num2 = y;
						for (int n = num6 + 1; n < matchCollection[i].Length; n++)
						{
							if (num2 + sizeF.Height > y + height && num2 != y)
							{
								if (directoryType == TextDirectionType.RightToLeft)
								{
									num -= sizeF.Width;
								}
								else
								{
									num += sizeF.Width;
								}
								num2 = y;
								break;
							}
							num2 += sizeF.Height;
						}
					}
					else
					{
						// A run with no newline moves down one cell per whitespace character and
						// wraps to a new column at the bottom.
						for (int num7 = 0; num7 < matchCollection[i].Length; num7++)
						{
							if (num2 + sizeF.Height > y + height && num2 != y)
							{
								if (directoryType == TextDirectionType.RightToLeft)
								{
									num -= sizeF.Width;
								}
								else
								{
									num += sizeF.Width;
								}
								num2 = y;
								break;
							}
							num2 += sizeF.Height;
						}
					}
					// Only after the last match is the word that follows it drawn, so the text's
					// tail is handled here, once.
					if (i != matchCollection.Count - 1)
					{
						continue;
					}
					text2 = text.Substring(matchCollection[i].Index + matchCollection[i].Length, text.Length - (matchCollection[i].Index + matchCollection[i].Length));
					if (num2 != y && num2 + sizeF.Height * (float)text2.Length > height + y)
					{
						if (directoryType == TextDirectionType.RightToLeft)
						{
							num -= sizeF.Width;
						}
						else
						{
							num += sizeF.Width;
						}
						num2 = y;
					}
					// The tail is centred only when it starts at the top of a column and is
					// shorter than the column. The (int) casts change nothing, because the cell
					// height is already a whole number.
					if (num2 == y && num2 + (float)(text2.Length * (int)sizeF.Height) < y + height && verticalAlignment == TextAlignmentType.Center)
					{
						num2 += (height - (float)(text2.Length * (int)sizeF.Height)) / 2f;
					}
					for (int num8 = 0; num8 < text2.Length; num8++)
					{
						string text5 = text2.Substring(num8, 1);
						SizeF oneWord2 = g.MeasureString(text5, font);
						if (num2 + sizeF.Height > y + height && num2 != y)
						{
							if (directoryType == TextDirectionType.RightToLeft)
							{
								num -= sizeF.Width;
							}
							else
							{
								num += sizeF.Width;
							}
							num2 = y;
							if (verticalAlignment == TextAlignmentType.Center)
							{
								float num9 = 0f;
								for (int num10 = num8; num10 < text2.Length; num10++)
								{
									num9 += sizeF.Height;
								}
								if (num9 < height)
								{
									num2 += (height - num9) / 2f;
								}
							}
							num8--;
						}
						else
						{
							DrawStackedText(g, text5, num, num2, sizeF, oneWord2, font, brush);
							num2 += sizeF.Height;
						}
					}
				}
				return;
			}
			// Text with no whitespace is drawn character by character, with the same wrapping,
			// retrying and centring as the word loop.
			for (int num11 = 0; num11 < text.Length; num11++)
			{
				string text6 = text.Substring(num11, 1);
				SizeF oneWord3 = g.MeasureString(text6, font);
				if (num2 + sizeF.Height > y + height && num2 != y)
				{
					if (directoryType == TextDirectionType.RightToLeft)
					{
						num -= sizeF.Width;
					}
					else
					{
						num += sizeF.Width;
					}
					num2 = y;
					if (verticalAlignment == TextAlignmentType.Center)
					{
						float num12 = 0f;
						for (int num13 = num11; num13 < text.Length; num13++)
						{
							num12 += sizeF.Height;
						}
						if (num12 < height)
						{
							num2 += (height - num12) / 2f;
						}
					}
					num11--;
				}
				else
				{
					DrawStackedText(g, text6, num, num2, sizeF, oneWord3, font, brush);
					num2 += sizeF.Height;
				}
			}
		}

		/// <summary>
		/// Runs the same wrapping as RenderStackedText without drawing. The width is one cell width
		/// per column used. The height is the tallest column, or, if any character-level wrap
		/// happened, the height of the column filled just before the last such wrap. Null or empty
		/// text gives 0x0. Both dimensions start at one cell, so any other text is at least one
		/// cell wide and tall.
		/// </summary>
		private static Size GetStackedTextSize(AbstractGraphics g, string text, Font font, SizeF layoutArea)
		{
			SizeF sizeF = g.MeasureString("H", font);
			sizeF.Width = ToCeilingInt(sizeF.Width);
			sizeF.Height = ToCeilingInt(sizeF.Height / 2f + (float)(font.Height / 2));
			if (text == null || text.Length == 0)
			{
				return new Size(0, 0);
			}
			// num is the running width, starting at one column. num2 is the tallest column so far.
			// num3 is the column height recorded at the last character wrap, and flag records that
			// such a wrap happened. num4 is the fill of the current column.
			float num = sizeF.Width;
			float num2 = sizeF.Height;
			bool flag = false;
			float num3 = 0f;
			float num4 = 0f;
			Regex regex = new Regex("(\\s){1,}");
			MatchCollection matchCollection = regex.Matches(text);
			if (matchCollection.Count > 0)
			{
				for (int i = 0; i < matchCollection.Count; i++)
				{
					string text2 = "";
					if (i == 0)
					{
						if (matchCollection[i].Index != 0)
						{
							text2 = text.Substring(0, matchCollection[i].Index);
						}
					}
					else
					{
						text2 = text.Substring(matchCollection[i - 1].Index + matchCollection[i - 1].Length, matchCollection[i].Index - (matchCollection[i - 1].Index + matchCollection[i - 1].Length));
					}
					// A word that moves whole to a new column adds a column but does not set flag
					// or num3. Only the character-level wraps do that.
					if (num4 != 0f && num4 + sizeF.Height * (float)text2.Length > layoutArea.Height)
					{
						num += sizeF.Width;
						num4 = 0f;
					}
					for (int j = 0; j < text2.Length; j++)
					{
						string text3 = text2.Substring(j, 1);
						if (num4 + sizeF.Height > layoutArea.Height && num4 != 0f)
						{
							num += sizeF.Width;
							num3 = num4;
							num4 = 0f;
							flag = true;
							j--;
						}
						else
						{
							num4 += sizeF.Height;
						}
					}
					if (num4 > num2)
					{
						num2 = num4;
					}
					// Newlines and whitespace follow the same rules as in RenderStackedText: a
					// newline always adds one column, and a wrap during whitespace adds another.
					int num5 = matchCollection[i].Value.IndexOf('\n');
					if (num5 >= 0)
					{
						for (int k = 0; k < num5; k++)
						{
							if (num4 + sizeF.Height > layoutArea.Height && num4 != 0f)
							{
								num += sizeF.Width;
								num4 = 0f;
								break;
							}
							num4 += sizeF.Height;
						}
						num += sizeF.Width;
						num4 = 0f;
						for (int l = num5 + 1; l < matchCollection[i].Length; l++)
						{
							if (num4 + sizeF.Height > layoutArea.Height && num4 != 0f)
							{
								num += sizeF.Width;
								num4 = 0f;
								break;
							}
							num4 += sizeF.Height;
						}
					}
					else
					{
						for (int m = 0; m < matchCollection[i].Length; m++)
						{
							if (num4 + sizeF.Height > layoutArea.Height && num4 != 0f)
							{
								num += sizeF.Width;
								num4 = 0f;
								break;
							}
							num4 += sizeF.Height;
						}
					}
					if (i != matchCollection.Count - 1)
					{
						continue;
					}
					text2 = text.Substring(matchCollection[i].Index + matchCollection[i].Length, text.Length - (matchCollection[i].Index + matchCollection[i].Length));
					if (num4 != 0f && num4 + sizeF.Height * (float)text2.Length > layoutArea.Height)
					{
						num += sizeF.Width;
						num4 = 0f;
					}
					for (int n = 0; n < text2.Length; n++)
					{
						string text4 = text2.Substring(n, 1);
						if (num4 + sizeF.Height > layoutArea.Height && num4 != 0f)
						{
							num += sizeF.Width;
							num3 = num4;
							num4 = 0f;
							flag = true;
							n--;
						}
						else
						{
							num4 += sizeF.Height;
						}
					}
					if (num4 > num2)
					{
						num2 = num4;
					}
				}
			}
			else
			{
				// For example, "abcde" with 10x10 cells and a layout height of 30 fills a, b and c
				// to 30. At d the column wraps: num becomes 20, num3 becomes 30 and flag is set. d
				// and e then fill 20. num2 is 20, flag replaces it with 30, and the result is
				// 20x30.
				for (int num6 = 0; num6 < text.Length; num6++)
				{
					string text5 = text.Substring(num6, 1);
					if (num4 + sizeF.Height > layoutArea.Height && num4 != 0f)
					{
						num += sizeF.Width;
						num3 = num4;
						num4 = 0f;
						flag = true;
						num6--;
					}
					else
					{
						num4 += sizeF.Height;
					}
				}
				if (num4 > num2)
				{
					num2 = num4;
				}
			}
			if (flag)
			{
				num2 = num3;
			}
			// Adding 0.5 before truncation rounds non-negative sizes half up.
			return new Size((int)(num + 0.5f), (int)(num2 + 0.5f));
		}

		/// <summary>
		/// Draws plain text with typographic formatting, in one of three ways. At 0 degrees it
		/// draws straight into the rectangle with the mapped alignments. At ±90 degrees it rotates
		/// about the rectangle's centre, rounded to whole units, and draws into a
		/// width/height-swapped box centred on the origin. At any other angle it measures the text
		/// on one line and draws it rotated into a box of exactly that size centred on the origin.
		/// Save/Restore keeps the rotation from leaking to later drawing.
		/// </summary>
		private static void DrawString(AbstractGraphics g, BaseShapeDrawing shape, RectangleF rect, string text, int rotation, Font font, Color fontColor, TextAlignmentType horizontalAlignment, TextAlignmentType verticalAlignment)
		{
			using StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
			using Brush brush = new SolidBrush(fontColor);
			stringFormat.Alignment = GetStringAlignment(horizontalAlignment);
			stringFormat.LineAlignment = GetStringAlignment(verticalAlignment);
			GraphicsState gs = null;
			// The case uses the absolute angle, but the rotation keeps its sign: a rotation of -90
			// turns the graphics by +90.
			switch (Math.Abs(rotation))
			{
			case 0:
				g.DrawString(text, font, brush, rect, stringFormat);
				break;
			case 90:
			{
				gs = g.Save();
				Point point = new Point((int)(rect.Left + rect.Width / 2f), (int)(rect.Top + rect.Height / 2f));
				g.TranslateTransform(point.X, point.Y);
				g.RotateTransform(-rotation);
				rect = new RectangleF((0f - rect.Height) / 2f, (0f - rect.Width) / 2f, rect.Height, rect.Width);
				g.DrawString(text, font, brush, rect, stringFormat);
				g.Restore(gs);
				break;
			}
			default:
			{
				gs = g.Save();
				// The rectangle's diagonal serves as the measuring width: a rectangle of 30x40
				// allows up to 50 units per line before wrapping would apply. NoWrap is set as
				// well, so the text stays on one line.
				double num = Math.Sqrt(Math.Pow(rect.Width, 2.0) + Math.Pow(rect.Height, 2.0));
				stringFormat.FormatFlags = StringFormatFlags.NoWrap;
				SizeF sizeF = g.MeasureString(text, font, (int)num, stringFormat);
				g.TranslateTransform(rect.Left + rect.Width / 2f, rect.Top + rect.Height / 2f);
				g.RotateTransform(-rotation);
				RectangleF layoutRectangle = new RectangleF((0f - sizeF.Width) / 2f, (0f - sizeF.Height) / 2f, sizeF.Width, sizeF.Height);
				g.DrawString(text, font, brush, layoutRectangle, stringFormat);
				g.Restore(gs);
				break;
			}
			}
		}

		/// <summary>
		/// Converts points to pixels at UnitHelper.DPI: at 96 DPI, 12pt gives 16 pixels.
		/// </summary>
		private static double CoventToPx(ShapeShape2003 shape, double pt)
		{
			return pt * (UnitHelper.DPI / 72.0);
		}

		/// <summary>
		/// Splits the text at each "\n" and measures every line with TTFont. A single line is drawn
		/// into the rectangle with sf. With several lines, each is drawn from the point given by
		/// the left and top margins, and lines wider than the shape are cut into chunks by
		/// SplitText, each chunk placed 16 pixels below the last. The gap before the next line is
		/// the previous line's measured height, or 20 before any height is known.
		/// </summary>
		private static void JavaDrawString(ShapeShape2003 shape, AbstractGraphics g, string text, Font font, Color fontColor, RectangleF rect, StringFormat sf)
		{
			ShapeTextAlignment textAlignment = shape.SourceShape.TextBody.TextAlignment;
			double num = (double)rect.Left + CoventToPx(shape, textAlignment.LeftMarginPt);
			double num2 = CoventToPx(shape, textAlignment.RightMarginPt);
			double num3 = (double)rect.Top + CoventToPx(shape, textAlignment.TopMarginPt);
			double num4 = CoventToPx(shape, textAlignment.BottomMarginPt);
			Regex regex = new Regex("\\n");
			string[] array = regex.Split(text);
			int num5 = array.Length;
			Size[] array2 = new Size[num5];
			int num6 = 0;
			int num7 = 0;
			int num8 = 20;
			for (int i = 0; i < num5; i++)
			{
				array2[i] = TTFont.GetTextSizePoint(font.Name, (float)font.Size, array[i], font.Style);
				if (num5 > 1)
				{
					num6 = array2[i].Width;
					if ((float)num6 > shape.Width)
					{
						ArrayList arrayList = SplitText(array[i], g, font, num6, shape);
						for (int j = 0; j < arrayList.Count; j++)
						{
							g.DrawString((string)arrayList[j], font, new SolidBrush(fontColor), (float)num, (float)num3 + (float)num7, sf);
							num7 += 16;
						}
					}
					else
					{
						g.DrawString(array[i], font, new SolidBrush(fontColor), (float)num, (float)num3 + (float)num7, sf);
					}
				}
				else
				{
					g.DrawString(array[i], font, new SolidBrush(fontColor), rect, sf);
				}
				num7 += num8;
				if (array2[i].Height > 0)
				{
					num8 = array2[i].Height;
				}
			}
		}

		/// <summary>
		/// Assumes every character is as wide as the first one, measured in the text body font,
		/// less 0.75. Each chunk holds the number of such characters that fit in the shape width,
		/// and at least 1. For example, a width of 100 and a first character of 10.75 give 10
		/// characters per chunk, so 25 characters become chunks of 10, 10 and 5. The text must not
		/// be empty, because its first character is read.
		/// </summary>
		private static ArrayList SplitText(string text, AbstractGraphics g, Font font, float textWidth, ShapeShape2003 shape)
		{
			ArrayList arrayList = new ArrayList();
			FontSettingCollection textBody = shape.SourceShape.TextBody;
			string text2 = text.Substring(0, 1);
			Size textSizePoint = TTFont.GetTextSizePoint(textBody.Font.Name, (float)textBody.Font.DoubleSize, text2, textBody.Font.GetFontStyle());
			float num = (float)textSizePoint.Width - 0.75f;
			int num2 = text.Length;
			int num3 = Math.Max(1, (int)(shape.Width / num));
			for (int i = 0; i < num2; i += num3)
			{
				if (num2 - i < num3)
				{
					num3 = num2 - i;
				}
				string value = text.Substring(i, num3);
				arrayList.Add(value);
			}
			return arrayList;
		}

		/// <summary>
		/// Center maps to Center, Left and Top to Near, and Right and Bottom to Far. Any other
		/// value falls back to Near.
		/// </summary>
		public static StringAlignment GetStringAlignment(TextAlignmentType alignment)
		{
			if (alignment == TextAlignmentType.Center)
			{
				return StringAlignment.Center;
			}
			if (alignment == TextAlignmentType.Left || alignment == TextAlignmentType.Top)
			{
				return StringAlignment.Near;
			}
			if (alignment == TextAlignmentType.Bottom || alignment == TextAlignmentType.Right)
			{
				return StringAlignment.Far;
			}
			return StringAlignment.Near;
		}

		/// <summary>
		/// Rounds toward positive infinity: 2.1 gives 3 and -2.1 gives -2.
		/// </summary>
		internal static int ToCeilingInt(double val)
		{
			return (int)Math.Ceiling(val);
		}

		/// <summary>
		/// Rounds toward negative infinity: 2.9 gives 2 and -2.1 gives -3.
		/// </summary>
		internal static int ToFloorInt(double val)
		{
			return (int)Math.Floor(val);
		}

		/// <summary>
		/// Adds 0.5 and truncates toward zero: 2.5 gives 3 and 2.4 gives 2, but -2.6 gives -2, so
		/// negative values are not rounded to the nearest integer.
		/// </summary>
		internal static int ToGeneralInt(double val)
		{
			return (int)(val + 0.5);
		}

		/// <summary>
		/// Measures the width of text tightly. It draws the right end of the string into a small
		/// white bitmap and scans from the right for the first column holding ink. Null or empty
		/// text returns zero width with the font height rounded up. Text that is only whitespace,
		/// or ends in whitespace, is measured by padding it with letters instead, because trailing
		/// blanks leave no ink to find.
		/// </summary>
		public static SizeF GetVeryExactTextSize(AbstractGraphics g, string text, Font font, SizeF layout)
		{
			int num = ToCeilingInt(g.GraphicsTools.Font_GetHeight(font));
			if (text == null || text.Length == 0)
			{
				return new SizeF(0f, num);
			}
			Regex regex = new Regex("^\\s{1,}$");
			if (regex.IsMatch(text) || regex.IsMatch(text.Substring(text.Length - 1)))
			{
				SizeF sizeF = g.MeasureString(text, font, new PointF(0f, 0f), new StringFormat(StringFormatFlags.MeasureTrailingSpaces));
				// A result taller than one and a half lines counts as multi-line and is returned
				// as GDI+ measured it.
				if (sizeF.Height > (float)num * 1.5f)
				{
					return sizeF;
				}
				// The text is wrapped in ten letters on each side, so its whitespace becomes
				// interior and is counted. Its width is the padded width less twice the width of
				// the padding alone. The padding has no trailing whitespace, so the recursive
				// calls take the bitmap path and do not recurse further.
				string text2 = "aaaaaaaaaa";
				string text3 = text2 + text + text2;
				// A layout of about 2^31 in each direction is effectively unbounded, so the padded
				// strings never wrap.
				SizeF layout2 = new SizeF(2.14748365E+09f, 2.14748365E+09f);
				SizeF veryExactTextSize = GetVeryExactTextSize(g, text2, font, layout2);
				SizeF veryExactTextSize2 = GetVeryExactTextSize(g, text3, font, layout2);
				// If the difference is not positive, a fifth of the font height is used as the
				// width.
				float num2 = ((!((double)veryExactTextSize2.Width - 2.0 * (double)veryExactTextSize.Width > 0.0)) ? ((float)num / 5f) : (veryExactTextSize2.Width - 2f * veryExactTextSize.Width));
				return new SizeF(num2, sizeF.Height);
			}
			StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
			stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
			SizeF sizeF2 = g.MeasureString(text, font, layout, stringFormat);
			bool flag = false;
			// Single-line text gets a "|" appended and the layout is widened by one line height
			// for it. flag then selects the scan that reads only the middle row of the bitmap.
			if (sizeF2.Height < (float)num * 1.5f)
			{
				text += "|";
				layout.Width += num;
				sizeF2 = g.MeasureString(text, font, layout, stringFormat);
				flag = true;
			}
			int num3 = ToCeilingInt(sizeF2.Height);
			// A measurement with no height, or less than one unit of width, is returned as it is,
			// since a bitmap could not be made from it.
			if (num3 < 1 || sizeF2.Width < 1f)
			{
				return sizeF2;
			}
			// The bitmap covers only the last tenth of the measured width, and at least 10 pixels.
			// The text is drawn shifted left so that its right end falls inside it. For example, a
			// measured width of 240 gives a 24-pixel bitmap, with the text starting at x = 24 -
			// 240 = -216.
			int num4 = (int)((double)sizeF2.Width * 0.1);
			if (num4 < 10)
			{
				num4 = 10;
			}
			using Bitmap image = new Bitmap(num4, num3);
			using Graphics graphics = Graphics.FromImage(image);
			float num5 = ToCeilingInt(sizeF2.Width);
			if (!flag)
			{
				graphics.Clear(Color.White);
				RectangleF layoutRectangle = new RectangleF(num4 - num5, 0f, num5, num3);
				graphics.DrawString(text, font, Brushes.Black, layoutRectangle, stringFormat);
				// Moves from the right column toward the left, taking one off the width for each
				// column. A column stops the scan when any row is not pure white, and the +1 gives
				// that column back. For example, a ceiling width of 240 with three blank columns
				// on the right gives 240 - 4 + 1 = 237.
				for (int num6 = num4 - 1; num6 >= 0; num6--)
				{
					num5 -= 1f;
					int i;
					for (i = 0; i < num3 && image.GetPixel(num6, i).R == byte.MaxValue; i++)
					{
					}
					if (i < num3)
					{
						num5 += 1f;
						break;
					}
				}
			}
			else
			{
				graphics.Clear(Color.White);
				graphics.DrawString(text, font, Brushes.Black, num4 - num5, 0f, stringFormat);
				// Only the row at half the font height is tested. The loop stops at the first
				// non-white pixel from the right, with that column already taken off and not added
				// back.
				for (int num7 = num4 - 1; num7 >= 0; num7--)
				{
					num5 -= 1f;
					if (image.GetPixel(num7, num / 2).R != byte.MaxValue)
					{
						break;
					}
				}
			}
			if (image != null)
			{
				image.Dispose();
			}
			if (graphics != null)
			{
				graphics.Dispose();
			}
			// The width can go below zero only when the whole bitmap was scanned without finding
			// ink and the text is narrower than the 10-pixel minimum. The GDI+ width is used
			// instead.
			if (num5 < 0f)
			{
				num5 = sizeF2.Width;
			}
			return new SizeF(num5, num3);
		}

		/// <summary>
		/// A quarter of the font size: a size of 12 gives 3.
		/// </summary>
		internal static float GetTextOffSetWidth(float fontSize)
		{
			return (float)((double)fontSize / 4.0);
		}

		/// <summary>
		/// Computes the bounds of a line shape with its arrowheads. It starts with the four corners
		/// of the shape box. It then adds points on both sides of the line where each head sits,
		/// plus extra points for diamond and oval heads. Shapes that are rotated and not in a group
		/// have all points turned about the box centre. The result is the smallest rectangle around
		/// the points.
		/// </summary>
		internal static RectangleF GetLineActualRange(ShapeShape2003 shape)
		{
			ShapeLineFormat line = shape.Line;
			ArrayList arrayList = new ArrayList();
			arrayList.Add(new PointF(shape.X, shape.Y));
			arrayList.Add(new PointF(shape.X, shape.OriginalRect.Bottom));
			arrayList.Add(new PointF(shape.OriginalRect.Right, shape.Y));
			arrayList.Add(new PointF(shape.OriginalRect.Right, shape.OriginalRect.Bottom));
			PointF[] points = new PointF[2];
			if (!line.IsNoLine)
			{
				// Head sizes are multiples of the weight, raised to at least 3. Medium length and
				// width use 3x, Narrow length and Short width use 2x, and Wide length and Long
				// width use 5x; any other value gives 0. Open arrows add 2x to both. For example,
				// a weight of 2 is raised to 3, Medium/Medium gives 9 and 9, and an open head
				// gives 15 and 15.
				float num = line.Weight;
				float num2 = 0f;
				float num3 = 0f;
				if (num < 3f)
				{
					num = 3f;
				}
				switch (line.BeginheadLength)
				{
				case ArrowheadLengthType.Medium:
					num3 = 3f * num;
					break;
				case ArrowheadLengthType.Narrow:
					num3 = 2f * num;
					break;
				case ArrowheadLengthType.Wide:
					num3 = 5f * num;
					break;
				}
				switch (line.BeginheadWidth)
				{
				case ArrowheadWidthType.Medium:
					num2 = 3f * num;
					break;
				case ArrowheadWidthType.Short:
					num2 = 2f * num;
					break;
				case ArrowheadWidthType.Long:
					num2 = 5f * num;
					break;
				}
				if (line.BeginheadStyle == ArrowheadStyleType.ArrowOpen)
				{
					num2 += 2f * num;
					num3 += 2f * num;
				}
				// Splits the head length into x and y parts along the box diagonal. This is done
				// only for Arrow, Open and Stealth heads. For example, a 30x40 shape with a head
				// length of 10 has a diagonal of 50, giving 6 across and 8 down.
				double num4 = Math.Sqrt(Math.Pow(shape.Width, 2.0) + Math.Pow(shape.Height, 2.0));
				double num5 = 0.0;
				double num6 = 0.0;
				switch (line.BeginheadStyle)
				{
				case ArrowheadStyleType.Arrow:
				case ArrowheadStyleType.ArrowOpen:
				case ArrowheadStyleType.ArrowStealth:
					num5 = (double)shape.Width * (double)num3 / num4;
					num6 = (double)shape.Height * (double)num3 / num4;
					break;
				}
				double num7 = 0.0;
				double num8 = 0.0;
				// The head's base point is moved in from the begin corner. LineDrawType 1 and 2
				// begin on the left, 3 and 4 on the right; 1 and 4 begin at the top, 2 and 3 at
				// the bottom.
				double num9 = ((shape.LineDrawType == 1 || shape.LineDrawType == 2) ? ((double)shape.X + num5) : ((double)shape.OriginalRect.Right - num5));
				double num10 = ((shape.LineDrawType == 1 || shape.LineDrawType == 4) ? ((double)shape.Y + num6) : ((double)shape.OriginalRect.Bottom - num6));
				double num11;
				double num12;
				double num13;
				double num14;
				// The begin corner (num11,num12) and the opposite corner (num13,num14) fix the
				// line's direction, which GetArrowTopPoint uses to find the perpendicular.
				switch (shape.LineDrawType)
				{
				case 1:
					num11 = shape.OriginalRect.X;
					num12 = shape.OriginalRect.Y;
					num13 = shape.OriginalRect.Right;
					num14 = shape.OriginalRect.Bottom;
					break;
				case 2:
					num11 = shape.OriginalRect.X;
					num12 = shape.OriginalRect.Bottom;
					num13 = shape.OriginalRect.Right;
					num14 = shape.OriginalRect.Y;
					break;
				case 3:
					num11 = shape.OriginalRect.Right;
					num12 = shape.OriginalRect.Bottom;
					num13 = shape.OriginalRect.X;
					num14 = shape.OriginalRect.Y;
					break;
				case 4:
					num11 = shape.OriginalRect.Right;
					num12 = shape.OriginalRect.Y;
					num13 = shape.OriginalRect.X;
					num14 = shape.OriginalRect.Bottom;
					break;
				default:
					num11 = shape.OriginalRect.X;
					num12 = shape.OriginalRect.Y;
					num13 = shape.OriginalRect.Right;
					num14 = shape.OriginalRect.Bottom;
					break;
				}
				double num15 = num2;
				// With a head, this gives two points half the head width either side of the line
				// at the head's base. Without one, it gives two points half the line weight either
				// side of the begin corner itself.
				PointF[] array = ((line.BeginheadStyle != 0) ? GetArrowTopPoint(num11, num12, num9, num10, num15, num13, num14) : GetArrowTopPoint(num11, num12, num11, num12, line.Weight, num13, num14));
				arrayList.AddRange(array);
				// Diamond and oval heads stick out past the end of the line, so a point half the
				// head length beyond the begin corner, along the line, is added.
				switch (line.BeginheadStyle)
				{
				case ArrowheadStyleType.ArrowDiamond:
				{
					double num17 = num3 / 2f;
					num5 = (double)shape.Width * num17 / num4;
					num6 = (double)shape.Height * num17 / num4;
					double value3 = ((shape.LineDrawType == 1 || shape.LineDrawType == 2) ? ((double)shape.X - num5) : ((double)shape.OriginalRect.Right + num5));
					double value4 = ((shape.LineDrawType == 1 || shape.LineDrawType == 4) ? ((double)shape.Y - num6) : ((double)shape.OriginalRect.Bottom + num6));
					arrayList.Add(new PointF((float)value3, (float)value4));
					break;
				}
				case ArrowheadStyleType.ArrowOval:
				{
					double num16 = num3 / 2f;
					num5 = (double)shape.Width * num16 / num4;
					num6 = (double)shape.Height * num16 / num4;
					double value = ((shape.LineDrawType == 1 || shape.LineDrawType == 2) ? ((double)shape.X - num5) : ((double)shape.OriginalRect.Right + num5));
					double value2 = ((shape.LineDrawType == 1 || shape.LineDrawType == 4) ? ((double)shape.Y - num6) : ((double)shape.OriginalRect.Bottom + num6));
					arrayList.Add(new PointF((float)value, (float)value2));
					break;
				}
				}
				float num18 = 0f;
				float num19 = 0f;
				// The end head uses the same size tables. Its corner is the opposite one:
				// LineDrawType 3 and 4 end on the left, and 2 and 3 end at the top.
				switch (line.EndheadLength)
				{
				case ArrowheadLengthType.Medium:
					num19 = 3f * num;
					break;
				case ArrowheadLengthType.Narrow:
					num19 = 2f * num;
					break;
				case ArrowheadLengthType.Wide:
					num19 = 5f * num;
					break;
				}
				switch (line.EndheadWidth)
				{
				case ArrowheadWidthType.Medium:
					num18 = 3f * num;
					break;
				case ArrowheadWidthType.Short:
					num18 = 2f * num;
					break;
				case ArrowheadWidthType.Long:
					num18 = 5f * num;
					break;
				}
				if (line.EndheadStyle == ArrowheadStyleType.ArrowOpen)
				{
					num18 += 2f * num;
					num19 += 2f * num;
				}
				double num20 = Math.Sqrt(Math.Pow(shape.Width, 2.0) + Math.Pow(shape.Height, 2.0));
				double num21 = 0.0;
				double num22 = 0.0;
				switch (line.EndheadStyle)
				{
				case ArrowheadStyleType.Arrow:
				case ArrowheadStyleType.ArrowOpen:
				case ArrowheadStyleType.ArrowStealth:
					num21 = (double)shape.Width * (double)num19 / num20;
					num22 = (double)shape.Height * (double)num19 / num20;
					break;
				}
				double num23 = ((shape.LineDrawType == 3 || shape.LineDrawType == 4) ? ((double)shape.X + num21) : ((double)shape.OriginalRect.Right - num21));
				double num24 = ((shape.LineDrawType == 3 || shape.LineDrawType == 2) ? ((double)shape.Y + num22) : ((double)shape.OriginalRect.Bottom - num22));
				double num25;
				double num26;
				double num27;
				double num28;
				switch (shape.LineDrawType)
				{
				case 3:
					num25 = shape.X;
					num26 = shape.Y;
					num27 = shape.OriginalRect.Right;
					num28 = shape.OriginalRect.Bottom;
					break;
				case 4:
					num25 = shape.X;
					num26 = shape.OriginalRect.Bottom;
					num27 = shape.OriginalRect.Right;
					num28 = shape.Y;
					break;
				case 1:
					num25 = shape.OriginalRect.Right;
					num26 = shape.OriginalRect.Bottom;
					num27 = shape.X;
					num28 = shape.Y;
					break;
				case 2:
					num25 = shape.OriginalRect.Right;
					num26 = shape.Y;
					num27 = shape.X;
					num28 = shape.OriginalRect.Bottom;
					break;
				default:
					num25 = shape.X;
					num26 = shape.Y;
					num27 = shape.OriginalRect.Right;
					num28 = shape.OriginalRect.Bottom;
					break;
				}
				double num29 = num18;
				PointF[] array2 = GetArrowTopPoint(num25, num26, num23, num24, num29, num27, num28);
				array2 = ((line.EndheadStyle != 0) ? GetArrowTopPoint(num25, num26, num23, num24, num29, num27, num28) : GetArrowTopPoint(num25, num26, num25, num26, line.Weight, num27, num28));
				arrayList.AddRange(array2);
				switch (line.EndheadStyle)
				{
				case ArrowheadStyleType.ArrowDiamond:
				{
					double num31 = num19 / 2f;
					num21 = (double)shape.Width * num31 / num20;
					num22 = (double)shape.Height * num31 / num20;
					double value7 = ((shape.LineDrawType == 3 || shape.LineDrawType == 4) ? ((double)shape.X - num21) : ((double)shape.OriginalRect.Right + num21));
					double value8 = ((shape.LineDrawType == 3 || shape.LineDrawType == 2) ? ((double)shape.Y - num22) : ((double)shape.OriginalRect.Bottom + num22));
					arrayList.Add(new PointF((float)value7, (float)value8));
					break;
				}
				case ArrowheadStyleType.ArrowOval:
				{
					double num30 = num19 / 2f;
					num21 = (double)shape.Width * num30 / num20;
					num22 = (double)shape.Height * num30 / num20;
					double value5 = ((shape.LineDrawType == 3 || shape.LineDrawType == 4) ? ((double)shape.X - num21) : ((double)shape.OriginalRect.Right + num21));
					double value6 = ((shape.LineDrawType == 3 || shape.LineDrawType == 2) ? ((double)shape.Y - num22) : ((double)shape.OriginalRect.Bottom + num22));
					arrayList.Add(new PointF((float)value5, (float)value6));
					// An oval end head also adds four points around the end corner: half its
					// length to the left and right, and half its width above and below.
					arrayList.Add(new PointF((float)(num25 - (double)(num19 / 2f)), (float)num26));
					arrayList.Add(new PointF((float)(num25 + (double)(num19 / 2f)), (float)num26));
					arrayList.Add(new PointF((float)num25, (float)(num26 - (double)(num18 / 2f))));
					arrayList.Add(new PointF((float)num25, (float)(num26 + (double)(num18 / 2f))));
					break;
				}
				}
			}
			PointF[] array3 = ArrayListToArray(arrayList);
			// Points of grouped shapes are left unturned. Any other rotated shape has its points
			// rotated about the centre of OriginalRect.
			if (!shape.IsInGroup && shape.Rotation != 0)
			{
				Matrix matrix = new Matrix();
				PointF center = new PointF(shape.OriginalRect.X + shape.OriginalRect.Width / 2f, shape.OriginalRect.Y + shape.OriginalRect.Height / 2f);
				matrix.RotateAt((float)shape.Rotation, center);
				matrix.TransformPoints(array3);
			}
			return GetRectFromPoints(array3);
		}

		/// <summary>
		/// Returns the two points at distance d/2 from (x2,y2) on the line through it perpendicular
		/// to the line from (x1,y1) to (x3,y3). A horizontal line gives points offset vertically,
		/// and a vertical line gives points offset horizontally. In any other case the
		/// perpendicular y = m⊥·x + c is intersected with a circle of radius d/2 by solving a
		/// quadratic. For example, a line from (0,0) to (10,10), point (5,5) and d = 2 give about
		/// (4.293,5.707) and (5.707,4.293).
		/// </summary>
		private static PointF[] GetArrowTopPoint(double x1, double y1, double x2, double y2, double d, double x3, double y3)
		{
			if (y3 == y1)
			{
				return new PointF[2]
				{
					new PointF((float)x2, (float)(y2 - d / 2.0)),
					new PointF((float)x2, (float)(y2 + d / 2.0))
				};
			}
			if (x3 == x1)
			{
				return new PointF[2]
				{
					new PointF((float)(x2 - d / 2.0), (float)y2),
					new PointF((float)(x2 + d / 2.0), (float)y2)
				};
			}
			double num = (y3 - y1) / (x3 - x1);
			double num2 = -1.0 / num;
			double num3 = y2 - num2 * x2;
			double num4 = 1.0 + num2 * num2;
			double num5 = 2.0 * num2 * num3 - 2.0 * x2 - 2.0 * y2 * num2;
			double num6 = x2 * x2 + y2 * y2 + num3 * num3 - d / 2.0 * (d / 2.0) - 2.0 * y2 * num3;
			double num7 = (0.0 - num5 - Math.Sqrt(num5 * num5 - 4.0 * num4 * num6)) / (2.0 * num4);
			double num8 = (0.0 - num5 + Math.Sqrt(num5 * num5 - 4.0 * num4 * num6)) / (2.0 * num4);
			double num9 = num2 * num7 + num3;
			double num10 = num2 * num8 + num3;
			return new PointF[2]
			{
				new PointF((float)num7, (float)num9),
				new PointF((float)num8, (float)num10)
			};
		}

		/// <summary>
		/// Takes the minimum and maximum of the points. After the first point, any point equal to
		/// (0,0) is skipped. Width and height are rounded up after taking off 1e-5, so a span of
		/// 5.0 stays 5 while 5.1 becomes 6. A zero span becomes 1, so an empty array gives
		/// (0,0,1,1).
		/// </summary>
		internal static RectangleF GetRectFromPoints(PointF[] points)
		{
			float num = 0f;
			float num2 = 0f;
			float num3 = 0f;
			float num4 = 0f;
			if (points.Length != 0)
			{
				num = points[0].X;
				num2 = points[0].X;
				num3 = points[0].Y;
				num4 = points[0].Y;
			}
			for (int i = 1; i < points.Length; i++)
			{
				PointF pointF = points[i];
				if (!(pointF == PointF.Empty))
				{
					if (pointF.X < num)
					{
						num = pointF.X;
					}
					if (pointF.X > num2)
					{
						num2 = pointF.X;
					}
					if (pointF.Y < num3)
					{
						num3 = pointF.Y;
					}
					if (pointF.Y > num4)
					{
						num4 = pointF.Y;
					}
				}
			}
			float num5 = num;
			float num6 = num3;
			float num7 = (float)Math.Ceiling(num2 - num5 - 1E-05f);
			if (num7 == 0f)
			{
				num7 = 1f;
			}
			float num8 = (float)Math.Ceiling(num4 - num6 - 1E-05f);
			if (num8 == 0f)
			{
				num8 = 1f;
			}
			return new RectangleF(num5, num6, num7, num8);
		}

		/// <summary>
		/// Removes null entries from the caller's list in place and then unboxes the rest. Any
		/// entry that is not a PointF throws InvalidCastException.
		/// </summary>
		internal static PointF[] ArrayListToArray(ArrayList list)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i] == null)
				{
					list.RemoveAt(i);
					i--;
				}
			}
			PointF[] array = new PointF[list.Count];
			for (int j = 0; j < list.Count; j++)
			{
				array[j] = (PointF)list[j];
			}
			return array;
		}

		/// <summary>
		/// Sets the shape's StartPoint and EndPoint on the corners of ActualRect, moved inward. An
		/// end without a head moves in by half the weight, split by the sine and cosine of the
		/// angle atan(height/width). An end with a head moves in along the diagonal by the weight,
		/// or by √2 times the weight for an oval head. A line marked as no-line leaves both points
		/// unchanged.
		/// </summary>
		internal static void SetLineTopPoints(ShapeShape2003 shape)
		{
			ShapeLineFormat line = shape.Line;
			if (line.IsNoLine)
			{
				return;
			}
			float num = (float)line.Weight;
			double num2 = Math.Atan((double)shape.ActualRect.Height / (double)shape.ActualRect.Width);
			double num3 = Math.Sqrt(Math.Pow(shape.ActualRect.Width, 2.0) + Math.Pow(shape.ActualRect.Height, 2.0));
			double num4 = (double)(num / 2f) * Math.Sin(num2);
			double num5 = (double)(num / 2f) * Math.Cos(num2);
			double value;
			double num6;
			double num7 = 0.0;
			switch (line.BeginheadStyle)
			{
			case ArrowheadStyleType.Arrow:
			case ArrowheadStyleType.ArrowStealth:
			case ArrowheadStyleType.ArrowOpen:
				num7 = num;
				break;
			case ArrowheadStyleType.ArrowDiamond:
				num7 = num;
				break;
			case ArrowheadStyleType.ArrowOval:
				num7 = Math.Sqrt(2.0) * (double)num;
				break;
			case ArrowheadStyleType.None:
				num7 = 0.0;
				break;
			}
			// For example, a 30x40 ActualRect with weight 2 and an Arrow at the start has a
			// diagonal of 50, so the start moves in 1.2 across and 1.6 down.
			double num8 = (double)shape.ActualRect.Width * num7 / num3;
			double num9 = (double)shape.ActualRect.Height * num7 / num3;
			double value2;
			double value3;
			if (shape.LineDrawType == 1 || shape.LineDrawType == 2)
			{
				value = (double)shape.ActualRect.X + num4;
				value2 = (double)shape.ActualRect.X + num8;
			}
			else
			{
				value = (double)shape.ActualRect.Right - num4;
				value2 = (double)shape.ActualRect.Right - num8;
			}
			if (shape.LineDrawType == 1 || shape.LineDrawType == 4)
			{
				num6 = (double)shape.ActualRect.Y + num5;
				value3 = (double)shape.ActualRect.Y + num9;
			}
			else
			{
				num6 = (double)shape.ActualRect.Bottom - num5;
				value3 = (double)shape.ActualRect.Bottom - num9;
			}
			if (line.BeginheadStyle == ArrowheadStyleType.None)
			{
				shape.StartPoint = new PointF((float)value, (float)num6);
			}
			else
			{
				shape.StartPoint = new PointF((float)value2, (float)value3);
			}
			double num10 = 0.0;
			switch (line.EndheadStyle)
			{
			case ArrowheadStyleType.Arrow:
			case ArrowheadStyleType.ArrowStealth:
			case ArrowheadStyleType.ArrowOpen:
				num10 = num;
				break;
			case ArrowheadStyleType.ArrowDiamond:
				num10 = num;
				break;
			case ArrowheadStyleType.ArrowOval:
				num10 = Math.Sqrt(2.0) * (double)num;
				break;
			case ArrowheadStyleType.None:
				num10 = 0.0;
				break;
			}
			double num11 = (double)shape.ActualRect.Width * num10 / num3;
			double num12 = (double)shape.ActualRect.Height * num10 / num3;
			double value4;
			double value5;
			double value6;
			double value7;
			if (shape.LineDrawType == 3 || shape.LineDrawType == 4)
			{
				value6 = (double)shape.ActualRect.X + num4;
				value4 = (double)shape.ActualRect.X + num11;
			}
			else
			{
				value6 = (double)shape.ActualRect.Right - num4;
				value4 = (double)shape.ActualRect.Right - num11;
			}
			if (shape.LineDrawType == 3 || shape.LineDrawType == 2)
			{
				value5 = (double)shape.ActualRect.Y + num5;
				value7 = (double)shape.ActualRect.Y + num12;
			}
			else
			{
				value5 = (double)shape.ActualRect.Bottom - num5;
				value7 = (double)shape.ActualRect.Bottom - num12;
			}
			if (line.EndheadStyle == ArrowheadStyleType.None)
			{
				shape.EndPoint = new PointF((float)value6, (float)value5);
			}
			else
			{
				shape.EndPoint = new PointF((float)value4, (float)value7);
			}
		}

		/// <summary>
		/// Bounds for a rectangular callout. Adjust values with IDs 327 and 328 give the pointer's
		/// x and y as fractions of 21600 of the width and height. With no adjust values, 1111 and
		/// 26041 are used: 1111/21600 ≈ 0.0514 and 26041/21600 ≈ 1.2056. If adjust values exist but
		/// those IDs are missing, the same defaults apply.
		/// </summary>
		internal static RectangleF GetRectangularCallout(ShapeShape2003 shape, bool isForPdf)
		{
			float num = 0f;
			float num2 = 0f;
			float num3 = 1111f;
			float num4 = 26041f;
			ArrayList adjustValues = shape.Geometry.AdjustValues;
			if (adjustValues.Count > 0)
			{
				foreach (AgdShape item in adjustValues)
				{
					if (item.ID == 327)
					{
						num3 = Convert.ToSingle(item.Value);
					}
					if (item.ID == 328)
					{
						num4 = Convert.ToSingle(item.Value);
					}
				}
				num = Math.Abs(shape.Width * (num3 / 21600f));
				num2 = Math.Abs(shape.Height * (num4 / 21600f));
			}
			else
			{
				num3 = 1111f;
				num4 = 26041f;
				num = Math.Abs(shape.Width * 0.051435184f);
				num2 = Math.Abs(shape.Height * 1.2056018f);
			}
			RectangleF result = default(RectangleF);
			// A positive pointer offset stretches a side only when it lies beyond the box. A
			// negative offset adds its size, plus one, to the box. For example, a 100x50 shape
			// with the defaults gives offsets of 5.14 and 60.28, so the result is 100 wide and
			// 60.28 tall.
			if (num3 > 0f && num4 > 0f)
			{
				if (num > shape.Width && num2 > shape.Height)
				{
					result = new RectangleF(shape.X, shape.Y, num, num2);
				}
				else if (num > shape.Width && num2 < shape.Height)
				{
					result = new RectangleF(shape.X, shape.Y, num, shape.OriginalRect.Height);
				}
				else if (num < shape.Width && num2 > shape.Height)
				{
					result = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width, num2);
				}
				else if (num < shape.Width && num2 < shape.Height)
				{
					result = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width, shape.OriginalRect.Height);
				}
			}
			else if (num3 < 0f && num4 > 0f)
			{
				result = ((!(num2 > shape.Height)) ? new RectangleF(shape.X, shape.Y, num + shape.OriginalRect.Width + 1f, shape.OriginalRect.Height) : new RectangleF(shape.X, shape.Y, num + shape.OriginalRect.Width + 1f, num2));
			}
			else if (num3 < 0f && num4 < 0f)
			{
				result = new RectangleF(shape.X, shape.Y, num + shape.OriginalRect.Width + 1f, num2 + shape.OriginalRect.Height);
			}
			else
			{
				result = ((!(num > shape.Width)) ? new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width, num2 + shape.OriginalRect.Height + 1f) : new RectangleF(shape.X, shape.Y, num, num2 + shape.OriginalRect.Height + 1f));
			}
			// For PDF output, a negative offset also moves the origin back by the offset's size,
			// so the rectangle covers the pointer on that side.
			if (isForPdf && num3 < 0f)
			{
				result.X -= num;
			}
			if (isForPdf && num4 < 0f)
			{
				result.Y -= num2;
			}
			// Inflate grows each side by the line weight, so width and height each grow by twice
			// the weight.
			result.Inflate(shape.Line.Weight, shape.Line.Weight);
			return result;
		}

		/// <summary>
		/// Adds lightness, truncated to an integer, to each of R, G and B, limits the result to
		/// 0–255, multiplies by depth and truncates. Alpha is kept. For example, R 200 with
		/// lightness 80.7 becomes 280, is limited to 255, and with depth 0.8 gives 204. A depth
		/// above 1 can push a channel past 255, which makes Color.FromArgb throw.
		/// </summary>
		private static Color GetFillColor(ShapeFill fill, float depth, float lightness)
		{
			Color fillColor = fill.FillColor;
			float num = fillColor.A;
			float num2 = (float)(fillColor.R + (int)lightness);
			num2 = (float)(((double)Math.Max(0f, Math.Min(num2, 255f)) * (double)depth));
			float num3 = (float)(fillColor.G + (int)lightness);
			num3 = (float)(((double)Math.Max(0f, Math.Min(num3, 255f)) * (double)depth));
			float num4 = (float)(fillColor.B + (int)lightness);
			num4 = (float)(((double)Math.Max(0f, Math.Min(num4, 255f)) * (double)depth));
			return Color.FromArgb((int)num, (int)num2, (int)num3, (int)num4);
		}

		/// <summary>
		/// Works out the cap's width and length, which GDI+ scales by the pen width, and then
		/// builds the cap for the style. A weight of zero or less reads per-style tables in which
		/// open heads are larger. A positive weight uses width 3 for Medium, 2 for Short and 5
		/// otherwise, and length 3 for Medium or Narrow and 5 otherwise.
		/// </summary>
		private static void GetCustomCap(GarmenixPen pen, ArrowheadStyleType headStyle, ArrowheadWidthType headWidth, ArrowheadLengthType headLength, bool isStart, ShapeLineFormat line)
		{
			float num = 0f;
			float num2 = 0f;
			if (line.Weight <= 0f)
			{
				switch (headWidth)
				{
				default:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
						num = 4f;
						break;
					case ArrowheadStyleType.ArrowStealth:
						num = 4f;
						break;
					case ArrowheadStyleType.ArrowDiamond:
						num = 4f;
						break;
					case ArrowheadStyleType.ArrowOval:
						num = 4f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						num = 8f;
						break;
					}
					break;
				case ArrowheadWidthType.Medium:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
						num = 4f;
						break;
					case ArrowheadStyleType.ArrowStealth:
						num = 4f;
						break;
					case ArrowheadStyleType.ArrowDiamond:
						num = 4f;
						break;
					case ArrowheadStyleType.ArrowOval:
						num = 4f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						num = 8f;
						break;
					}
					break;
				case ArrowheadWidthType.Short:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
						num = 4f;
						break;
					case ArrowheadStyleType.ArrowStealth:
						num = 4f;
						break;
					case ArrowheadStyleType.ArrowDiamond:
						num = 4f;
						break;
					case ArrowheadStyleType.ArrowOval:
						num = 4f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						num = 8f;
						break;
					}
					break;
				}
				switch (headLength)
				{
				default:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
						num2 = 6f;
						break;
					case ArrowheadStyleType.ArrowStealth:
						num2 = 6f;
						break;
					case ArrowheadStyleType.ArrowDiamond:
						num2 = 6f;
						break;
					case ArrowheadStyleType.ArrowOval:
						num2 = 6f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						num2 = 10f;
						break;
					}
					break;
				case ArrowheadLengthType.Medium:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
						num2 = 6f;
						break;
					case ArrowheadStyleType.ArrowStealth:
						num2 = 4f;
						break;
					case ArrowheadStyleType.ArrowDiamond:
						num2 = 4f;
						break;
					case ArrowheadStyleType.ArrowOval:
						num2 = 4f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						num2 = 10f;
						break;
					}
					break;
				case ArrowheadLengthType.Narrow:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
						num2 = 4f;
						break;
					case ArrowheadStyleType.ArrowStealth:
						num2 = 4f;
						break;
					case ArrowheadStyleType.ArrowDiamond:
						num2 = 4f;
						break;
					case ArrowheadStyleType.ArrowOval:
						num2 = 4f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						num2 = 8f;
						break;
					}
					break;
				}
			}
			else
			{
				switch (headWidth)
				{
				case ArrowheadWidthType.Medium:
					num = 3f;
					break;
				case ArrowheadWidthType.Short:
					num = 2f;
					break;
				default:
					num = 5f;
					break;
				}
				switch (headLength)
				{
				case ArrowheadLengthType.Medium:
					num2 = 3f;
					break;
				case ArrowheadLengthType.Narrow:
					num2 = 3f;
					break;
				default:
					num2 = 5f;
					break;
				}
			}
			switch (headStyle)
			{
			case ArrowheadStyleType.None:
				break;
			case ArrowheadStyleType.Arrow:
			{
				AdjustableArrowCap adjustableArrowCap = new AdjustableArrowCap(num, num2);
				if (isStart)
				{
					pen.CustomStartCap = adjustableArrowCap;
				}
				else
				{
					pen.CustomEndCap = adjustableArrowCap;
				}
				break;
			}
			case ArrowheadStyleType.ArrowDiamond:
			{
				// The diamond is a filled polygon centred on the line end, spanning ±width/2
				// across and ±length/2 along the line.
				GraphicsPath graphicsPath = new GraphicsPath();
				PointF[] points = new PointF[4]
				{
					new PointF((0f - num) / 2f, 0f),
					new PointF(0f, (0f - num2) / 2f),
					new PointF(num / 2f, 0f),
					new PointF(0f, num2 / 2f)
				};
				graphicsPath.AddPolygon(points);
				CustomLineCap customLineCap = new GarmenixCustomLineCap(graphicsPath, null);
				if (isStart)
				{
					pen.CustomStartCap = customLineCap;
				}
				else
				{
					pen.CustomEndCap = customLineCap;
				}
				break;
			}
			case ArrowheadStyleType.ArrowOpen:
			{
				// The open arrow is a stroke-only cap: two lines from (±width/2, -length) meeting
				// at the line end, each side enlarged by half a unit, with a flat base and round
				// joins and ends.
				num += 0.5f;
				num2 += 0.5f;
				GraphicsPath graphicsPath = new GraphicsPath();
				graphicsPath.AddLine(new PointF(num / 2f, 0f - num2), new PointF(0f, 0f));
				graphicsPath.StartFigure();
				graphicsPath.AddLine(new PointF((0f - num) / 2f, 0f - num2), new PointF(0f, 0f));
				CustomLineCap customLineCap = new GarmenixCustomLineCap(null, graphicsPath);
				customLineCap.BaseCap = LineCap.Flat;
				customLineCap.StrokeJoin = LineJoin.Round;
				customLineCap.SetStrokeCaps(LineCap.Round, LineCap.Round);
				if (isStart)
				{
					pen.CustomStartCap = customLineCap;
				}
				else
				{
					pen.CustomEndCap = customLineCap;
				}
				break;
			}
			case ArrowheadStyleType.ArrowOval:
			{
				GraphicsPath graphicsPath = new GraphicsPath();
				// The oval is a filled ellipse of width by length, centred on the line end.
				RectangleF rect = new RectangleF((0f - num) / 2f, (0f - num2) / 2f, num, num2);
				graphicsPath.AddEllipse(rect);
				CustomLineCap customLineCap = new GarmenixCustomLineCap(graphicsPath, null);
				if (isStart)
				{
					pen.CustomStartCap = customLineCap;
				}
				else
				{
					pen.CustomEndCap = customLineCap;
				}
				break;
			}
			case ArrowheadStyleType.ArrowStealth:
			{
				AdjustableArrowCap adjustableArrowCap = new AdjustableArrowCap(num, num2);
				// A MiddleInset of 0.9 cuts a deep notch into the back of the filled arrow, giving
				// the stealth shape.
				adjustableArrowCap.MiddleInset = 0.9f;
				if (isStart)
				{
					pen.CustomStartCap = adjustableArrowCap;
				}
				else
				{
					pen.CustomEndCap = adjustableArrowCap;
				}
				break;
			}
			}
		}

		/// <summary>
		/// Pads the box of a thin line to cover its heads. Only one style sets the padding: the end
		/// style if it is set, otherwise the begin style, and Arrow if neither is set. Only weights
		/// of 1 or less get a computed rectangle; heavier lines return an empty default rectangle.
		/// Having heads at both ends doubles the padding in the branches that check for it.
		/// </summary>
		internal static RectangleF GetLineActualRange2003(ShapeShape2003 shape)
		{
			RectangleF result = default(RectangleF);
			bool flag = false;
			bool flag2 = false;
			ArrowheadStyleType arrowheadStyleType = ArrowheadStyleType.Arrow;
			if (shape.Line.BeginheadStyle != 0)
			{
				arrowheadStyleType = shape.Line.BeginheadStyle;
				flag = true;
			}
			if (shape.Line.EndheadStyle != 0)
			{
				arrowheadStyleType = shape.Line.EndheadStyle;
				flag2 = true;
			}
			switch (arrowheadStyleType)
			{
			case ArrowheadStyleType.Arrow:
				if (shape.Line.Weight <= 1f)
				{
					// A line no taller than its weight gets a height of 9 times the weight, and
					// its width grows by half the weight plus one. For example, weight 1 and a
					// 100x0 line give 101.5x9.
					if (shape.OriginalRect.Height <= shape.Line.Weight)
					{
						float num = 9f * shape.Line.Weight;
						result = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + shape.Line.Weight / 2f + 1f, num);
					}
					else if (shape.OriginalRect.Width <= shape.Line.Weight)
					{
						float num2 = 9f * shape.Line.Weight;
						result = new RectangleF(shape.X, shape.Y, num2, shape.OriginalRect.Height);
					}
					else if (shape.Width > shape.Height)
					{
						result = ((!flag || !flag2) ? new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width, shape.OriginalRect.Height + 4f * shape.Line.Weight) : new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width, shape.OriginalRect.Height + 2f * (4f * shape.Line.Weight)));
					}
					else if (shape.Width < shape.Height)
					{
						result = ((!flag || !flag2) ? new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + 4f * shape.Line.Weight, shape.OriginalRect.Height) : new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + 2f * (4f * shape.Line.Weight), shape.OriginalRect.Height));
					}
					else
					{
						result = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width, shape.OriginalRect.Height);
					}
				}
				break;
			case ArrowheadStyleType.ArrowDiamond:
				if (shape.Line.Weight <= 1f)
				{
					if (shape.OriginalRect.Height <= shape.Line.Weight)
					{
						float num3 = 12f * shape.Line.Weight;
						result = ((!flag || !flag2) ? new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + shape.Line.Weight * 5f, num3) : new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + shape.Line.Weight * 5f * 2f, num3));
					}
					else if (shape.OriginalRect.Width <= shape.Line.Weight)
					{
						float num4 = 12f * shape.Line.Weight;
						result = ((!flag || !flag2) ? new RectangleF(shape.X, shape.Y, num4, shape.OriginalRect.Height + 5f * shape.Line.Weight) : new RectangleF(shape.X, shape.Y, num4, shape.OriginalRect.Height + 5f * shape.Line.Weight * 2f));
					}
					else
					{
						result = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + 2f * (4f * shape.Line.Weight), shape.OriginalRect.Height + 2f * (4f * shape.Line.Weight));
					}
				}
				break;
			case ArrowheadStyleType.ArrowOpen:
				if (shape.Line.Weight <= 1f)
				{
					if (shape.OriginalRect.Height <= shape.Line.Weight)
					{
						float num5 = 12f * shape.Line.Weight;
						result = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + shape.Line.Weight / 2f + 1f, num5);
					}
					else if (shape.OriginalRect.Width <= shape.Line.Weight)
					{
						float num6 = 12f * shape.Line.Weight;
						result = new RectangleF(shape.X, shape.Y, num6, shape.OriginalRect.Height + shape.Line.Weight / 2f + 1f);
					}
					else if (shape.Width > shape.Height)
					{
						result = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + 10f, shape.OriginalRect.Height + 2f + 2f * (4f * shape.Line.Weight));
					}
					else if (shape.Width < shape.Height)
					{
						result = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + 2f * (4f * shape.Line.Weight), shape.OriginalRect.Height);
					}
					else
					{
						result = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width, shape.OriginalRect.Height);
					}
				}
				break;
			case ArrowheadStyleType.ArrowOval:
				if (shape.Line.Weight <= 1f)
				{
					if (shape.OriginalRect.Height <= shape.Line.Weight)
					{
						float num7 = 12f * shape.Line.Weight;
						result = ((!flag || !flag2) ? new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + shape.Line.Weight * 5f, num7) : new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + shape.Line.Weight * 5f * 2f, num7));
					}
					else if (shape.OriginalRect.Width <= shape.Line.Weight)
					{
						float num8 = 12f * shape.Line.Weight;
						result = ((!flag || !flag2) ? new RectangleF(shape.X, shape.Y, num8, shape.OriginalRect.Height + 5f * shape.Line.Weight) : new RectangleF(shape.X, shape.Y, num8, shape.OriginalRect.Height + 5f * shape.Line.Weight * 2f));
					}
					else
					{
						result = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + 2f * (5f * shape.Line.Weight), shape.OriginalRect.Height + 2f * (5f * shape.Line.Weight));
					}
				}
				break;
			case ArrowheadStyleType.ArrowStealth:
				if (shape.Line.Weight <= 1f)
				{
					if (shape.OriginalRect.Height <= shape.Line.Weight)
					{
						float num9 = 9f * shape.Line.Weight;
						result = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + shape.Line.Weight / 2f + 1f, num9);
					}
					else if (shape.OriginalRect.Width <= shape.Line.Weight)
					{
						float num10 = 9f * shape.Line.Weight;
						result = new RectangleF(shape.X, shape.Y, num10, shape.OriginalRect.Height);
					}
					else if (shape.Width > shape.Height)
					{
						result = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width, shape.OriginalRect.Height + 2f * (4f * shape.Line.Weight));
					}
					else if (shape.Width < shape.Height)
					{
						result = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + 2f * (4f * shape.Line.Weight), shape.OriginalRect.Height);
					}
					else
					{
						result = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width, shape.OriginalRect.Height);
					}
				}
				break;
			default:
				if (shape.Line.Weight <= 1f)
				{
					if (shape.OriginalRect.Height <= shape.Line.Weight)
					{
						float num11 = 9f * shape.Line.Weight;
						result = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + shape.Line.Weight / 2f + 1f, num11);
					}
					else if (shape.OriginalRect.Width <= shape.Line.Weight)
					{
						float num12 = 9f * shape.Line.Weight;
						result = new RectangleF(shape.X, shape.Y, num12, shape.OriginalRect.Height);
					}
					else if (shape.Width > shape.Height)
					{
						result = ((!flag || !flag2) ? new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width, shape.OriginalRect.Height + 4f * shape.Line.Weight) : new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width, shape.OriginalRect.Height + 2f * (4f * shape.Line.Weight)));
					}
					else if (shape.Width < shape.Height)
					{
						result = ((!flag || !flag2) ? new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + 4f * shape.Line.Weight, shape.OriginalRect.Height) : new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + 2f * (4f * shape.Line.Weight), shape.OriginalRect.Height));
					}
					else
					{
						result = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width, shape.OriginalRect.Height);
					}
				}
				break;
			}
			return result;
		}

		/// <summary>
		/// Fills in a fixed head width and length in two sizes: one table for weights of 1 or less
		/// and one for heavier lines. Open heads are larger. A style of None writes nothing, so the
		/// caller's starting values, usually 0, are kept. For example, a thin Medium/Medium Arrow
		/// gives 7x7, and a heavy Long/Wide open head gives 20x20.
		/// </summary>
		private static void GetInternalArrowAreaNew(ArrowheadStyleType headStyle, ArrowheadWidthType headWidth, ArrowheadLengthType headLength, ShapeLineFormat line, ref float width, ref float height)
		{
			if (line.Weight <= 1f)
			{
				switch (headWidth)
				{
				case ArrowheadWidthType.Short:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
					case ArrowheadStyleType.ArrowStealth:
					case ArrowheadStyleType.ArrowDiamond:
					case ArrowheadStyleType.ArrowOval:
						width = 4.5f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						width = 6.5f;
						break;
					}
					break;
				case ArrowheadWidthType.Medium:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
					case ArrowheadStyleType.ArrowStealth:
					case ArrowheadStyleType.ArrowDiamond:
					case ArrowheadStyleType.ArrowOval:
						width = 7f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						width = 9f;
						break;
					}
					break;
				default:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
					case ArrowheadStyleType.ArrowStealth:
					case ArrowheadStyleType.ArrowDiamond:
					case ArrowheadStyleType.ArrowOval:
						width = 12.5f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						width = 13.5f;
						break;
					}
					break;
				}
				switch (headLength)
				{
				case ArrowheadLengthType.Narrow:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
					case ArrowheadStyleType.ArrowStealth:
					case ArrowheadStyleType.ArrowDiamond:
					case ArrowheadStyleType.ArrowOval:
						height = 4.5f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						height = 6f;
						break;
					}
					break;
				case ArrowheadLengthType.Medium:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
					case ArrowheadStyleType.ArrowStealth:
					case ArrowheadStyleType.ArrowDiamond:
					case ArrowheadStyleType.ArrowOval:
						height = 7f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						height = 8.5f;
						break;
					}
					break;
				default:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
					case ArrowheadStyleType.ArrowStealth:
					case ArrowheadStyleType.ArrowDiamond:
					case ArrowheadStyleType.ArrowOval:
					case ArrowheadStyleType.ArrowOpen:
						height = 12.5f;
						break;
					}
					break;
				}
			}
			else
			{
				switch (headWidth)
				{
				case ArrowheadWidthType.Short:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
					case ArrowheadStyleType.ArrowStealth:
					case ArrowheadStyleType.ArrowDiamond:
					case ArrowheadStyleType.ArrowOval:
						width = 4f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						width = 10f;
						break;
					}
					break;
				case ArrowheadWidthType.Medium:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
					case ArrowheadStyleType.ArrowStealth:
					case ArrowheadStyleType.ArrowDiamond:
					case ArrowheadStyleType.ArrowOval:
						width = 8f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						width = 14f;
						break;
					}
					break;
				default:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
					case ArrowheadStyleType.ArrowStealth:
					case ArrowheadStyleType.ArrowDiamond:
					case ArrowheadStyleType.ArrowOval:
						width = 16f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						width = 20f;
						break;
					}
					break;
				}
				switch (headLength)
				{
				case ArrowheadLengthType.Narrow:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
					case ArrowheadStyleType.ArrowStealth:
					case ArrowheadStyleType.ArrowDiamond:
					case ArrowheadStyleType.ArrowOval:
						height = 4f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						height = 10f;
						break;
					}
					break;
				case ArrowheadLengthType.Medium:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
					case ArrowheadStyleType.ArrowStealth:
					case ArrowheadStyleType.ArrowDiamond:
					case ArrowheadStyleType.ArrowOval:
						height = 8f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						height = 14f;
						break;
					}
					break;
				default:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
					case ArrowheadStyleType.ArrowStealth:
					case ArrowheadStyleType.ArrowDiamond:
					case ArrowheadStyleType.ArrowOval:
						height = 16f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						height = 20f;
						break;
					}
					break;
				}
			}
		}

		/// <summary>
		/// Bounds of an elbow connector. The elbow's offset from the centre is (adjust -
		/// 10800)/21600 of the longer side, but only when the first adjust value has ID 327;
		/// otherwise it is 0. For example, a width of 200 and an adjust of 16200 give 50. The begin
		/// head's size goes into width and height, and the end head's size goes into num2 and num.
		/// </summary>
		internal static RectangleF GetElbowConnector2003New(ShapeShape2003 shape)
		{
			float width = 0f;
			float height = 0f;
			float num = 0f;
			float num2 = 0f;
			float num3 = 0f;
			float num4 = 0f;
			float num5 = 0f;
			num4 = ((shape.Geometry.AdjustValues.Count <= 0) ? 0f : ((((AgdShape)shape.Geometry.AdjustValues[0]).ID == 327) ? ((!(shape.Width > shape.Height)) ? shape.Height : shape.Width) * (Convert.ToSingle(((AgdShape)shape.Geometry.AdjustValues[0]).Value) - 10800f) / 21600f : 0f));
			if (shape.Line.BeginheadStyle != 0)
			{
				GetInternalArrowAreaNew(shape.Line.BeginheadStyle, shape.Line.BeginheadWidth, shape.Line.BeginheadLength, shape.Line, ref width, ref height);
			}
			if (shape.Line.EndheadStyle != 0)
			{
				GetInternalArrowAreaNew(shape.Line.EndheadStyle, shape.Line.EndheadWidth, shape.Line.EndheadLength, shape.Line, ref num2, ref num);
			}
			float weight = shape.Line.Weight;
			if (shape.Width > shape.Height)
			{
				// When the connector is wider than tall, the extra height is the weight plus twice
				// the larger head length if the shape is shorter than a head, and otherwise both
				// head lengths plus the weight plus one. The extra width covers an elbow that lies
				// outside the box, or else both head widths. For example, an elbow at 150 with a
				// width of 200 adds 50 plus half the weight.
				if (shape.Height < height || shape.Height < num)
				{
					num3 += weight + 2f * ((height > num) ? height : num);
				}
				else
				{
					num3 = height + num + weight + 1f;
				}
				if (num4 > shape.Width / 2f || num4 < (0f - shape.Width) / 2f)
				{
					num5 += Math.Abs(num4) - shape.Width / 2f + weight / 2f;
				}
				else
				{
					num5 += width + num2;
				}
			}
			else
			{
				num5 += width + num2;
				if (width > 0f || num2 > 0f || shape.Width <= 0f)
				{
					num5 += weight;
				}
				if (num4 > shape.Height / 2f || num4 < (0f - shape.Height) / 2f)
				{
					num3 += Math.Abs(num4) - shape.Height / 2f + weight / 2f;
				}
				else
				{
					num3 = height + num + weight + 1f;
				}
			}
			RectangleF result;
			// A begin head moves the origin back by half its size. For a 180-degree rotation with
			// an end head, the origin moves back by half the end head's size instead, unless there
			// is no begin head, in which case it does not move.
			if (shape.Rotation == 180 && (num > 0f || num2 > 0f))
			{
				result = ((!(height == 0f) || !(width == 0f)) ? new RectangleF(shape.X - num2 / 2f, shape.Y - num / 2f, shape.OriginalRect.Width + num5, shape.OriginalRect.Height + num3) : new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + num5, shape.OriginalRect.Height + num3));
			}
			else if (height > 0f || width > 0f)
			{
				result = new RectangleF(shape.X - width / 2f, shape.Y - height / 2f, shape.OriginalRect.Width + num5, shape.OriginalRect.Height + num3);
			}
			else
			{
				result = new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + num5, shape.OriginalRect.Height + num3);
			}
			return result;
		}

		/// <summary>
		/// Older elbow bounds. Both heads write their width into the same width variable, so the
		/// end head's width replaces the begin head's. Their lengths are kept apart in height and
		/// num. When wider than tall, the width grows only if the elbow lies beyond half the width.
		/// When taller, the width always grows by the weight plus both head lengths.
		/// </summary>
		internal static RectangleF GetElbowConnector2003(ShapeShape2003 shape)
		{
			float width = 0f;
			float height = 0f;
			float num = 0f;
			float num2 = 0f;
			float num3 = 0f;
			float num4 = 0f;
			num4 = ((shape.Geometry.AdjustValues.Count <= 0) ? 0f : ((((AgdShape)shape.Geometry.AdjustValues[0]).ID == 327) ? ((!(shape.Width > shape.Height)) ? shape.Height : shape.Width) * (Convert.ToSingle(((AgdShape)shape.Geometry.AdjustValues[0]).Value) - 10800f) / 21600f : 0f));
			if (shape.Line.BeginheadStyle != 0)
			{
				GetInternalArrowArea(shape.Line.BeginheadStyle, shape.Line.BeginheadWidth, shape.Line.BeginheadLength, shape.Line, ref width, ref height);
			}
			if (shape.Line.EndheadStyle != 0)
			{
				GetInternalArrowArea(shape.Line.EndheadStyle, shape.Line.EndheadWidth, shape.Line.EndheadLength, shape.Line, ref width, ref num);
			}
			if (shape.Width > shape.Height)
			{
				float weight = shape.Line.Weight;
				if (shape.Height < height || shape.Height < num)
				{
					num3 += weight + 2f * ((height > num) ? height : num);
				}
				else
				{
					num3 += weight + height + num + 1f;
				}
				if (num4 > shape.Width / 2f || num4 < (0f - shape.Width) / 2f)
				{
					num2 += Math.Abs(num4) - shape.Width / 2f + weight / 2f;
				}
			}
			else
			{
				float weight2 = shape.Line.Weight;
				num2 += weight2 + height + num;
				if (num4 > shape.Height / 2f || num4 < (0f - shape.Height) / 2f)
				{
					num3 += Math.Abs(num4) - shape.Height / 2f + weight2 / 2f;
				}
			}
			return new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + num2, shape.OriginalRect.Height + num3);
		}

		/// <summary>
		/// Size of the box around a W×H rectangle rotated by Rotation: |W·cos| + |H·sin| wide and
		/// |W·sin| + |H·cos| tall, since cos(90 - r) equals sin r. The box stays anchored at X,Y,
		/// not at the centre. For example, 100x50 at 90 degrees gives 50x100, which inflating by
		/// weight 1 turns into 52x102 at (X - 1, Y - 1).
		/// </summary>
		internal static RectangleF GetRotationRectangle(ShapeShape2003 shape)
		{
			RectangleF result = default(RectangleF);
			float num = 0f;
			float num2 = 0f;
			float num3 = 0f;
			float num4 = 0f;
			double radians = ShapeMath.ToRadians(shape.Rotation);
			double radians2 = ShapeMath.ToRadians(90 - shape.Rotation);
			num = (float)((double)shape.Width * Math.Sin(radians));
			num2 = (float)((double)shape.Width * Math.Cos(radians));
			num3 = (float)((double)shape.Height * Math.Cos(radians2));
			num4 = (float)((double)shape.Height * Math.Sin(radians2));
			float num5 = 0f;
			float num6 = 0f;
			num5 = Math.Abs(num2) + Math.Abs(num3);
			num6 = Math.Abs(num) + Math.Abs(num4);
			result = new RectangleF(shape.X, shape.Y, num5, num6);
			result.Inflate(shape.Line.Weight, shape.Line.Weight);
			return result;
		}

		internal static RectangleF GetCurvedConnector2003(ShapeShape2003 shape)
		{
			float num = 0f;
			float num2 = 0f;
			float num3 = 0f;
			float num4 = 0f;
			float num5 = 0f;
			float num6 = 0f;
			float weight = shape.Line.Weight;
			// With adjust values, the first one gives the offset, whatever its ID. Without them,
			// the offset is half the longer side, so the padding tests below are always met, and
			// only half the weight is added there.
			num6 = ((shape.Geometry != null && shape.Geometry.AdjustValues.Count > 0) ? ((!(shape.Width > shape.Height)) ? shape.Height : shape.Width) * (Convert.ToSingle(((AgdShape)shape.Geometry.AdjustValues[0]).Value) - 10800f) / 21600f : ((!(shape.Width > shape.Height)) ? shape.Height : shape.Width) * 10800f / 21600f);
			if (shape.Line.BeginheadStyle != 0)
			{
				// Only the head lengths (num for the begin head, num3 for the end head) affect the
				// result. The widths written to num2 are not used here.
				GetInternalArrowArea(shape.Line.BeginheadStyle, shape.Line.BeginheadWidth, shape.Line.BeginheadLength, shape.Line, ref num2, ref num);
			}
			if (shape.Line.EndheadStyle != 0)
			{
				GetInternalArrowArea(shape.Line.EndheadStyle, shape.Line.EndheadWidth, shape.Line.EndheadLength, shape.Line, ref num2, ref num3);
			}
			// When wider than tall, the height grows by the weight plus both head lengths, and the
			// width grows only when the curve's offset reaches half the width. When taller, the
			// two roles swap.
			if (shape.Width > shape.Height)
			{
				num5 += weight + num + num3;
				num4 = ((!(Math.Abs(num6) >= shape.Width / 2f)) ? 0f : (weight / 2f + Math.Abs(num6) - shape.Width / 2f));
			}
			else
			{
				num4 = weight + num + num3;
				if (Math.Abs(num6) >= shape.Height / 2f)
				{
					num5 += weight / 2f + Math.Abs(num6) - shape.Height / 2f;
				}
			}
			return new RectangleF(shape.X, shape.Y, shape.OriginalRect.Width + num4, shape.OriginalRect.Height + num5);
		}

		/// <summary>
		/// Older table of head sizes. For weights of 1 or less, the values depend on the width and
		/// length enums and the style, and open heads are the largest. For heavier lines, the width
		/// is 3 for Short or Medium and 5 otherwise, and the length is 3 for Narrow or Medium and 5
		/// otherwise. A style of None changes nothing.
		/// </summary>
		private static void GetInternalArrowArea(ArrowheadStyleType headStyle, ArrowheadWidthType headWidth, ArrowheadLengthType headLength, ShapeLineFormat line, ref float width, ref float height)
		{
			if (line.Weight <= 1f)
			{
				switch (headWidth)
				{
				default:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
						height = 4f;
						break;
					case ArrowheadStyleType.ArrowStealth:
						height = 4f;
						break;
					case ArrowheadStyleType.ArrowDiamond:
						height = 4f;
						break;
					case ArrowheadStyleType.ArrowOval:
						height = 4f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						height = 8f;
						break;
					}
					break;
				case ArrowheadWidthType.Medium:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
						width = 4f;
						break;
					case ArrowheadStyleType.ArrowStealth:
						width = 4f;
						break;
					case ArrowheadStyleType.ArrowDiamond:
						width = 4f;
						break;
					case ArrowheadStyleType.ArrowOval:
						width = 4f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						width = 8f;
						break;
					}
					break;
				case ArrowheadWidthType.Short:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
						width = 4f;
						break;
					case ArrowheadStyleType.ArrowStealth:
						width = 4f;
						break;
					case ArrowheadStyleType.ArrowDiamond:
						width = 4f;
						break;
					case ArrowheadStyleType.ArrowOval:
						width = 4f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						width = 8f;
						break;
					}
					break;
				}
				switch (headLength)
				{
				default:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
						height = 6f;
						break;
					case ArrowheadStyleType.ArrowStealth:
						height = 6f;
						break;
					case ArrowheadStyleType.ArrowDiamond:
						height = 6f;
						break;
					case ArrowheadStyleType.ArrowOval:
						height = 6f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						height = 10f;
						break;
					}
					break;
				case ArrowheadLengthType.Medium:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
						height = 6f;
						break;
					case ArrowheadStyleType.ArrowStealth:
						height = 4f;
						break;
					case ArrowheadStyleType.ArrowDiamond:
						height = 4f;
						break;
					case ArrowheadStyleType.ArrowOval:
						height = 4f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						height = 10f;
						break;
					}
					break;
				case ArrowheadLengthType.Narrow:
					switch (headStyle)
					{
					case ArrowheadStyleType.Arrow:
						height = 4f;
						break;
					case ArrowheadStyleType.ArrowStealth:
						height = 4f;
						break;
					case ArrowheadStyleType.ArrowDiamond:
						height = 4f;
						break;
					case ArrowheadStyleType.ArrowOval:
						height = 4f;
						break;
					case ArrowheadStyleType.ArrowOpen:
						height = 8f;
						break;
					}
					break;
				}
			}
			else
			{
				switch (headWidth)
				{
				case ArrowheadWidthType.Short:
					width = 3f;
					break;
				case ArrowheadWidthType.Medium:
					width = 3f;
					break;
				default:
					width = 5f;
					break;
				}
				switch (headLength)
				{
				case ArrowheadLengthType.Narrow:
					height = 3f;
					break;
				case ArrowheadLengthType.Medium:
					height = 3f;
					break;
				default:
					height = 5f;
					break;
				}
			}
		}

		/// <summary>
		/// Adjust values are read only when at least four exist: fractions of 21600 of width, height,
		/// width and height.
		/// </summary>
		internal static RectangleF GetLineCalloutWithBorder1(ShapeShape2003 shape)
		{
			float num = 0f;
			float num2 = 0f;
			float num3 = 0f;
			float value = 0f;
			float x = shape.X;
			float y = shape.Y;
			float num4 = shape.Width;
			float num5 = shape.Height;
			float weight = shape.Line.Weight;
			if (shape.Geometry.AdjustValues.Count > 3)
			{
				num = ((AgdShape)shape.Geometry.AdjustValues[0]).Value / 21600f * num4;
				num2 = ((AgdShape)shape.Geometry.AdjustValues[1]).Value / 21600f * num5;
				num3 = ((AgdShape)shape.Geometry.AdjustValues[2]).Value / 21600f * num4;
				value = ((AgdShape)shape.Geometry.AdjustValues[3]).Value / 21600f * num5;
			}
			// The height grows only when all four values are positive and both y values lie below
			// the box. The height then becomes the first y plus the weight, and the width grows by
			// the weight. For example, a height of 50 with adjust values 1 and 3 at 32400 gives y
			// = 75, so the height becomes 75 plus the weight.
			if (num > 0f && num2 > 0f && num3 > 0f && value > 0f && num2 > num5 && value > num5)
			{
				num4 += weight;
				num5 = num2 + weight;
			}
			return new RectangleF(shape.X, shape.Y, num4, num5);
		}

		/// <summary>
		/// A zero rotation returns the rectangle as it is. Any other angle returns the box around
		/// its corners rotated about its own centre. For example, 100x40 at 90 degrees gives
		/// (30,-30,40,100). Sizes are rounded up by GetRectFromPoints.
		/// </summary>
		internal static RectangleF GetRotationRectFromOriginRect(RectangleF originalRect, float rotation)
		{
			if (rotation == 0f)
			{
				return originalRect;
			}
			return GetRotationRectFromOriginRect(originalRect, rotation, originalRect);
		}

		/// <summary>
		/// The centre comes from originalRect but the corners from rect, so one rectangle can be
		/// turned about another rectangle's centre.
		/// </summary>
		internal static RectangleF GetRotationRectFromOriginRect(RectangleF originalRect, float rotation, RectangleF rect)
		{
			PointF center = new PointF(originalRect.X + originalRect.Width / 2f, originalRect.Y + originalRect.Height / 2f);
			PointF[] psts = new PointF[4]
			{
				new PointF(rect.X, rect.Y),
				new PointF(rect.Right, rect.Y),
				new PointF(rect.X, rect.Bottom),
				new PointF(rect.Right, rect.Bottom)
			};
			return GetRotationRectFromOriginPathPoints(psts, center, rotation);
		}

		/// <summary>
		/// Matrix.TransformPoints writes into psts, so the caller's array holds the rotated points
		/// afterward.
		/// </summary>
		internal static RectangleF GetRotationRectFromOriginPathPoints(PointF[] psts, PointF center, float rotation)
		{
			Matrix matrix = new Matrix();
			matrix.RotateAt(rotation, center);
			matrix.TransformPoints(psts);
			return GetRectFromPoints(psts);
		}

		/// <summary>
		/// Builds the outline of a right-arrow shape, turns it about the rectangle's centre, and
		/// returns its bounds. num3 is the distance along the width where the head begins, and num2
		/// is the shaft thickness, which is the height less twice the second fraction. Both are
		/// fractions of 21600, with 16136 and 5047 as the defaults. For example, 216x100 with the
		/// defaults gives a head start of 161.36 and a shaft of 53.27.
		/// </summary>
		internal static RectangleF GetRightArrowRotationRect(RectangleF rectangle, ShapeGeometry geometry, int lineDrawType, int rotation)
		{
			float num = 21600f;
			float num2 = 1f;
			float num3 = 1f;
			ArrayList arrayList = new ArrayList();
			switch (geometry.AdjustValues.Count)
			{
			case 2:
				num3 = Convert.ToSingle(((AgdShape)geometry.AdjustValues[0]).Value) / num * rectangle.Width;
				num2 = rectangle.Height - 2f * (Convert.ToSingle(((AgdShape)geometry.AdjustValues[1]).Value) / num * rectangle.Height);
				break;
			case 1:
				// With a single adjust value, ID 327 sets where the head begins and keeps the
				// default thickness. Any other ID sets the thickness and keeps the default head
				// position.
				if (((AgdShape)geometry.AdjustValues[0]).ID == 327)
				{
					num3 = Convert.ToSingle(((AgdShape)geometry.AdjustValues[0]).Value) / num * rectangle.Width;
					num2 = rectangle.Height - 2f * (rectangle.Height * (5047f / num));
				}
				else
				{
					num3 = rectangle.Width * (16136f / num);
					num2 = rectangle.Height - 2f * (Convert.ToSingle(((AgdShape)geometry.AdjustValues[0]).Value) / num * rectangle.Height);
				}
				break;
			default:
				num2 = rectangle.Height - 2f * (rectangle.Height * (5047f / num));
				num3 = rectangle.Width * (16136f / num);
				break;
			}
			// A zero-thickness shaft with its head at the full width, or a shaft and head that are
			// both zero or less, reduces the outline to a few triangle points.
			if (num2 <= 0f && num3 == rectangle.Width)
			{
				arrayList.Add(new PointF(rectangle.X, rectangle.Height / 2f + rectangle.Y));
				arrayList.Add(new PointF(rectangle.Width + rectangle.X, rectangle.Y));
				arrayList.Add(new PointF(rectangle.Width + rectangle.X, rectangle.Height / 2f + rectangle.Y));
				arrayList.Add(new PointF(rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y));
			}
			else if (num2 <= 0f && num3 <= 0f)
			{
				arrayList.Add(new PointF(rectangle.X, rectangle.Y));
				arrayList.Add(new PointF(rectangle.Width + rectangle.X, rectangle.Height / 2f + rectangle.Y));
				arrayList.Add(new PointF(rectangle.X, rectangle.Height + rectangle.Y));
			}
			else
			{
				// LineDrawType 1 and 2 give a seven-point arrow pointing right. 3 and 4 give one
				// with its head at the left edge. Any other value adds no points, which makes the
				// result (0,0,1,1).
				switch (lineDrawType)
				{
				case 1:
					arrayList.Add(new PointF(rectangle.X, (rectangle.Height - num2) / 2f + rectangle.Y));
					arrayList.Add(new PointF(num3 + rectangle.X, (rectangle.Height - num2) / 2f + rectangle.Y));
					arrayList.Add(new PointF(num3 + rectangle.X, rectangle.Y));
					arrayList.Add(new PointF(rectangle.Width + rectangle.X, rectangle.Height / 2f + rectangle.Y));
					arrayList.Add(new PointF(num3 + rectangle.X, rectangle.Height + rectangle.Y));
					arrayList.Add(new PointF(num3 + rectangle.X, rectangle.Height - (rectangle.Height - num2) / 2f + rectangle.Y));
					arrayList.Add(new PointF(rectangle.X, rectangle.Height - (rectangle.Height - num2) / 2f + rectangle.Y));
					break;
				case 2:
					arrayList.Add(new PointF(rectangle.X, (rectangle.Height - num2) / 2f + rectangle.Y));
					arrayList.Add(new PointF(num3 + rectangle.X, (rectangle.Height - num2) / 2f + rectangle.Y));
					arrayList.Add(new PointF(num3 + rectangle.X, rectangle.Y));
					arrayList.Add(new PointF(rectangle.Width + rectangle.X, rectangle.Height / 2f + rectangle.Y));
					arrayList.Add(new PointF(num3 + rectangle.X, rectangle.Height + rectangle.Y));
					arrayList.Add(new PointF(num3 + rectangle.X, rectangle.Height - (rectangle.Height - num2) / 2f + rectangle.Y));
					arrayList.Add(new PointF(rectangle.X, rectangle.Height - (rectangle.Height - num2) / 2f + rectangle.Y));
					break;
				case 3:
					arrayList.Add(new PointF(rectangle.X, rectangle.Height / 2f + rectangle.Y));
					arrayList.Add(new PointF(rectangle.Width - num3 + rectangle.X, rectangle.Y));
					arrayList.Add(new PointF(rectangle.Width - num3 + rectangle.X, (rectangle.Height - num2) / 2f + rectangle.Y));
					arrayList.Add(new PointF(rectangle.Width + rectangle.X, (rectangle.Height - num2) / 2f + rectangle.Y));
					arrayList.Add(new PointF(rectangle.Width + rectangle.X, (rectangle.Height - num2) / 2f + num2 + rectangle.Y));
					arrayList.Add(new PointF(rectangle.Width - num3 + rectangle.X, rectangle.Height - (rectangle.Height - num2) / 2f + rectangle.Y));
					arrayList.Add(new PointF(rectangle.Width - num3 + rectangle.X, rectangle.Height + rectangle.Y));
					break;
				case 4:
					arrayList.Add(new PointF(rectangle.X, rectangle.Height / 2f + rectangle.Y));
					arrayList.Add(new PointF(rectangle.Width - num3 + rectangle.X, rectangle.Y));
					arrayList.Add(new PointF(rectangle.Width - num3 + rectangle.X, (rectangle.Height - num2) / 2f + rectangle.Y));
					arrayList.Add(new PointF(rectangle.Width + rectangle.X, (rectangle.Height - num2) / 2f + rectangle.Y));
					arrayList.Add(new PointF(rectangle.Width + rectangle.X, (rectangle.Height - num2) / 2f + num2 + rectangle.Y));
					arrayList.Add(new PointF(rectangle.Width - num3 + rectangle.X, rectangle.Height - (rectangle.Height - num2) / 2f + rectangle.Y));
					arrayList.Add(new PointF(rectangle.Width - num3 + rectangle.X, rectangle.Height + rectangle.Y));
					break;
				}
			}
			PointF[] psts = ArrayListToArray(arrayList);
			PointF center = new PointF(rectangle.X + rectangle.Width / 2f, rectangle.Y + rectangle.Height / 2f);
			return GetRotationRectFromOriginPathPoints(psts, center, rotation);
		}

		/// <summary>
		/// A single Arial 8pt instance shared by every caller, so callers must not dispose it.
		/// </summary>
		internal static Font defaultFont = new Font("Arial", 8f);
	}
}
