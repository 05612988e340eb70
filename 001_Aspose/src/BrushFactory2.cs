/*
 * Builds GDI+ brushes and pens from fill and line settings, draws shape text, measures text, and
 * computes the rectangles that lines, arrowheads, callouts and block arrows cover. Every member is
 * static, and the only shared state is the DefaultFont field; each brush, pen, StringFormat and
 * Bitmap made here is new, and the caller owns what is returned. Text drawing starts in
 * DrawOrientedText, which chooses one of three paths: vertical column layout (DrawWrappedText,
 * sized first by MeasureVerticalText), rich runs (DrawRichText), or a plain or rotated string
 * (DrawRotatedText). CreateLinePen sets dash, then compound stripes, then arrow caps, in that
 * order. Several bounds helpers read the renderer's rectangle, flipMode, rotation and the line
 * from GetRightHandle, and pass their point sets to GetBoundingRectangle, directly or through
 * RotatePointsAbout.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using Aspose.Cells;
using Aspose.Cells.Drawing.Texts;

/// <summary>
/// Has no instance fields; every member is static, so the struct is only a holder for these
/// helpers.
/// </summary>
internal struct BrushFactory2
{
		/// <summary>
		/// Shared 8-point font whose family name comes from a string-table entry; it is created
		/// once when the type initializes and is shared by all callers, so disposing it would break
		/// every later user.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static Font DefaultFont = new Font(StringTable.GetString(-301358822), 8f);

		/// <summary>
		/// Returns a new brush that the caller must dispose. A gradient fill is laid out along the
		/// given path; any other fill that is not none becomes a solid brush of the fill color.
		/// </summary>
		internal static Brush GetFillBrush(FillDescriptor fill, GraphicsPath path)
		{
			if (fill.IsNone())
			{
				// Color.Empty has all ARGB components zero, so this brush paints nothing visible,
				// yet callers still get a non-null brush to dispose.
				return new SolidBrush(Color.Empty);
			}
			Brush result = null;
			if (fill.IsGradient())
			{
				result = fill.GetGradient().CreateBrush(path, (LinePen)null, false, 1f);
			}
			else
			{
				result = new SolidBrush(fill.GetColor());
			}
			return result;
		}

		/// <summary>
		/// Same three-way choice as GetFillBrush, but the gradient overload also receives the fill,
		/// a scale and an offset; a solid fill ignores scale and offset here.
		/// </summary>
		internal static Brush GetGradientFillBrush(FillDescriptor fill, GraphicsPath path, float scale, float offset)
		{
			if (fill.IsNone())
			{
				return new SolidBrush(Color.Empty);
			}
			Brush result = null;
			if (fill.IsGradient())
			{
				result = fill.GetGradient().CreateBrush(fill, path, scale, offset);
			}
			else
			{
				result = new SolidBrush(fill.GetColor());
			}
			return result;
		}

		/// <summary>
		/// Variant for rectangular areas: the gradient is laid out over rect instead of a path.
		/// </summary>
		internal static Brush GetFillBrushForRect(FillDescriptor fill, RectangleF rect)
		{
			if (fill.IsNone())
			{
				return new SolidBrush(Color.Empty);
			}
			Brush result = null;
			if (fill.IsGradient())
			{
				result = fill.GetGradient().CreateBrush(rect);
			}
			else
			{
				result = new SolidBrush(fill.GetColor());
			}
			return result;
		}

		/// <summary>
		/// Here scale and offset affect only the solid branch, through AdjustColor; a gradient fill
		/// uses the plain rectangle overload and ignores them.
		/// </summary>
		internal static Brush GetFillBrushForRectAngle(FillDescriptor fill, RectangleF rect, float scale, float offset)
		{
			if (fill.IsNone())
			{
				return new SolidBrush(Color.Empty);
			}
			Brush brush = null;
			if (fill.IsGradient())
			{
				brush = fill.GetGradient().CreateBrush(rect);
			}
			else
			{
				brush = new SolidBrush(BrushFactory2.AdjustColor(fill, scale, offset));
			}
			return brush;
		}

		/// <summary>
		/// Builds the pen in a fixed order: color and weight, dash settings (only for fill type 0),
		/// compound stripes, then arrow caps. A line that is none returns at once with an
		/// empty-color pen, skipping compound and caps.
		/// </summary>
		internal static LinePen CreateLinePen(LineEndSettings line)
		{
			if (line.IsNone())
			{
				return new LinePen(Color.Empty);
			}
			LinePen pen = null;
			// For any fill type other than 0 the pen gets color and weight only; the dash switch
			// below is skipped.
			if ((int)line.GetFillType() != 0)
			{
				pen = new LinePen(line.GetColor(), (float)line.GetWeight());
			}
			else
			{
				pen = new LinePen(line.GetColor(), (float)line.GetWeight());
				// Maps the line's dash kind onto a GDI+ dash style. DashDotDot, LongDash and
				// LongDashDot all become plain Dot here, and unknown kinds leave the pen's dash
				// untouched.
				switch (line.GetDashStyle())
				{
				case DashStyle2.Solid:
					pen.SetDashStyle(DashStyle.Solid);
					break;
				// Round dot is the dot style with rounded dash caps; SquareDot below is the same
				// dot style with the default caps.
				case DashStyle2.RoundDot:
					pen.SetDashStyle(DashStyle.Dot);
					pen.SetDashCap(DashCap.Round);
					break;
				case DashStyle2.SquareDot:
					pen.SetDashStyle(DashStyle.Dot);
					break;
				// Custom pattern of alternating on and off lengths: 4 on, 3 off.
				case DashStyle2.Dash:
					pen.SetDashStyle(DashStyle.Custom);
					pen.SetDashPattern(new float[]
					{
						4f,
						3f
					});
					break;
				// Dash-dot pattern: 4 on, 3 off, 1 on, 3 off.
				case DashStyle2.DashDot:
					pen.SetDashStyle(DashStyle.Custom);
					pen.SetDashPattern(new float[]
					{
						4f,
						3f,
						1f,
						3f
					});
					break;
				case DashStyle2.DashDotDot:
					pen.SetDashStyle(DashStyle.Dot);
					break;
				case DashStyle2.LongDash:
					pen.SetDashStyle(DashStyle.Dot);
					break;
				case DashStyle2.LongDashDot:
					pen.SetDashStyle(DashStyle.Dot);
					break;
				// An empty stored pattern falls back to 3 on, 1 off; otherwise the stored pairs
				// are converted below.
				case DashStyle2.Custom:
					pen.SetDashStyle(DashStyle.Custom);
					if (line.GetDashPattern().Count == 0)
					{
						pen.SetDashPattern(new float[]
						{
							3f,
							1f
						});
					}
					else
					{
						// Each stored pair is one dash and one gap in hundred-thousandths.
						float[] customPattern = new float[line.GetDashPattern().Count * 2];
						// Two array entries per pair, so n pairs give 2n lengths; a pair (300000,
						// 100000) becomes 3 on and 1 off.
						for (int i = 0; i < line.GetDashPattern().Count; i++)
						{
							IndexPair pair = line.GetDashPattern()[i];
							customPattern[i * 2] = (float)pair.StartIndex / 100000f;
							customPattern[i * 2 + 1] = (float)pair.EndIndex / 100000f;
						}
						pen.SetDashPattern(customPattern);
					}
					break;
				default:
					break;
				}
			}
			// Compound arrays are read as start/end pairs across the line width. Double
			// {0,1/3,2/3,1} gives two stripes a third wide with a third-wide gap; ThinThick gives
			// a 0.2 stripe, a 0.2 gap and a 0.6 stripe; ThickThin mirrors that; Triple gives
			// stripes at 0–1/6, 1/3–2/3 and 5/6–1. Other compound types leave no array set.
			switch (line.GetCompoundType())
			{
			case CompoundLineStyle.Double:
				pen.SetCompoundArray(new float[]
				{
					0f,
					0.33333334f,
					0.6666667f,
					1f
				});
				break;
			case CompoundLineStyle.ThinThick:
				pen.SetCompoundArray(new float[]
				{
					0f,
					0.2f,
					0.4f,
					1f
				});
				break;
			case CompoundLineStyle.ThickThin:
				pen.SetCompoundArray(new float[]
				{
					0f,
					0.6f,
					0.8f,
					1f
				});
				break;
			case CompoundLineStyle.Triple:
				pen.SetCompoundArray(new float[]
				{
					0f,
					0.16666667f,
					0.33333334f,
					0.6666667f,
					0.8333333f,
					1f
				});
				break;
			}
			// Caps are added after dash and compound settings, so they apply to the finished pen.
			BrushFactory2.ApplyArrowCaps(pen, line);
			return pen;
		}

		/// <summary>
		/// Only ends whose arrow kind is not None get a cap; the begin arrow becomes the start cap
		/// (isStart true) and the end arrow the end cap, each with its own length and width
		/// settings.
		/// </summary>
		private static void ApplyArrowCaps(LinePen pen, LineEndSettings line)
		{
			if (line.GetBeginArrow() != ArrowKind.None)
			{
				BrushFactory2.ApplyArrowCap(pen, line.GetBeginArrow(), line.GetBeginArrowLength(), line.GetBeginArrowWidth(), true, line);
			}
			if (line.GetEndArrow() != ArrowKind.None)
			{
				BrushFactory2.ApplyArrowCap(pen, line.GetEndArrow(), line.GetEndArrowLength(), line.GetEndArrowWidth(), false, line);
			}
		}

		/// <summary>
		/// Entry point for shape text. Top-to-bottom text goes straight to vertical column layout
		/// and returns before shape children are looked at. Otherwise the orientation becomes an
		/// angle: a shape with child runs is drawn as rich text, empty text draws nothing, and the
		/// rest is drawn as a plain or rotated string.
		/// </summary>
		internal static void DrawOrientedText(RenderContext context, ShapeObject shapeObject, RectangleF bounds, string text, TextOrientationType orientation, Font font, Color color, TextAlignmentType horizontal, TextAlignmentType vertical)
		{
			if (orientation == TextOrientationType.TopToBottom)
			{
				// Bounds are swapped to the rotated aspect first, and the columns are filled right
				// to left.
				bounds = BrushFactory2.SwapForRotation((double)shapeObject.GetRotation(), bounds);
				BrushFactory2.DrawWrappedText(context, text, font, color, bounds.X, bounds.Y, bounds.Width, bounds.Height, horizontal, vertical, TextDirectionType.RightToLeft);
				return;
			}
			int angle = 0;
			switch (orientation)
			{
			// Only the two quarter-turn orientations call context.Restore() before drawing. The
			// angle is negated when applied, so ClockWise (-90) becomes RotateTransform(90), which
			// turns clockwise on the y-down GDI+ surface.
			case TextOrientationType.ClockWise:
				context.Restore();
				angle = -90;
				break;
			case TextOrientationType.CounterClockWise:
				context.Restore();
				angle = 90;
				break;
			case TextOrientationType.NoRotation:
				angle = 0;
				break;
			case TextOrientationType.TopToBottom:
				angle = 0;
				break;
			default:
				angle = 0;
				break;
			}
			// Child runs take precedence over the text argument, and they are drawn with the
			// original bounds, before any rotation swap.
			if (shapeObject.GetChildren().Count > 0)
			{
				BrushFactory2.DrawRichText(context, shapeObject, bounds, angle, horizontal, vertical);
				return;
			}
			// Null, empty, or equal to one string-table entry: nothing is drawn.
			if (text == null || text == string.Empty || text.Equals(StringTable.GetString(-301373166)))
			{
				return;
			}
			// The swap is skipped only for a text box at angle 0; every other shape, and a rotated
			// text box, gets bounds matched to its rotation.
			if (shapeObject.GetOwner() != ShapeKind.TextBox || angle != 0)
			{
				bounds = BrushFactory2.SwapForRotation((double)shapeObject.GetRotation(), bounds);
			}
			// Text with a particular string-table prefix is wrapped into one markup run and
			// appended to the shape's children. That mutates the shape, so any later call on the
			// same shape takes the child-run branch above.
			if (text.StartsWith(StringTable.GetString(-300958193)))
			{
				TextRun2 run = new TextRun2(text, font, Color.FromArgb(255, shapeObject.GetFontColor()), shapeObject.GetTextStyle(), TextRunKind.Markup, shapeObject.GetHorizontalAlignment());
				shapeObject.GetChildren().Add(run);
				BrushFactory2.DrawRichText(context, shapeObject, bounds, angle, horizontal, vertical);
				return;
			}
			BrushFactory2.DrawRotatedText(context, shapeObject, bounds, text, angle, font, color, horizontal, vertical);
		}

		/// <summary>
		/// Near a quarter turn (45 ≤ rotation &lt; 135 or 225 ≤ rotation &lt; 315) width and height
		/// are swapped around the same center; any other rotation, including negative values or 360
		/// and above, returns an unchanged copy. Example: (0,0,100,40) at 90 has difference 60 and
		/// becomes (30,-30,40,100), still centered on (50,20).
		/// </summary>
		private static RectangleF SwapForRotation(double rotation, RectangleF rect)
		{
			float difference = Math.Abs(rect.Width - rect.Height);
			RectangleF result = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
			if (rect.Width > rect.Height)
			{
				if ((rotation >= 45.0 && rotation < 135.0) || (rotation >= 225.0 && rotation < 315.0))
				{
					result.X += difference / 2f;
					result.Y -= difference / 2f;
					result.Width = rect.Height;
					result.Height = rect.Width;
				}
			}
			else if ((rotation >= 45.0 && rotation < 135.0) || (rotation >= 225.0 && rotation < 315.0))
			{
				result.X -= difference / 2f;
				result.Y += difference / 2f;
				result.Width = rect.Height;
				result.Height = rect.Width;
			}
			return result;
		}

		/// <summary>
		/// Lays out the shape's child runs through TextLayoutEngine. Alignment and line alignment
		/// come from the horizontal and vertical settings, and direction and orientation come from
		/// the shape. Only the layout rectangle and the angle handed to the engine depend on the
		/// rotation case.
		/// </summary>
		private static void DrawRichText(RenderContext context, ShapeObject shapeObject, RectangleF bounds, int angle, TextAlignmentType horizontal, TextAlignmentType vertical)
		{
			TextFormatOptions options = new TextFormatOptions();
			options.SetTextDirection(shapeObject.GetTextDirection());
			options.SetTextOrientation(shapeObject.GetOrientation());
			options.SetAlignment(BrushFactory2.ToStringAlignment(horizontal));
			options.SetLineAlignment(BrushFactory2.ToStringAlignment(vertical));
			RectangleF layout = bounds;
			if (angle == 0)
			{
				// At angle 0 the layout becomes the axis-aligned box of the bounds rotated by the
				// shape's rotation about their own center; a rotation of 0 leaves the bounds
				// unchanged.
				layout = BrushFactory2.RotateRectangleAround(bounds, (float)shapeObject.GetRotation());
			}
			else if (!shapeObject.shape.GetTextAlignment().RotateTextWithShape && Math.Abs(angle) == 90)
			{
				// The center is truncated to whole pixels through Point, so a center x of 50.75
				// becomes 50.
				Point center = new Point((int)(bounds.Left + bounds.Width / 2f), (int)(bounds.Top + bounds.Height / 2f));
				context.TranslateTransform((float)center.X, (float)center.Y);
				context.RotateTransform((float)(-angle));
				// Bounds swapped and centered on the new origin: 100 wide by 40 high gives
				// (-20,-50,40,100). The angle is then reset to 0 so the engine does not rotate
				// again.
				layout = new RectangleF(-(bounds.Height / 2f), -(bounds.Width / 2f), bounds.Height, bounds.Width);
				angle = 0;
			}
			TextLayoutEngine engine = new TextLayoutEngine(context, shapeObject.IsEnabled(), layout, options, shapeObject.GetChildren(), shapeObject.GetFont(), shapeObject.HasText(), shapeObject.rotationApplied, shapeObject.GetAutoShapeType());
			// The engine's rotated flag follows horizontal center alignment: the text frame's own
			// alignment when the shape has a frame, otherwise the alignment passed in.
			if (shapeObject.shape.textFrame != null)
			{
				engine.SetRotated(shapeObject.shape.GetTextAlignment().GetHorizontalAlignment() == TextAlignmentType.Center);
			}
			else
			{
				engine.SetRotated(horizontal == TextAlignmentType.Center);
			}
			engine.DrawText((float)(-angle), shapeObject.shape.TextShapeType);
		}

		/// <summary>
		/// Draws one character into a vertical-layout cell whose top-left is (x,y). Characters that
		/// CharClassifier reports as rotated are turned 90 degrees inside a saved graphics state
		/// that is restored afterward; two ideographic punctuation marks get special placement.
		/// </summary>
		private static void DrawVerticalChar(RenderContext context, string character, float x, float y, SizeF cellSize, SizeF charSize, Font font, Brush brush)
		{
			if (CharClassifier.IsRotatedChar(character[0]))
			{
				GraphicsState state = context.Save();
				if (character[0] == '\u3002')
				{
					PointF center = new PointF(x + cellSize.Width / 2f, y + cellSize.Height / 2f);
					// The ideographic full stop is mirrored about the vertical line through the
					// cell center. Matrix operations prepend by default, so points are shifted by
					// an eighth of the cell first, then rotated 90 degrees about the center, then
					// mirrored.
					Matrix matrix = new Matrix(-1f, 0f, 0f, 1f, center.X * 2f, 0f);
					matrix.RotateAt(90f, new PointF(center.X, center.Y));
					matrix.Translate(-cellSize.Height / 8f, -cellSize.Width / 8f);
					context.MultiplyTransform(matrix);
					context.DrawString(character, font, brush, x, y);
				}
				else
				{
					// Other rotated characters: the origin moves to the cell center, turns 90
					// degrees, and the character is drawn half a cell up and left so it stays
					// centered.
					context.TranslateTransform(x + cellSize.Width / 2f, y + cellSize.Height / 2f);
					context.RotateTransform(90f);
					context.DrawString(character, font, brush, -cellSize.Width / 2f, -cellSize.Height / 2f);
				}
				context.RestoreState(state);
				return;
			}
			// The ideographic comma is drawn half a cell to the right and five eighths of a cell
			// higher than the cell origin.
			if (character[0] == '\u3001')
			{
				context.DrawString(character, font, brush, x + cellSize.Width / 2f, y - cellSize.Height * 5f / 8f);
				return;
			}
			// Ordinary characters are centered across the cell: with a 12-wide cell and an 8-wide
			// glyph, x moves 2 to the right.
			context.DrawString(character, font, brush, x - (charSize.Width - cellSize.Width) / 2f, y);
		}

		/// <summary>
		/// Draws text as vertical columns: characters stack downward one cell at a time, and
		/// columns advance by one cell width, leftward for RightToLeft and rightward otherwise. The
		/// block is first measured and aligned inside the box, then the text is split on a
		/// string-table regex. Separators advance the cursor, and a newline in a separator forces a
		/// new column.
		/// </summary>
		public static void DrawWrappedText(RenderContext context, string text, Font font, Color color, float left, float top, float width, float height, TextAlignmentType horizontal, TextAlignmentType vertical, TextDirectionType direction)
		{
			if (text == null)
			{
				return;
			}
			// Measured with the same cell size and wrapping rules used below, so the alignment
			// offsets match what is drawn.
			Size textSize = BrushFactory2.MeasureVerticalText(context, text, font, new SizeF(width, height));
			if (horizontal == TextAlignmentType.Center)
			{
				// Centering moves the block by half the spare width: box 100, block 30 gives left
				// + 35.
				left += (width - textSize.Width) / 2f;
			}
			if (horizontal == TextAlignmentType.Right)
			{
				left = left + width - textSize.Width;
			}
			if (vertical == TextAlignmentType.Center)
			{
				top += (height - textSize.Height) / 2f;
			}
			else if (vertical == TextAlignmentType.Bottom)
			{
				top = top + height - textSize.Height;
			}
			// From here on, width and height are the block size, so the wrap tests below compare
			// against the measured block rather than the original box.
			width = textSize.Width;
			height = textSize.Height;
			// Cell width is the measured sample width rounded up. Cell height averages the
			// measured height with font.Height, and font.Height / 2 is integer division: measured
			// 16 and font.Height 15 give ceil(8 + 7) = 15.
			SizeF cell = context.MeasureString8(StringTable.GetString(-301457173), font);
			cell.Width = (float)BrushFactory2.CeilingToInt((double)cell.Width);
			cell.Height = (float)BrushFactory2.CeilingToInt((double)(cell.Height / 2f + font.Height / 2));
			Brush brush = new SolidBrush(color);
			try
			{
				float columnX = left;
				if (direction == TextDirectionType.RightToLeft)
				{
					// Right-to-left layout starts with its first column at the right edge of the
					// block.
					columnX = left + width - cell.Width;
				}
				float rowY = top;
				// A new Regex is built on every call from a string-table pattern; its matches
				// separate the text into segments that are drawn, and separators that only move
				// the cursor.
				Regex breakRegex = new Regex(StringTable.GetString(-300963981));
				MatchCollection matches = breakRegex.Matches(text);
				if (matches.Count > 0)
				{
					int lastCentered = -1;
					for (int index = 0; index < matches.Count; index++)
					{
						// Segment i is the text between the end of match i-1 and the start of
						// match i; the first segment runs from index 0 and is empty when the first
						// match starts at 0.
						string segment = string.Empty;
						if (index == 0)
						{
							if (matches[index].Index != 0)
							{
								segment = text.Substring(0, matches[index].Index);
							}
						}
						else
						{
							segment = text.Substring(matches[index - 1].Index + matches[index - 1].Length, matches[index].Index - (matches[index - 1].Index + matches[index - 1].Length));
						}
						// A segment that would overflow a column that already has characters
						// starts in a fresh column instead. A segment longer than a whole column
						// still breaks inside the character loop.
						if (rowY != top && rowY + cell.Height * segment.Length > height + top)
						{
							if (direction == TextDirectionType.RightToLeft)
							{
								columnX -= cell.Width;
							}
							else
							{
								columnX += cell.Width;
							}
							rowY = top;
						}
						// Vertical centering is worked out once for a run of segments;
						// lastCentered holds the last segment index already included, so the
						// offset is not applied again until the loop passes that group.
						if (vertical == TextAlignmentType.Center && lastCentered < index)
						{
							float blockHeight = 0f;
							string nextSegment = null;
							// Adds up the height of successive segments while they still fit.
							// Separators without a newline add one cell per character, and the
							// scan stops at the first segment that no longer fits.
							for (int next = index; next < matches.Count; next++)
							{
								if (next == 0)
								{
									if (matches[next].Index != 0)
									{
										nextSegment = text.Substring(0, matches[next].Index);
									}
								}
								else
								{
									nextSegment = text.Substring(matches[next - 1].Index + matches[next - 1].Length, matches[next].Index - (matches[next - 1].Index + matches[next - 1].Length));
								}
								// nextSegment stays null only when the first match starts at index
								// 0, which ends the scan with blockHeight 0.
								if (nextSegment == null || height - blockHeight < nextSegment.Length * cell.Height)
								{
									break;
								}
								lastCentered = next;
								blockHeight += nextSegment.Length * cell.Height;
								if (matches[next].Value.IndexOf('\n') == -1)
								{
									blockHeight += matches[next].Value.Length * cell.Height;
								}
							}
							// Half the unused height goes above the group: height 100 and group 60
							// move rowY down by 20.
							if (height > blockHeight)
							{
								rowY += (height - blockHeight) / 2f;
							}
						}
						// Each character is drawn and the cursor moves down one cell. On overflow
						// the column advances and charIndex-- retries the same character at the
						// top. The rowY != top guard stops an endless retry when a single cell is
						// taller than the block.
						for (int charIndex = 0; charIndex < segment.Length; charIndex++)
						{
							string character = segment.Substring(charIndex, 1);
							SizeF charSize = context.MeasureString8(character, font);
							if (rowY + cell.Height > top + height && rowY != top)
							{
								if (direction == TextDirectionType.RightToLeft)
								{
									columnX -= cell.Width;
								}
								else
								{
									columnX += cell.Width;
								}
								rowY = top;
								// The rest of the segment is recentered in the new column: 3
								// characters left with 15-pixel cells in a 100-high block gives
								// 45, so rowY becomes top + 27.5.
								if (vertical == TextAlignmentType.Center)
								{
									float remaining = 0f;
									for (int rest = charIndex; rest < segment.Length; rest++)
									{
										remaining += cell.Height;
									}
									if (remaining < height)
									{
										rowY += (height - remaining) / 2f;
									}
								}
								charIndex--;
							}
							else
							{
								BrushFactory2.DrawVerticalChar(context, character, columnX, rowY, cell, charSize, font, brush);
								rowY += cell.Height;
							}
						}
						// Characters before the newline each move the cursor down one cell; the
						// newline itself always starts a new column; characters after it each move
						// down one cell there. Any overflow during these moves jumps to a new
						// column and stops that loop.
						int newLine = matches[index].Value.IndexOf('\n');
						if (newLine >= 0)
						{
							for (int step = 0; step < newLine; step++)
							{
								if (rowY + cell.Height > top + height && rowY != top)
								{
									if (direction == TextDirectionType.RightToLeft)
									{
										columnX -= cell.Width;
									}
									else
									{
										columnX += cell.Width;
									}
									rowY = top;
									break;
								}
								rowY += cell.Height;
							}
							if (direction == TextDirectionType.RightToLeft)
							{
								columnX -= cell.Width;
							}
							else
							{
								columnX += cell.Width;
							}
							rowY = top;
							for (int step = newLine + 1; step < matches[index].Length; step++)
							{
								if (rowY + cell.Height > top + height && rowY != top)
								{
									if (direction == TextDirectionType.RightToLeft)
									{
										columnX -= cell.Width;
									}
									else
									{
										columnX += cell.Width;
									}
									rowY = top;
									break;
								}
								rowY += cell.Height;
							}
						}
						else
						{
							// A separator without a newline moves the cursor down one cell per
							// character, wrapping once if it overflows.
							for (int step = 0; step < matches[index].Length; step++)
							{
								if (rowY + cell.Height > top + height && rowY != top)
								{
									if (direction == TextDirectionType.RightToLeft)
									{
										columnX -= cell.Width;
									}
									else
									{
										columnX += cell.Width;
									}
									rowY = top;
									break;
								}
								rowY += cell.Height;
							}
						}
						// After the last separator, the text after it is laid out with the same
						// rules as the other segments.
						if (index == matches.Count - 1)
						{
							segment = text.Substring(matches[index].Index + matches[index].Length, text.Length - (matches[index].Index + matches[index].Length));
							if (rowY != top && rowY + cell.Height * segment.Length > height + top)
							{
								if (direction == TextDirectionType.RightToLeft)
								{
									columnX -= cell.Width;
								}
								else
								{
									columnX += cell.Width;
								}
								rowY = top;
							}
							// The trailing segment is centered only when it starts at the top of a
							// column and fits there whole.
							if (rowY == top && rowY + segment.Length * cell.Height < top + height && vertical == TextAlignmentType.Center)
							{
								rowY += (height - segment.Length * cell.Height) / 2f;
							}
							for (int charIndex = 0; charIndex < segment.Length; charIndex++)
							{
								string character = segment.Substring(charIndex, 1);
								SizeF charSize = context.MeasureString8(character, font);
								if (rowY + cell.Height > top + height && rowY != top)
								{
									if (direction == TextDirectionType.RightToLeft)
									{
										columnX -= cell.Width;
									}
									else
									{
										columnX += cell.Width;
									}
									rowY = top;
									if (vertical == TextAlignmentType.Center)
									{
										float remaining = 0f;
										for (int rest = charIndex; rest < segment.Length; rest++)
										{
											remaining += cell.Height;
										}
										if (remaining < height)
										{
											rowY += (height - remaining) / 2f;
										}
									}
									charIndex--;
								}
								else
								{
									BrushFactory2.DrawVerticalChar(context, character, columnX, rowY, cell, charSize, font, brush);
									rowY += cell.Height;
								}
							}
						}
					}
					return;
				}
				// No separators: the whole text goes through the same per-character wrap and
				// centering as a segment.
				for (int charIndex = 0; charIndex < text.Length; charIndex++)
				{
					string character = text.Substring(charIndex, 1);
					SizeF charSize = context.MeasureString8(character, font);
					if (rowY + cell.Height > top + height && rowY != top)
					{
						if (direction == TextDirectionType.RightToLeft)
						{
							columnX -= cell.Width;
						}
						else
						{
							columnX += cell.Width;
						}
						rowY = top;
						if (vertical == TextAlignmentType.Center)
						{
							float remaining = 0f;
							for (int rest = charIndex; rest < text.Length; rest++)
							{
								remaining += cell.Height;
							}
							if (remaining < height)
							{
								rowY += (height - remaining) / 2f;
							}
						}
						charIndex--;
					}
					else
					{
						BrushFactory2.DrawVerticalChar(context, character, columnX, rowY, cell, charSize, font, brush);
						rowY += cell.Height;
					}
				}
			}
			finally
			{
				// The brush is disposed even if measuring or drawing throws.
				brush.Dispose();
			}
		}

		/// <summary>
		/// Follows the same stepping as DrawWrappedText without drawing: totalWidth counts columns
		/// times cell width, and maxHeight is the tallest column. Once a character-level wrap
		/// happens, the reported height is the column height at the last such wrap. Null or empty
		/// text returns 0 by 0, but the cell is measured first.
		/// </summary>
		private static Size MeasureVerticalText(RenderContext context, string text, Font font, SizeF available)
		{
			SizeF cell = context.MeasureString8(StringTable.GetString(-301457173), font);
			cell.Width = (float)BrushFactory2.CeilingToInt((double)cell.Width);
			cell.Height = (float)BrushFactory2.CeilingToInt((double)(cell.Height / 2f + font.Height / 2));
			if (text == null || text.Length == 0)
			{
				return new Size(0, 0);
			}
			// Width starts at one column and height at one cell, so any non-empty text is at least
			// one cell in each direction.
			float totalWidth = cell.Width;
			float maxHeight = cell.Height;
			bool wrapped = false;
			float wrappedHeight = 0f;
			float columnHeight = 0f;
			Regex breakRegex = new Regex(StringTable.GetString(-300963981));
			MatchCollection matches = breakRegex.Matches(text);
			if (matches.Count > 0)
			{
				for (int index = 0; index < matches.Count; index++)
				{
					string segment = string.Empty;
					if (index == 0)
					{
						if (matches[index].Index != 0)
						{
							segment = text.Substring(0, matches[index].Index);
						}
					}
					else
					{
						segment = text.Substring(matches[index - 1].Index + matches[index - 1].Length, matches[index].Index - (matches[index - 1].Index + matches[index - 1].Length));
					}
					// The same move-to-next-column rule as in drawing; it does not count as a wrap
					// for the reported height.
					if (columnHeight != 0f && columnHeight + cell.Height * segment.Length > available.Height)
					{
						totalWidth += cell.Width;
						columnHeight = 0f;
					}
					for (int charIndex = 0; charIndex < segment.Length; charIndex++)
					{
						// Example with available height 100 and 15-pixel cells, 10 characters: six
						// fit (90), the seventh wraps with wrappedHeight 90, and the last four
						// reach 60; the result is two columns wide and 90 high.
						if (columnHeight + cell.Height > available.Height && columnHeight != 0f)
						{
							totalWidth += cell.Width;
							wrappedHeight = columnHeight;
							columnHeight = 0f;
							wrapped = true;
							charIndex--;
						}
						else
						{
							columnHeight += cell.Height;
						}
					}
					if (columnHeight > maxHeight)
					{
						maxHeight = columnHeight;
					}
					int newLine = matches[index].Value.IndexOf('\n');
					if (newLine >= 0)
					{
						for (int step = 0; step < newLine; step++)
						{
							if (columnHeight + cell.Height > available.Height && columnHeight != 0f)
							{
								totalWidth += cell.Width;
								columnHeight = 0f;
								break;
							}
							columnHeight += cell.Height;
						}
						// A newline in a separator always adds a column, even if the column is
						// empty.
						totalWidth += cell.Width;
						columnHeight = 0f;
						for (int step = newLine + 1; step < matches[index].Length; step++)
						{
							if (columnHeight + cell.Height > available.Height && columnHeight != 0f)
							{
								totalWidth += cell.Width;
								columnHeight = 0f;
								break;
							}
							columnHeight += cell.Height;
						}
					}
					else
					{
						for (int step = 0; step < matches[index].Length; step++)
						{
							if (columnHeight + cell.Height > available.Height && columnHeight != 0f)
							{
								totalWidth += cell.Width;
								columnHeight = 0f;
								break;
							}
							columnHeight += cell.Height;
						}
					}
					if (index == matches.Count - 1)
					{
						segment = text.Substring(matches[index].Index + matches[index].Length, text.Length - (matches[index].Index + matches[index].Length));
						if (columnHeight != 0f && columnHeight + cell.Height * segment.Length > available.Height)
						{
							totalWidth += cell.Width;
							columnHeight = 0f;
						}
						for (int charIndex = 0; charIndex < segment.Length; charIndex++)
						{
							if (columnHeight + cell.Height > available.Height && columnHeight != 0f)
							{
								totalWidth += cell.Width;
								wrappedHeight = columnHeight;
								columnHeight = 0f;
								wrapped = true;
								charIndex--;
							}
							else
							{
								columnHeight += cell.Height;
							}
						}
						if (columnHeight > maxHeight)
						{
							maxHeight = columnHeight;
						}
					}
				}
			}
			else
			{
				for (int charIndex = 0; charIndex < text.Length; charIndex++)
				{
					if (columnHeight + cell.Height > available.Height && columnHeight != 0f)
					{
						totalWidth += cell.Width;
						wrappedHeight = columnHeight;
						columnHeight = 0f;
						wrapped = true;
						charIndex--;
					}
					else
					{
						columnHeight += cell.Height;
					}
				}
				if (columnHeight > maxHeight)
				{
					maxHeight = columnHeight;
				}
			}
			// After any character-level wrap, the height of a full column sets the block height,
			// even if a later column was taller.
			if (wrapped)
			{
				maxHeight = wrappedHeight;
			}
			// Adding 0.5 before the cast rounds non-negative sizes to the nearest pixel: 29.5
			// becomes 30.
			return new Size((int)(totalWidth + 0.5f), (int)(maxHeight + 0.5f));
		}

		/// <summary>
		/// Three cases by absolute angle: 0 draws into the bounds; exactly 90 turns the context
		/// about the bounds center and draws into the swapped rectangle; any other angle measures
		/// the text on one line, turns, and draws it centered. Rotated cases save and restore the
		/// graphics state, and every path disposes its brush and format.
		/// </summary>
		private static void DrawRotatedText(RenderContext context, ShapeObject shapeObject, RectangleF bounds, string text, int angle, Font font, Color color, TextAlignmentType horizontal, TextAlignmentType vertical)
		{
			StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
			Brush brush = new SolidBrush(color);
			stringFormat.Alignment = BrushFactory2.ToStringAlignment(horizontal);
			stringFormat.LineAlignment = BrushFactory2.ToStringAlignment(vertical);
			GraphicsState graphicsState = null;
			int absoluteAngle = Math.Abs(angle);
			if (absoluteAngle == 0)
			{
				context.DrawString(text, font, brush, bounds, stringFormat);
				brush.Dispose();
				stringFormat.Dispose();
				return;
			}
			if (absoluteAngle != 90)
			{
				graphicsState = context.Save();
				// The bounds diagonal is the widest the rotated text can be: a 30 by 40 box allows
				// 50.
				double diagonal = Math.Sqrt(Math.Pow((double)bounds.Width, 2.0) + Math.Pow((double)bounds.Height, 2.0));
				// NoWrap keeps the measured text on one line, so the centered layout rectangle
				// matches what is drawn.
				stringFormat.FormatFlags = StringFormatFlags.NoWrap;
				SizeF textSize = context.MeasureString3(text, font, (int)diagonal, stringFormat);
				context.TranslateTransform(bounds.Left + bounds.Width / 2f, bounds.Top + bounds.Height / 2f);
				context.RotateTransform((float)(-angle));
				RectangleF layoutRectangle = new RectangleF(-textSize.Width / 2f, -textSize.Height / 2f, textSize.Width, textSize.Height);
				context.DrawString(text, font, brush, layoutRectangle, stringFormat);
				context.RestoreState(graphicsState);
				brush.Dispose();
				stringFormat.Dispose();
				return;
			}
			graphicsState = context.Save();
			Point point = new Point((int)(bounds.Left + bounds.Width / 2f), (int)(bounds.Top + bounds.Height / 2f));
			context.TranslateTransform((float)point.X, (float)point.Y);
			context.RotateTransform((float)(-angle));
			// Width and height are swapped and the rectangle is centered on the turned origin, as
			// in DrawRichText's quarter-turn case.
			bounds = new RectangleF(-(bounds.Height / 2f), -(bounds.Width / 2f), bounds.Height, bounds.Width);
			context.DrawString(text, font, brush, bounds, stringFormat);
			context.RestoreState(graphicsState);
			brush.Dispose();
			stringFormat.Dispose();
		}

		private static double PointsToPixels(ShapeRenderer2 renderer, double points)
		{
			// Converts points at 72 per inch into pixels at the current dpi; 96 dpi gives a factor
			// of about 1.33.
			return points * (UnitConverter3.GetDpi() / 72.0);
		}

		/// <summary>
		/// Draws text line by line at the left and top margins of the text body. The text is split
		/// on a string-table regex and each line is measured with FontMetrics. A single line is
		/// drawn into the bounds with the given format; with more lines, each is drawn at an
		/// increasing vertical offset, and a line wider than the renderer is split into fixed-size
		/// chunks.
		/// </summary>
		private static void DrawMultilineText(ShapeRenderer2 renderer, RenderContext context, string text, Font font, Color color, RectangleF bounds, StringFormat format)
		{
			ShapeTextAlignment shapeTextAlignment = renderer.shape.TextBody.TextAlignment;
			// Margins are stored in points and converted with the current dpi before being added
			// to the bounds origin.
			double left = (double)bounds.Left + BrushFactory2.PointsToPixels(renderer, shapeTextAlignment.LeftMarginPt);
			double textTop = (double)bounds.Top + BrushFactory2.PointsToPixels(renderer, shapeTextAlignment.TopMarginPt);
			Regex regex = new Regex(StringTable.GetString(-301179487));
			string[] lines = regex.Split(text);
			int count = lines.Length;
			Size[] sizes = new Size[count];
			int lineWidth = 0;
			int offset = 0;
			int lineHeight = 20;
			for (int index = 0; index < count; index++)
			{
				sizes[index] = FontMetrics.MeasureText(font.Name, (float)font.Size, lines[index], font.Style);
				if (count <= 1)
				{
					context.DrawString(lines[index], font, new SolidBrush(color), bounds, format);
				}
				else
				{
					lineWidth = sizes[index].Width;
					if (lineWidth > renderer.GetWidth())
					{
						ArrayList parts = BrushFactory2.SplitToFit(lines[index], context, font, (float)lineWidth, renderer);
						for (int part = 0; part < parts.Count; part++)
						{
							// Each chunk is drawn 16 pixels below the previous one, on top of the
							// normal line advance added after the loop.
							context.DrawString((string)parts[part], font, new SolidBrush(color), (float)left, (float)textTop + offset, format);
							offset += 16;
						}
					}
					else
					{
						context.DrawString(lines[index], font, new SolidBrush(color), (float)left, (float)textTop + offset, format);
					}
				}
				// The offset grows by lineHeight before lineHeight is updated, so each line is
				// spaced by the previous line's height (20 for the first). Heights of 18 then 22
				// put lines at 0 and 20, and the third at 38. A zero height keeps the old value.
				offset += lineHeight;
				if (sizes[index].Height > 0)
				{
					lineHeight = sizes[index].Height;
				}
			}
		}

		/// <summary>
		/// Cuts text into equal runs of characters. Run length is the renderer width divided by the
		/// width of the first character, measured with the text body's default font, minus 0.75.
		/// Width 100 and a measured 8.75 give runs of 12, and the last run takes what is left. The
		/// text must be non-empty, since Substring(0, 1) throws on an empty string.
		/// </summary>
		private static ArrayList SplitToFit(string text, RenderContext context, Font font, float width, ShapeRenderer2 renderer)
		{
			ArrayList parts = new ArrayList();
			FontSettingCollection textBody = renderer.shape.TextBody;
			string first = text.Substring(0, 1);
			float charWidth = FontMetrics.MeasureText(textBody.GetDefaultFont().Name, (float)textBody.GetDefaultFont().DoubleSize, first, textBody.GetDefaultFont().GetStyle()).Width - 0.75f;
			int length = text.Length;
			int chunk = (int)(renderer.GetWidth() / charWidth);
			// At least one character per run, so the loop always advances.
			if (chunk < 1)
			{
				chunk = 1;
			}
			int position = 0;
			while (position < length)
			{
				if (length - position < chunk)
				{
					chunk = length - position;
				}
				string value = text.Substring(position, chunk);
				parts.Add(value);
				position += chunk;
			}
			return parts;
		}

		/// <summary>
		/// Used for both axes: Center maps to Center, Left and Top to Near, Right and Bottom to
		/// Far, and any other value to Near.
		/// </summary>
		public static StringAlignment ToStringAlignment(TextAlignmentType alignment)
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
		/// Ceiling then cast: 2.1 gives 3, and -2.1 gives -2.
		/// </summary>
		internal static int CeilingToInt(double value)
		{
			return (int)Math.Ceiling(value);
		}

		/// <summary>
		/// Floor then cast: 2.9 gives 2, and -2.1 gives -3.
		/// </summary>
		internal static int FloorToInt(double value)
		{
			return (int)Math.Floor(value);
		}

		/// <summary>
		/// Adds 0.5 and truncates toward zero, which rounds half up only for non-negative values:
		/// 2.5 gives 3, but -2.5 and -2.7 both give -2.
		/// </summary>
		internal static int RoundToInt(double value)
		{
			return (int)(value + 0.5);
		}

		/// <summary>
		/// Measures text and tightens the width to the drawn pixels. Null or empty text gives width
		/// 0 and one line of height. Text matching a string-table regex takes a marker-based
		/// measurement; other text is measured, then partly drawn into a small bitmap and scanned
		/// from the right for the last inked column.
		/// </summary>
		public static SizeF MeasureTextSize(RenderContext context, string text, Font font, SizeF layoutSize)
		{
			int lineHeight = BrushFactory2.CeilingToInt((double)context.ActiveSettings().GetFontHeight(font));
			if (text == null || text.Length == 0)
			{
				return new SizeF(0f, (float)lineHeight);
			}
			Regex spaceRegex = new Regex(StringTable.GetString(-301179452));
			// The regex is tested on the whole text and again on its last character alone.
			if (spaceRegex.IsMatch(text) || spaceRegex.IsMatch(text.Substring(text.Length - 1)))
			{
				StringFormat trailingFormat = new StringFormat(StringFormatFlags.MeasureTrailingSpaces);
				SizeF measured = context.MeasureString5(text, font, new PointF(0f, 0f), trailingFormat);
				trailingFormat.Dispose();
				// Heights above 1.5 lines mean wrapped text, which is returned as measured,
				// trailing spaces included.
				if (measured.Height > (float)lineHeight * 1.5f)
				{
					return measured;
				}
				string marker = StringTable.GetString(-300959710);
				// The text is enclosed between two copies of a string-table marker and measured
				// recursively with an unbounded layout; subtracting two marker widths leaves the
				// text's own advance width.
				string enclosed = marker + text + marker;
				SizeF unlimited = new SizeF(2.1474836E+09f, 2.1474836E+09f);
				SizeF markerSize = BrushFactory2.MeasureTextSize(context, marker, font, unlimited);
				SizeF enclosedSize = BrushFactory2.MeasureTextSize(context, enclosed, font, unlimited);
				// Enclosed 50 wide and marker 10 wide give 30; a result of 0 or less falls back to
				// a fifth of the line height, so 15 gives 3.
				float width = ((enclosedSize.Width - 2f * markerSize.Width > 0f) ? (enclosedSize.Width - 2f * markerSize.Width) : ((float)lineHeight / 5f));
				return new SizeF(width, measured.Height);
			}
			else
			{
				StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
				stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
				SizeF textSize = context.MeasureString4(text, font, layoutSize, stringFormat);
				bool padded = false;
				// Single-line text gets a string-table suffix and one line height of extra layout
				// width, then is measured again; padded selects the middle-row scan below.
				if (textSize.Height < (float)lineHeight * 1.5f)
				{
					text += StringTable.GetString(-301367945);
					layoutSize.Width += (float)lineHeight;
					textSize = context.MeasureString4(text, font, layoutSize, stringFormat);
					padded = true;
				}
				int height = BrushFactory2.CeilingToInt((double)textSize.Height);
				// Zero height or less than one pixel of width skips the bitmap pass and returns
				// the typographic measurement.
				if (height < 1 || textSize.Width < 1f)
				{
					stringFormat.Dispose();
					return textSize;
				}
				// The bitmap covers only a tenth of the text width, at least 10 pixels. The text
				// is drawn right-aligned into it, so only its right end is rendered and scanned.
				int bitmapWidth = (int)(textSize.Width * 0.1);
				if (bitmapWidth < 10)
				{
					bitmapWidth = 10;
				}
				Bitmap bitmap = new Bitmap(bitmapWidth, height);
				Graphics graphics = Graphics.FromImage(bitmap);
				// Measured width 100.3 starts the scan at 101.
				float width = BrushFactory2.CeilingToInt((double)textSize.Width);
				if (!padded)
				{
					graphics.Clear(Color.White);
					RectangleF layoutRectangle = new RectangleF((float)bitmapWidth - width, 0f, width, (float)height);
					graphics.DrawString(text, font, Brushes.Black, layoutRectangle, stringFormat);
					// Every column scanned from the right costs one pixel and is added back at the
					// first column with any non-white pixel: three blank columns before ink turn
					// 101 into 98. A fully blank bitmap removes its whole width.
					for (int column = bitmapWidth - 1; column >= 0; column--)
					{
						width -= 1f;
						int row = 0;
						while (row < height && bitmap.GetPixel(column, row).R == 255)
						{
							row++;
						}
						if (row < height)
						{
							width += 1f;
							break;
						}
					}
				}
				else
				{
					graphics.Clear(Color.White);
					graphics.DrawString(text, font, Brushes.Black, (float)bitmapWidth - width, 0f, stringFormat);
					// Padded text checks only the pixel on the middle row of the first line, and
					// the column where ink is found is not added back: three blank columns then
					// ink turn 101 into 97.
					for (int column = bitmapWidth - 1; column >= 0; column--)
					{
						width -= 1f;
						Color pixel = bitmap.GetPixel(column, lineHeight / 2);
						if (pixel.R != 255)
						{
							break;
						}
					}
				}
				if (bitmap != null)
				{
					bitmap.Dispose();
				}
				if (graphics != null)
				{
					graphics.Dispose();
				}
				stringFormat.Dispose();
				// A width driven below zero by the scan falls back to the typographic width.
				if (width < 0f)
				{
					width = textSize.Width;
				}
				return new SizeF(width, (float)height);
			}
		}

		internal static float QuarterValue(float value)
		{
			return value / 4f;
		}

		/// <summary>
		/// Collects points that the line and its arrowheads may reach: the four corners of the
		/// renderer rectangle, two points across each line end spread perpendicular to the line,
		/// and extra points for diamond and oval heads. Unless rotation is already applied, the
		/// points are rotated about the rectangle center, and their bounding box is returned.
		/// </summary>
		internal static RectangleF GetTextBounds(ShapeRenderer2 renderer)
		{
			LineEndSettings line = renderer.GetRightHandle();
			ArrayList points = new ArrayList();
			points.Add(new PointF(renderer.GetLeft(), renderer.GetTop()));
			points.Add(new PointF(renderer.GetLeft(), renderer.GetRectangle().Bottom));
			points.Add(new PointF(renderer.GetRectangle().Right, renderer.GetTop()));
			points.Add(new PointF(renderer.GetRectangle().Right, renderer.GetRectangle().Bottom));
			if (!line.IsNone())
			{
				float weight = line.GetWeight();
				float arrowLength = 0f;
				float arrowHeight = 0f;
				// Arrow sizing treats any weight under 3 as 3.
				if (weight < 3f)
				{
					weight = 3f;
				}
				// Head width is 2, 3 or 5 times the weight for Narrow, Medium and Wide, and head
				// length is 2, 3 or 5 times for Short, Medium and Long; an Open head adds 2
				// weights to both. Weight 1 (raised to 3) with Medium settings gives 9 and 9, or
				// 15 and 15 for Open.
				switch (line.GetBeginArrowWidth())
				{
				case ArrowHeightKind.Medium:
					arrowHeight = 3f * weight;
					break;
				case ArrowHeightKind.Narrow:
					arrowHeight = 2f * weight;
					break;
				case ArrowHeightKind.Wide:
					arrowHeight = 5f * weight;
					break;
				}
				switch (line.GetBeginArrowLength())
				{
				case ArrowLengthSize.Medium:
					arrowLength = 3f * weight;
					break;
				case ArrowLengthSize.Short:
					arrowLength = 2f * weight;
					break;
				case ArrowLengthSize.Long:
					arrowLength = 5f * weight;
					break;
				}
				if (line.GetBeginArrow() == ArrowKind.Open)
				{
					arrowLength += 2f * weight;
					arrowHeight += 2f * weight;
				}
				double diagonal = Math.Sqrt(Math.Pow((double)renderer.GetWidth(), 2.0) + Math.Pow((double)renderer.GetHeight(), 2.0));
				double offsetX = 0.0;
				double offsetY = 0.0;
				ArrowKind arrow = line.GetBeginArrow();
				// Arrow, stealth and open heads pull the tip back along the diagonal by the head
				// width: a 30 by 40 shape with width 10 gives diagonal 50 and offsets (6, 8).
				if (arrow == ArrowKind.Arrow || arrow == ArrowKind.Stealth || arrow == ArrowKind.Open)
				{
					offsetX = renderer.GetWidth() * arrowHeight / diagonal;
					offsetY = renderer.GetHeight() * arrowHeight / diagonal;
				}
				double tipX;
				// flipMode 1 or 2 puts the begin tip on the left edge, 1 or 4 on the top edge; any
				// other value uses the right and bottom edges.
				if (renderer.flipMode == 1 || renderer.flipMode == 2)
				{
					tipX = renderer.GetLeft() + offsetX;
				}
				else
				{
					tipX = renderer.GetRectangle().Right - offsetX;
				}
				double tipY;
				if (renderer.flipMode == 1 || renderer.flipMode == 4)
				{
					tipY = renderer.GetTop() + offsetY;
				}
				else
				{
					tipY = renderer.GetRectangle().Bottom - offsetY;
				}
				double startX;
				double startY;
				double endX;
				double endY;
				// These two points only set the direction that GetPerpendicularPoints uses for the
				// perpendicular; which corner comes first follows flipMode.
				switch (renderer.flipMode)
				{
				case 1:
					startX = renderer.GetRectangle().X;
					startY = renderer.GetRectangle().Y;
					endX = renderer.GetRectangle().Right;
					endY = renderer.GetRectangle().Bottom;
					break;
				case 2:
					startX = renderer.GetRectangle().X;
					startY = renderer.GetRectangle().Bottom;
					endX = renderer.GetRectangle().Right;
					endY = renderer.GetRectangle().Y;
					break;
				case 3:
					startX = renderer.GetRectangle().Right;
					startY = renderer.GetRectangle().Bottom;
					endX = renderer.GetRectangle().X;
					endY = renderer.GetRectangle().Y;
					break;
				case 4:
					startX = renderer.GetRectangle().Right;
					startY = renderer.GetRectangle().Y;
					endX = renderer.GetRectangle().X;
					endY = renderer.GetRectangle().Bottom;
					break;
				default:
					startX = renderer.GetRectangle().X;
					startY = renderer.GetRectangle().Y;
					endX = renderer.GetRectangle().Right;
					endY = renderer.GetRectangle().Bottom;
					break;
				}
				double capSize = arrowLength;
				PointF[] beginPoints;
				if (line.GetBeginArrow() == ArrowKind.None)
				{
					// With no begin arrow, the spread is the line weight at the start corner
					// rather than a head length at the tip.
					beginPoints = BrushFactory2.GetPerpendicularPoints(startX, startY, startX, startY, (double)line.GetWeight(), endX, endY);
				}
				else
				{
					beginPoints = BrushFactory2.GetPerpendicularPoints(startX, startY, tipX, tipY, capSize, endX, endY);
				}
				points.AddRange(beginPoints);
				// Diamond and oval heads also add one point outside the corner, half the head
				// width along the diagonal, so the bounds include the part of the head beyond the
				// line end.
				if (line.GetBeginArrow() == ArrowKind.Diamond)
				{
					double half = arrowHeight / 2f;
					offsetX = renderer.GetWidth() * half / diagonal;
					offsetY = renderer.GetHeight() * half / diagonal;
					double pointX;
					if (renderer.flipMode == 1 || renderer.flipMode == 2)
					{
						pointX = renderer.GetLeft() - offsetX;
					}
					else
					{
						pointX = renderer.GetRectangle().Right + offsetX;
					}
					double pointY;
					if (renderer.flipMode == 1 || renderer.flipMode == 4)
					{
						pointY = renderer.GetTop() - offsetY;
					}
					else
					{
						pointY = renderer.GetRectangle().Bottom + offsetY;
					}
					points.Add(new PointF((float)pointX, (float)pointY));
				}
				else if (line.GetBeginArrow() == ArrowKind.Oval)
				{
					double half = arrowHeight / 2f;
					offsetX = renderer.GetWidth() * half / diagonal;
					offsetY = renderer.GetHeight() * half / diagonal;
					double pointX;
					if (renderer.flipMode == 1 || renderer.flipMode == 2)
					{
						pointX = renderer.GetLeft() - offsetX;
					}
					else
					{
						pointX = renderer.GetRectangle().Right + offsetX;
					}
					double pointY;
					if (renderer.flipMode == 1 || renderer.flipMode == 4)
					{
						pointY = renderer.GetTop() - offsetY;
					}
					else
					{
						pointY = renderer.GetRectangle().Bottom + offsetY;
					}
					points.Add(new PointF((float)pointX, (float)pointY));
				}
				// End heads are sized with the same multiples; their tip side uses flipMode 3 or 4
				// for the left edge and 3 or 2 for the top, the mirror of the begin side.
				float endLength = 0f;
				float endHeight = 0f;
				switch (line.GetEndArrowWidth())
				{
				case ArrowHeightKind.Medium:
					endHeight = 3f * weight;
					break;
				case ArrowHeightKind.Narrow:
					endHeight = 2f * weight;
					break;
				case ArrowHeightKind.Wide:
					endHeight = 5f * weight;
					break;
				}
				switch (line.GetEndArrowLength())
				{
				case ArrowLengthSize.Medium:
					endLength = 3f * weight;
					break;
				case ArrowLengthSize.Short:
					endLength = 2f * weight;
					break;
				case ArrowLengthSize.Long:
					endLength = 5f * weight;
					break;
				}
				if (line.GetEndArrow() == ArrowKind.Open)
				{
					endLength += 2f * weight;
					endHeight += 2f * weight;
				}
				double endDiagonal = Math.Sqrt(Math.Pow((double)renderer.GetWidth(), 2.0) + Math.Pow((double)renderer.GetHeight(), 2.0));
				double endOffsetX = 0.0;
				double endOffsetY = 0.0;
				arrow = line.GetEndArrow();
				if (arrow == ArrowKind.Arrow || arrow == ArrowKind.Stealth || arrow == ArrowKind.Open)
				{
					endOffsetX = renderer.GetWidth() * endHeight / endDiagonal;
					endOffsetY = renderer.GetHeight() * endHeight / endDiagonal;
				}
				double endTipX;
				if (renderer.flipMode == 3 || renderer.flipMode == 4)
				{
					endTipX = renderer.GetLeft() + endOffsetX;
				}
				else
				{
					endTipX = renderer.GetRectangle().Right - endOffsetX;
				}
				double endTipY;
				if (renderer.flipMode == 3 || renderer.flipMode == 2)
				{
					endTipY = renderer.GetTop() + endOffsetY;
				}
				else
				{
					endTipY = renderer.GetRectangle().Bottom - endOffsetY;
				}
				double lineStartX;
				double lineStartY;
				double lineEndX;
				double lineEndY;
				switch (renderer.flipMode)
				{
				case 3:
					lineStartX = renderer.GetLeft();
					lineStartY = renderer.GetTop();
					lineEndX = renderer.GetRectangle().Right;
					lineEndY = renderer.GetRectangle().Bottom;
					break;
				case 4:
					lineStartX = renderer.GetLeft();
					lineStartY = renderer.GetRectangle().Bottom;
					lineEndX = renderer.GetRectangle().Right;
					lineEndY = renderer.GetTop();
					break;
				case 1:
					lineStartX = renderer.GetRectangle().Right;
					lineStartY = renderer.GetRectangle().Bottom;
					lineEndX = renderer.GetLeft();
					lineEndY = renderer.GetTop();
					break;
				case 2:
					lineStartX = renderer.GetRectangle().Right;
					lineStartY = renderer.GetTop();
					lineEndX = renderer.GetLeft();
					lineEndY = renderer.GetRectangle().Bottom;
					break;
				default:
					lineStartX = renderer.GetLeft();
					lineStartY = renderer.GetTop();
					lineEndX = renderer.GetRectangle().Right;
					lineEndY = renderer.GetRectangle().Bottom;
					break;
				}
				double endCapSize = endLength;
				PointF[] endPoints;
				if (line.GetEndArrow() == ArrowKind.None)
				{
					endPoints = BrushFactory2.GetPerpendicularPoints(lineStartX, lineStartY, lineStartX, lineStartY, (double)line.GetWeight(), lineEndX, lineEndY);
				}
				else
				{
					endPoints = BrushFactory2.GetPerpendicularPoints(lineStartX, lineStartY, endTipX, endTipY, endCapSize, lineEndX, lineEndY);
				}
				points.AddRange(endPoints);
				if (line.GetEndArrow() == ArrowKind.Diamond)
				{
					double half = endHeight / 2f;
					endOffsetX = renderer.GetWidth() * half / endDiagonal;
					endOffsetY = renderer.GetHeight() * half / endDiagonal;
					double pointX;
					if (renderer.flipMode == 3 || renderer.flipMode == 4)
					{
						pointX = renderer.GetLeft() - endOffsetX;
					}
					else
					{
						pointX = renderer.GetRectangle().Right + endOffsetX;
					}
					double pointY;
					if (renderer.flipMode == 3 || renderer.flipMode == 2)
					{
						pointY = renderer.GetTop() - endOffsetY;
					}
					else
					{
						pointY = renderer.GetRectangle().Bottom + endOffsetY;
					}
					points.Add(new PointF((float)pointX, (float)pointY));
				}
				else if (line.GetEndArrow() == ArrowKind.Oval)
				{
					double half = endHeight / 2f;
					endOffsetX = renderer.GetWidth() * half / endDiagonal;
					endOffsetY = renderer.GetHeight() * half / endDiagonal;
					double pointX;
					if (renderer.flipMode == 3 || renderer.flipMode == 4)
					{
						pointX = renderer.GetLeft() - endOffsetX;
					}
					else
					{
						pointX = renderer.GetRectangle().Right + endOffsetX;
					}
					double pointY;
					if (renderer.flipMode == 3 || renderer.flipMode == 2)
					{
						pointY = renderer.GetTop() - endOffsetY;
					}
					else
					{
						pointY = renderer.GetRectangle().Bottom + endOffsetY;
					}
					points.Add(new PointF((float)pointX, (float)pointY));
					// For an oval end head, four more points around the line start reach half the
					// head width left and right and half the head length up and down.
					points.Add(new PointF((float)(lineStartX - endHeight / 2f), (float)lineStartY));
					points.Add(new PointF((float)(lineStartX + endHeight / 2f), (float)lineStartY));
					points.Add(new PointF((float)lineStartX, (float)(lineStartY - endLength / 2f)));
					points.Add(new PointF((float)lineStartX, (float)(lineStartY + endLength / 2f)));
				}
			}
			PointF[] pts = BrushFactory2.ToPointArray(points);
			// Skipped when the renderer has already applied its rotation or the rotation is 0.
			if (!renderer.rotationApplied && renderer.GetRotation() != 0)
			{
				Matrix matrix = new Matrix();
				PointF center = new PointF(renderer.GetRectangle().X + renderer.GetRectangle().Width / 2f, renderer.GetRectangle().Y + renderer.GetRectangle().Height / 2f);
				matrix.RotateAt((float)renderer.GetRotation(), center);
				matrix.TransformPoints(pts);
			}
			return BrushFactory2.GetBoundingRectangle(pts);
		}

		/// <summary>
		/// Returns the two points at distance size/2 on either side of (pointX, pointY), along the
		/// perpendicular to the start→end direction. A horizontal direction spreads vertically and
		/// a vertical one horizontally; start equal to end counts as horizontal. Otherwise the
		/// normal line is intersected with a circle of radius size/2 by the quadratic formula.
		/// </summary>
		private static PointF[] GetPerpendicularPoints(double startX, double startY, double pointX, double pointY, double size, double endX, double endY)
		{
			if (endY == startY)
			{
				return new PointF[]
				{
					new PointF((float)pointX, (float)(pointY - size / 2.0)),
					new PointF((float)pointX, (float)(pointY + size / 2.0))
				};
			}
			if (endX == startX)
			{
				return new PointF[]
				{
					new PointF((float)(pointX - size / 2.0), (float)pointY),
					new PointF((float)(pointX + size / 2.0), (float)pointY)
				};
			}
			double slope = (endY - startY) / (endX - startX);
			double normalSlope = -1.0 / slope;
			double intercept = pointY - normalSlope * pointX;
			double a = 1.0 + normalSlope * normalSlope;
			double b = 2.0 * normalSlope * intercept - 2.0 * pointX - 2.0 * pointY * normalSlope;
			double c = pointX * pointX + pointY * pointY + intercept * intercept - size / 2.0 * size / 2.0 - 2.0 * pointY * intercept;
			// Example: direction (0,0)→(10,10), point (0,0), size 2√2 gives normal slope -1, a=2,
			// b=0, c=-2 and discriminant 16, so the points are (-1, 1) and (1, -1), each √2 away.
			double firstX = (-b - Math.Sqrt(b * b - 4.0 * a * c)) / (2.0 * a);
			double secondX = (-b + Math.Sqrt(b * b - 4.0 * a * c)) / (2.0 * a);
			double firstY = normalSlope * firstX + intercept;
			double secondY = normalSlope * secondX + intercept;
			return new PointF[]
			{
				new PointF((float)firstX, (float)firstY),
				new PointF((float)secondX, (float)secondY)
			};
		}

		/// <summary>
		/// The first point seeds the extents, and later points equal to PointF.Empty, (0,0), are
		/// skipped. Width and height are rounded up after subtracting 1e-5, so an exact span stays
		/// as it is: x from 2 to 7 gives 5, and 2 to 7.2 gives 6. A zero span becomes 1, and an
		/// empty array gives (0,0,1,1).
		/// </summary>
		internal static RectangleF GetBoundingRectangle(PointF[] points)
		{
			float minX = 0f;
			float maxX = 0f;
			float minY = 0f;
			float maxY = 0f;
			if (points.Length != 0)
			{
				minX = points[0].X;
				maxX = points[0].X;
				minY = points[0].Y;
				maxY = points[0].Y;
			}
			for (int i = 1; i < points.Length; i++)
			{
				PointF pointF = points[i];
				if (!(pointF == PointF.Empty))
				{
					if (pointF.X < minX)
					{
						minX = pointF.X;
					}
					if (pointF.X > maxX)
					{
						maxX = pointF.X;
					}
					if (pointF.Y < minY)
					{
						minY = pointF.Y;
					}
					if (pointF.Y > maxY)
					{
						maxY = pointF.Y;
					}
				}
			}
			float hOffset = minX;
			float vOffset = minY;
			float width = (float)Math.Ceiling((double)(maxX - hOffset - 1E-05f));
			if (width == 0f)
			{
				width = 1f;
			}
			float height = (float)Math.Ceiling((double)(maxY - vOffset - 1E-05f));
			if (height == 0f)
			{
				height = 1f;
			}
			return new RectangleF(hOffset, vOffset, width, height);
		}

		/// <summary>
		/// Removes null entries from the caller's list in place, then unboxes the rest; any entry
		/// that is not a PointF makes the cast throw.
		/// </summary>
		internal static PointF[] ToPointArray(ArrayList points)
		{
			for (int i = 0; i < points.Count; i++)
			{
				if (points[i] == null)
				{
					points.RemoveAt(i);
					i--;
				}
			}
			PointF[] array = new PointF[points.Count];
			for (int j = 0; j < points.Count; j++)
			{
				array[j] = (PointF)points[j];
			}
			return array;
		}

		/// <summary>
		/// Sets renderer.startPoint and renderer.endPoint for a line that is not none. An end with
		/// no arrow sits half a line weight inside the corner, measured across the diagonal. An end
		/// with an arrow is pulled inward along the diagonal by the head inset: the weight, or √2
		/// times the weight for an oval. Which corner each end uses follows flipMode, as in
		/// GetTextBounds.
		/// </summary>
		internal static void ComputeArrowEndpoints(ShapeRenderer2 renderer)
		{
			LineEndSettings line = renderer.GetRightHandle();
			if (!line.IsNone())
			{
				float weight = (float)line.GetWeight();
				RectangleF rectangleF = renderer.GetBounds();
				float boundsHeight = rectangleF.Height;
				rectangleF = renderer.GetBounds();
				// Angle of the diagonal: a 30 wide by 40 high box gives atan(4/3), so weight 5
				// gives halfSin 2 and halfCos 1.5.
				double angle = Math.Atan((double)(boundsHeight / rectangleF.Width));
				rectangleF = renderer.GetBounds();
				double widthSquared = Math.Pow((double)rectangleF.Width, 2.0);
				rectangleF = renderer.GetBounds();
				double diagonal = Math.Sqrt(widthSquared + Math.Pow((double)rectangleF.Height, 2.0));
				double halfSin = (double)(weight / 2f) * Math.Sin(angle);
				double halfCos = (double)(weight / 2f) * Math.Cos(angle);
				double beginInset = 0.0;
				switch (line.GetBeginArrow())
				{
				case ArrowKind.Arrow:
				case ArrowKind.Stealth:
				case ArrowKind.Open:
					beginInset = (double)weight;
					break;
				case ArrowKind.Oval:
					beginInset = Math.Sqrt(2.0) * (double)weight;
					break;
				case ArrowKind.Diamond:
					beginInset = (double)weight;
					break;
				}
				// The inset is split along the diagonal: inset 5 on a 30 by 40 box moves the point
				// 3 across and 4 down or up.
				double insetX = (double)renderer.GetBounds().Width * beginInset / diagonal;
				double insetY = (double)renderer.GetBounds().Height * beginInset / diagonal;
				double edgeX;
				double insetPointX;
				if (renderer.flipMode == 1 || renderer.flipMode == 2)
				{
					edgeX = (double)renderer.GetBounds().X + halfSin;
					insetPointX = (double)renderer.GetBounds().X + insetX;
				}
				else
				{
					edgeX = (double)renderer.GetBounds().Right - halfSin;
					insetPointX = (double)renderer.GetBounds().Right - insetX;
				}
				double edgeY;
				double insetPointY;
				if (renderer.flipMode == 1 || renderer.flipMode == 4)
				{
					edgeY = (double)renderer.GetBounds().Y + halfCos;
					insetPointY = (double)renderer.GetBounds().Y + insetY;
				}
				else
				{
					edgeY = (double)renderer.GetBounds().Bottom - halfCos;
					insetPointY = (double)renderer.GetBounds().Bottom - insetY;
				}
				if (line.GetBeginArrow() == ArrowKind.None)
				{
					renderer.startPoint = new PointF((float)edgeX, (float)edgeY);
				}
				else
				{
					renderer.startPoint = new PointF((float)insetPointX, (float)insetPointY);
				}
				double endInset = 0.0;
				switch (line.GetEndArrow())
				{
				case ArrowKind.Arrow:
				case ArrowKind.Stealth:
				case ArrowKind.Open:
					endInset = (double)weight;
					break;
				case ArrowKind.Oval:
					endInset = Math.Sqrt(2.0) * (double)weight;
					break;
				case ArrowKind.Diamond:
					endInset = (double)weight;
					break;
				}
				double endInsetX = (double)renderer.GetBounds().Width * endInset / diagonal;
				double endInsetY = (double)renderer.GetBounds().Height * endInset / diagonal;
				double endEdgeX;
				double endInsetPointX;
				if (renderer.flipMode == 3 || renderer.flipMode == 4)
				{
					endEdgeX = (double)renderer.GetBounds().X + halfSin;
					endInsetPointX = (double)renderer.GetBounds().X + endInsetX;
				}
				else
				{
					endEdgeX = (double)renderer.GetBounds().Right - halfSin;
					endInsetPointX = (double)renderer.GetBounds().Right - endInsetX;
				}
				double endEdgeY;
				double endInsetPointY;
				if (renderer.flipMode == 3 || renderer.flipMode == 2)
				{
					endEdgeY = (double)renderer.GetBounds().Y + halfCos;
					endInsetPointY = (double)renderer.GetBounds().Y + endInsetY;
				}
				else
				{
					endEdgeY = (double)renderer.GetBounds().Bottom - halfCos;
					endInsetPointY = (double)renderer.GetBounds().Bottom - endInsetY;
				}
				if (line.GetEndArrow() == ArrowKind.None)
				{
					renderer.endPoint = new PointF((float)endEdgeX, (float)endEdgeY);
					return;
				}
				renderer.endPoint = new PointF((float)endInsetPointX, (float)endInsetPointY);
			}
		}

		/// <summary>
		/// Grows the renderer rectangle to take in an adjustment point. The values keyed 327 (x)
		/// and 328 (y) default to 1111 and 26041 and are fractions of 21600 times width and height.
		/// The fallback factors 0.051435184 and 1.2056018 are those same defaults divided by 21600.
		/// Negative values extend the size by the adjustment plus 1, and can also move the origin.
		/// </summary>
		internal static RectangleF GetShapeBounds(ShapeRenderer2 renderer, bool adjustOrigin)
		{
			float adjustX = 0f;
			float adjustY = 0f;
			float valueX = 1111f;
			float valueY = 26041f;
			ArrayList adjustments = renderer.GetFrame().adjustments;
			if (adjustments.Count > 0)
			{
				foreach (IndexPair2 pair in adjustments)
				{
					if (pair.GetColumn() == 327)
					{
						valueX = Convert.ToSingle(pair.GetRow());
					}
					if (pair.GetColumn() == 328)
					{
						valueY = Convert.ToSingle(pair.GetRow());
					}
				}
				adjustX = Math.Abs(renderer.GetWidth() * (valueX / 21600f));
				adjustY = Math.Abs(renderer.GetHeight() * (valueY / 21600f));
			}
			else
			{
				valueX = 1111f;
				valueY = 26041f;
				adjustX = Math.Abs(renderer.GetWidth() * 0.051435184f);
				adjustY = Math.Abs(renderer.GetHeight() * 1.2056018f);
			}
			RectangleF result = default(RectangleF);
			// Both values positive: each side takes the adjustment extent when it is larger. The
			// comparisons are strict, so an extent exactly equal to the size matches none of the
			// four branches and leaves the empty rectangle before inflation. Width 100 with
			// adjustX about 5.1, and height 50 with adjustY about 60.3, give 100 by 60.3.
			if (valueX > 0f && valueY > 0f)
			{
				if (adjustX > renderer.GetWidth() && adjustY > renderer.GetHeight())
				{
					result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), adjustX, adjustY);
				}
				else if (adjustX > renderer.GetWidth() && adjustY < renderer.GetHeight())
				{
					result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), adjustX, renderer.GetRectangle().Height);
				}
				else if (adjustX < renderer.GetWidth() && adjustY > renderer.GetHeight())
				{
					result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width, adjustY);
				}
				else if (adjustX < renderer.GetWidth() && adjustY < renderer.GetHeight())
				{
					result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width, renderer.GetRectangle().Height);
				}
			}
			else if (valueX < 0f && valueY > 0f)
			{
				if (adjustY > renderer.GetHeight())
				{
					result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), adjustX + renderer.GetRectangle().Width + 1f, adjustY);
				}
				else
				{
					result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), adjustX + renderer.GetRectangle().Width + 1f, renderer.GetRectangle().Height);
				}
			}
			else if (valueX < 0f && valueY < 0f)
			{
				result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), adjustX + renderer.GetRectangle().Width + 1f, adjustY + renderer.GetRectangle().Height);
			}
			else if (adjustX > renderer.GetWidth())
			{
				result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), adjustX, adjustY + renderer.GetRectangle().Height + 1f);
			}
			else
			{
				result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width, adjustY + renderer.GetRectangle().Height + 1f);
			}
			// With adjustOrigin, a negative adjustment also moves the origin left or up by its
			// extent, so the rectangle covers the point on that side.
			if (adjustOrigin && valueX < 0f)
			{
				result.X -= adjustX;
			}
			if (adjustOrigin && valueY < 0f)
			{
				result.Y -= adjustY;
			}
			// Inflate grows each side by the line weight, so width and height each gain twice the
			// weight.
			result.Inflate(renderer.GetRightHandle().GetWeight(), renderer.GetRightHandle().GetWeight());
			return result;
		}

		/// <summary>
		/// Adds the offset (truncated to an integer) to each color channel, clamps it to 0–255,
		/// then multiplies by scale; alpha is kept. Red 200 with offset 70 and scale 0.5 gives 255
		/// × 0.5, cast to 127. A scale above 1 can exceed 255, which makes Color.FromArgb throw
		/// ArgumentException.
		/// </summary>
		private static Color AdjustColor(FillDescriptor fill, float scale, float offset)
		{
			Color color = fill.GetColor();
			float alpha = color.A;
			float red = color.R + (int)offset;
			red = (float)(Math.Max(0f, Math.Min(red, 255f)) * scale);
			float green = color.G + (int)offset;
			green = (float)(Math.Max(0f, Math.Min(green, 255f)) * scale);
			float blue = color.B + (int)offset;
			blue = (float)(Math.Max(0f, Math.Min(blue, 255f)) * scale);
			return Color.FromArgb((int)alpha, (int)red, (int)green, (int)blue);
		}

		/// <summary>
		/// Chooses cap width and height, then builds the cap for the arrow kind and sets it on the
		/// start or end of the pen. Weights of 0 or less use fixed sizes by kind, with Open larger;
		/// positive weights use 2, 3 or 5 for length and 3, 3 or 5 for width. Kinds outside the
		/// five handled ones set no cap.
		/// </summary>
		private static void ApplyArrowCap(LinePen pen, ArrowKind kind, ArrowLengthSize length, ArrowHeightKind height, bool isStart, LineEndSettings line)
		{
			float capWidth = 0f;
			float capHeight = 0f;
			if (line.GetWeight() <= 0f)
			{
				if (length == ArrowLengthSize.Short)
				{
					switch (kind)
					{
					case ArrowKind.Arrow:
						capWidth = 4f;
						break;
					case ArrowKind.Diamond:
						capWidth = 4f;
						break;
					case ArrowKind.Open:
						capWidth = 8f;
						break;
					case ArrowKind.Oval:
						capWidth = 4f;
						break;
					case ArrowKind.Stealth:
						capWidth = 4f;
						break;
					}
				}
				else if (length == ArrowLengthSize.Medium)
				{
					switch (kind)
					{
					case ArrowKind.Arrow:
						capWidth = 4f;
						break;
					case ArrowKind.Diamond:
						capWidth = 4f;
						break;
					case ArrowKind.Open:
						capWidth = 8f;
						break;
					case ArrowKind.Oval:
						capWidth = 4f;
						break;
					case ArrowKind.Stealth:
						capWidth = 4f;
						break;
					}
				}
				else
				{
					switch (kind)
					{
					case ArrowKind.Arrow:
						capWidth = 4f;
						break;
					case ArrowKind.Diamond:
						capWidth = 4f;
						break;
					case ArrowKind.Open:
						capWidth = 8f;
						break;
					case ArrowKind.Oval:
						capWidth = 4f;
						break;
					case ArrowKind.Stealth:
						capWidth = 4f;
						break;
					}
				}
				if (height == ArrowHeightKind.Narrow)
				{
					switch (kind)
					{
					case ArrowKind.Arrow:
						capHeight = 4f;
						break;
					case ArrowKind.Diamond:
						capHeight = 4f;
						break;
					case ArrowKind.Open:
						capHeight = 8f;
						break;
					case ArrowKind.Oval:
						capHeight = 4f;
						break;
					case ArrowKind.Stealth:
						capHeight = 4f;
						break;
					}
				}
				else if (height == ArrowHeightKind.Medium)
				{
					switch (kind)
					{
					case ArrowKind.Arrow:
						capHeight = 6f;
						break;
					case ArrowKind.Diamond:
						capHeight = 4f;
						break;
					case ArrowKind.Open:
						capHeight = 10f;
						break;
					case ArrowKind.Oval:
						capHeight = 4f;
						break;
					case ArrowKind.Stealth:
						capHeight = 4f;
						break;
					}
				}
				else
				{
					switch (kind)
					{
					case ArrowKind.Arrow:
						capHeight = 6f;
						break;
					case ArrowKind.Diamond:
						capHeight = 6f;
						break;
					case ArrowKind.Open:
						capHeight = 10f;
						break;
					case ArrowKind.Oval:
						capHeight = 6f;
						break;
					case ArrowKind.Stealth:
						capHeight = 6f;
						break;
					}
				}
			}
			else
			{
				if (length == ArrowLengthSize.Short)
				{
					capWidth = 2f;
				}
				else if (length == ArrowLengthSize.Medium)
				{
					capWidth = 3f;
				}
				else
				{
					capWidth = 5f;
				}
				if (height == ArrowHeightKind.Narrow)
				{
					capHeight = 3f;
				}
				else if (height == ArrowHeightKind.Medium)
				{
					capHeight = 3f;
				}
				else
				{
					capHeight = 5f;
				}
			}
			switch (kind)
			{
			case ArrowKind.Arrow:
			{
				// Arrow heads are a filled AdjustableArrowCap built from the chosen width and
				// height.
				AdjustableArrowCap arrowCap = new AdjustableArrowCap(capWidth, capHeight);
				if (isStart)
				{
					pen.SetCustomStartCap(arrowCap);
					return;
				}
				pen.SetCustomEndCap(arrowCap);
				return;
			}
			case ArrowKind.Diamond:
			{
				GraphicsPath diamondPath = new GraphicsPath();
				PointF[] corners = new PointF[4];
				// Diamond corners lie on the axes at half the cap width and height, centered on
				// the line end.
				corners[0] = new PointF(-capWidth / 2f, 0f);
				corners[1] = new PointF(0f, -capHeight / 2f);
				corners[2] = new PointF(capWidth / 2f, 0f);
				corners[3] = new PointF(0f, capHeight / 2f);
				diamondPath.AddPolygon(corners);
				CustomLineCap diamondCap = new ArrowCap(diamondPath, (GraphicsPath)null);
				if (isStart)
				{
					pen.SetCustomStartCap(diamondCap);
					return;
				}
				pen.SetCustomEndCap(diamondCap);
				return;
			}
			case ArrowKind.Open:
			{
				// The open head grows by half a unit in both directions, and its two arms run from
				// (±width/2, -height) to the line end at the origin. It is passed as the second
				// path, with no first path, and uses flat base and round joins and caps.
				capWidth += 0.5f;
				capHeight += 0.5f;
				GraphicsPath openPath = new GraphicsPath();
				openPath.AddLine(new PointF(capWidth / 2f, -capHeight), new PointF(0f, 0f));
				openPath.StartFigure();
				openPath.AddLine(new PointF(-capWidth / 2f, -capHeight), new PointF(0f, 0f));
				CustomLineCap openCap = new ArrowCap((GraphicsPath)null, openPath);
				openCap.BaseCap = LineCap.Flat;
				openCap.StrokeJoin = LineJoin.Round;
				openCap.SetStrokeCaps(LineCap.Round, LineCap.Round);
				if (isStart)
				{
					pen.SetCustomStartCap(openCap);
					return;
				}
				pen.SetCustomEndCap(openCap);
				return;
			}
			case ArrowKind.Oval:
			{
				GraphicsPath ovalPath = new GraphicsPath();
				// Oval heads are an ellipse of the cap size centered on the line end.
				RectangleF ovalRect = new RectangleF(-capWidth / 2f, -capHeight / 2f, capWidth, capHeight);
				ovalPath.AddEllipse(ovalRect);
				CustomLineCap ovalCap = new ArrowCap(ovalPath, (GraphicsPath)null);
				if (isStart)
				{
					pen.SetCustomStartCap(ovalCap);
					return;
				}
				pen.SetCustomEndCap(ovalCap);
				return;
			}
			case ArrowKind.Stealth:
			{
				AdjustableArrowCap stealthCap = new AdjustableArrowCap(capWidth, capHeight);
				// Stealth is the arrow cap with MiddleInset 0.9, pulling the back of the head
				// toward the tip.
				stealthCap.MiddleInset = 0.9f;
				if (isStart)
				{
					pen.SetCustomStartCap(stealthCap);
					return;
				}
				pen.SetCustomEndCap(stealthCap);
				return;
			}
			default:
				return;
			}
		}

		/// <summary>
		/// Sizes a rectangle to contain thin lines and their heads. The kind comes from the end
		/// arrow when present, else the begin arrow, else Arrow. Every branch requires weight ≤ 1,
		/// so thicker lines return the empty rectangle. A line with height or width no larger than
		/// its weight gets a fixed band of 9 or 12 weights across it; other lines grow by multiples
		/// of 4 or 5 weights.
		/// </summary>
		internal static RectangleF GetTextRectangle(ShapeRenderer2 renderer)
		{
			RectangleF result = default(RectangleF);
			bool hasBegin = false;
			bool hasEnd = false;
			ArrowKind arrowStyle = ArrowKind.Arrow;
			if (renderer.GetRightHandle().GetBeginArrow() != ArrowKind.None)
			{
				arrowStyle = renderer.GetRightHandle().GetBeginArrow();
				hasBegin = true;
			}
			if (renderer.GetRightHandle().GetEndArrow() != ArrowKind.None)
			{
				arrowStyle = renderer.GetRightHandle().GetEndArrow();
				hasEnd = true;
			}
			float weight = renderer.GetRightHandle().GetWeight();
			switch (arrowStyle)
			{
			case ArrowKind.Arrow:
				if (weight <= 1f)
				{
					if (renderer.GetRectangle().Height <= weight)
					{
						float capHeight = 9f * weight;
						// Example: a 200 by 0 line of weight 1 with an arrow gives a 201.5 wide by
						// 9 high rectangle.
						result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width + weight / 2f + 1f, capHeight);
					}
					else if (renderer.GetRectangle().Width <= weight)
					{
						float capWidth = 9f * weight;
						result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), capWidth, renderer.GetRectangle().Height);
					}
					else if (renderer.GetWidth() > renderer.GetHeight())
					{
						// Heads at both ends double the extra height, 8 weights instead of 4.
						if (hasBegin && hasEnd)
						{
							result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width, renderer.GetRectangle().Height + 2f * (4f * weight));
						}
						else
						{
							result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width, renderer.GetRectangle().Height + 4f * weight);
						}
					}
					else if (renderer.GetWidth() < renderer.GetHeight())
					{
						if (hasBegin && hasEnd)
						{
							result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width + 2f * (4f * weight), renderer.GetRectangle().Height);
						}
						else
						{
							result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width + 4f * weight, renderer.GetRectangle().Height);
						}
					}
					else
					{
						result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width, renderer.GetRectangle().Height);
					}
				}
				break;
			case ArrowKind.Diamond:
				if (weight <= 1f)
				{
					if (renderer.GetRectangle().Height <= weight)
					{
						float capHeight = 12f * weight;
						if (hasBegin && hasEnd)
						{
							result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width + weight * 5f * 2f, capHeight);
						}
						else
						{
							result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width + weight * 5f, capHeight);
						}
					}
					else if (renderer.GetRectangle().Width <= weight)
					{
						float capWidth = 12f * weight;
						if (hasBegin && hasEnd)
						{
							result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), capWidth, renderer.GetRectangle().Height + 5f * weight * 2f);
						}
						else
						{
							result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), capWidth, renderer.GetRectangle().Height + 5f * weight);
						}
					}
					else
					{
						result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width + 2f * (4f * weight), renderer.GetRectangle().Height + 2f * (4f * weight));
					}
				}
				break;
			case ArrowKind.Open:
				if (weight <= 1f)
				{
					if (renderer.GetRectangle().Height <= weight)
					{
						float capHeight = 12f * weight;
						result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width + weight / 2f + 1f, capHeight);
					}
					else if (renderer.GetRectangle().Width <= weight)
					{
						float capWidth = 12f * weight;
						result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), capWidth, renderer.GetRectangle().Height + weight / 2f + 1f);
					}
					else if (renderer.GetWidth() > renderer.GetHeight())
					{
						result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width + 10f, renderer.GetRectangle().Height + 2f + 2f * (4f * weight));
					}
					else if (renderer.GetWidth() < renderer.GetHeight())
					{
						result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width + 2f * (4f * weight), renderer.GetRectangle().Height);
					}
					else
					{
						result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width, renderer.GetRectangle().Height);
					}
				}
				break;
			case ArrowKind.Oval:
				if (weight <= 1f)
				{
					if (renderer.GetRectangle().Height <= weight)
					{
						float capHeight = 12f * weight;
						if (hasBegin && hasEnd)
						{
							result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width + weight * 5f * 2f, capHeight);
						}
						else
						{
							result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width + weight * 5f, capHeight);
						}
					}
					else if (renderer.GetRectangle().Width <= weight)
					{
						float capWidth = 12f * weight;
						if (hasBegin && hasEnd)
						{
							result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), capWidth, renderer.GetRectangle().Height + 5f * weight * 2f);
						}
						else
						{
							result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), capWidth, renderer.GetRectangle().Height + 5f * weight);
						}
					}
					else
					{
						result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width + 2f * (5f * weight), renderer.GetRectangle().Height + 2f * (5f * weight));
					}
				}
				break;
			case ArrowKind.Stealth:
				if (weight <= 1f)
				{
					if (renderer.GetRectangle().Height <= weight)
					{
						float capHeight = 9f * weight;
						result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width + weight / 2f + 1f, capHeight);
					}
					else if (renderer.GetRectangle().Width <= weight)
					{
						float capWidth = 9f * weight;
						result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), capWidth, renderer.GetRectangle().Height);
					}
					else if (renderer.GetWidth() > renderer.GetHeight())
					{
						result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width, renderer.GetRectangle().Height + 2f * (4f * weight));
					}
					else if (renderer.GetWidth() < renderer.GetHeight())
					{
						result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width + 2f * (4f * weight), renderer.GetRectangle().Height);
					}
					else
					{
						result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width, renderer.GetRectangle().Height);
					}
				}
				break;
			default:
				if (weight <= 1f)
				{
					if (renderer.GetRectangle().Height <= weight)
					{
						float capHeight = 9f * weight;
						result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width + weight / 2f + 1f, capHeight);
					}
					else if (renderer.GetRectangle().Width <= weight)
					{
						float capWidth = 9f * weight;
						result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), capWidth, renderer.GetRectangle().Height);
					}
					else if (renderer.GetWidth() > renderer.GetHeight())
					{
						if (hasBegin && hasEnd)
						{
							result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width, renderer.GetRectangle().Height + 2f * (4f * weight));
						}
						else
						{
							result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width, renderer.GetRectangle().Height + 4f * weight);
						}
					}
					else if (renderer.GetWidth() < renderer.GetHeight())
					{
						if (hasBegin && hasEnd)
						{
							result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width + 2f * (4f * weight), renderer.GetRectangle().Height);
						}
						else
						{
							result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width + 4f * weight, renderer.GetRectangle().Height);
						}
					}
					else
					{
						result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width, renderer.GetRectangle().Height);
					}
				}
				break;
			}
			return result;
		}

		/// <summary>
		/// Fills head length and width from fixed tables, one for weights up to 1 and one for
		/// heavier lines. Open has its own, larger values and every other known head shares the
		/// same ones. A kind matching neither leaves the ref values unchanged. Example: weight 1,
		/// Medium length, Narrow width, Arrow gives 7 and 4.5.
		/// </summary>
		private static void GetArrowSize(ArrowKind kind, ArrowLengthSize length, ArrowHeightKind height, LineEndSettings line, ref float capLength, ref float capHeight)
		{
			bool isHead = kind == ArrowKind.Arrow || kind == ArrowKind.Stealth || kind == ArrowKind.Diamond || kind == ArrowKind.Oval;
			if (line.GetWeight() <= 1f)
			{
				if (length == ArrowLengthSize.Short)
				{
					if (isHead)
					{
						capLength = 4.5f;
					}
					else if (kind == ArrowKind.Open)
					{
						capLength = 6.5f;
					}
				}
				else if (length == ArrowLengthSize.Medium)
				{
					if (isHead)
					{
						capLength = 7f;
					}
					else if (kind == ArrowKind.Open)
					{
						capLength = 9f;
					}
				}
				else if (isHead)
				{
					capLength = 12.5f;
				}
				else if (kind == ArrowKind.Open)
				{
					capLength = 13.5f;
				}
				if (height == ArrowHeightKind.Narrow)
				{
					if (isHead)
					{
						capHeight = 4.5f;
					}
					else if (kind == ArrowKind.Open)
					{
						capHeight = 6f;
					}
					return;
				}
				if (height == ArrowHeightKind.Medium)
				{
					if (isHead)
					{
						capHeight = 7f;
					}
					else if (kind == ArrowKind.Open)
					{
						capHeight = 8.5f;
					}
					return;
				}
				if (isHead || kind == ArrowKind.Open)
				{
					capHeight = 12.5f;
				}
			}
			else
			{
				if (length == ArrowLengthSize.Short)
				{
					if (isHead)
					{
						capLength = 4f;
					}
					else if (kind == ArrowKind.Open)
					{
						capLength = 10f;
					}
				}
				else if (length == ArrowLengthSize.Medium)
				{
					if (isHead)
					{
						capLength = 8f;
					}
					else if (kind == ArrowKind.Open)
					{
						capLength = 14f;
					}
				}
				else if (isHead)
				{
					capLength = 16f;
				}
				else if (kind == ArrowKind.Open)
				{
					capLength = 20f;
				}
				if (height == ArrowHeightKind.Narrow)
				{
					if (isHead)
					{
						capHeight = 4f;
					}
					else if (kind == ArrowKind.Open)
					{
						capHeight = 10f;
					}
					return;
				}
				if (height == ArrowHeightKind.Medium)
				{
					if (isHead)
					{
						capHeight = 8f;
					}
					else if (kind == ArrowKind.Open)
					{
						capHeight = 14f;
					}
					return;
				}
				if (isHead)
				{
					capHeight = 16f;
				}
				else if (kind == ArrowKind.Open)
				{
					capHeight = 20f;
				}
			}
		}

		/// <summary>
		/// Grows the renderer rectangle for a label line. The first adjustment, when keyed 327, is
		/// turned into an offset from the middle: the larger side times (value - 10800) / 21600.
		/// The extra size depends on head sizes, line weight and whether that offset passes half
		/// the long side. Begin heads, or end heads when the rotation is 180, move the origin back
		/// by half a head.
		/// </summary>
		internal static RectangleF GetLabelBounds(ShapeRenderer2 renderer)
		{
			float extraWidth = 0f;
			float extraHeight = 0f;
			float adjustment = 0f;
			float beginHeight = 0f;
			float endHeight = 0f;
			float beginLength = 0f;
			float endLength = 0f;
			if (renderer.GetFrame().adjustments.Count > 0)
			{
				if (((IndexPair2)renderer.GetFrame().adjustments[0]).GetColumn() == 327)
				{
					// Example: 200 by 50 with value 27000 gives 200 × 16200 / 21600 = 150, which
					// passes the half-width of 100 and adds 50 plus half the weight to the width.
					adjustment = ((renderer.GetWidth() > renderer.GetHeight()) ? renderer.GetWidth() : renderer.GetHeight()) * (Convert.ToSingle(((IndexPair2)renderer.GetFrame().adjustments[0]).GetRow()) - 10800f) / 21600f;
				}
				else
				{
					adjustment = 0f;
				}
			}
			else
			{
				adjustment = 0f;
			}
			if (renderer.GetRightHandle().GetBeginArrow() != ArrowKind.None)
			{
				BrushFactory2.GetArrowSize(renderer.GetRightHandle().GetBeginArrow(), renderer.GetRightHandle().GetBeginArrowLength(), renderer.GetRightHandle().GetBeginArrowWidth(), renderer.GetRightHandle(), ref beginLength, ref beginHeight);
			}
			if (renderer.GetRightHandle().GetEndArrow() != ArrowKind.None)
			{
				BrushFactory2.GetArrowSize(renderer.GetRightHandle().GetEndArrow(), renderer.GetRightHandle().GetEndArrowLength(), renderer.GetRightHandle().GetEndArrowWidth(), renderer.GetRightHandle(), ref endLength, ref endHeight);
			}
			float weight = renderer.GetRightHandle().GetWeight();
			if (renderer.GetWidth() > renderer.GetHeight())
			{
				// A line thinner than either head gets the weight plus twice the larger head
				// width; otherwise both head widths, the weight and 1 are added.
				if (renderer.GetHeight() < beginHeight || renderer.GetHeight() < endHeight)
				{
					extraHeight += weight + 2f * (beginHeight > endHeight ? beginHeight : endHeight);
				}
				else
				{
					extraHeight = beginHeight + endHeight + weight + 1f;
				}
				if (adjustment > renderer.GetWidth() / 2f || adjustment < -renderer.GetWidth() / 2f)
				{
					extraWidth += Math.Abs(adjustment) - renderer.GetWidth() / 2f + weight / 2f;
				}
				else
				{
					extraWidth += beginLength + endLength;
				}
			}
			else
			{
				extraWidth += beginLength + endLength;
				if (beginLength > 0f || endLength > 0f || renderer.GetWidth() <= 0f)
				{
					extraWidth += weight;
				}
				if (adjustment > renderer.GetHeight() / 2f || adjustment < -renderer.GetHeight() / 2f)
				{
					extraHeight += Math.Abs(adjustment) - renderer.GetHeight() / 2f + weight / 2f;
				}
				else
				{
					extraHeight = beginHeight + endHeight + weight + 1f;
				}
			}
			// At rotation 180 the origin moves back by half the end head, unless there is no begin
			// head, in which case only the size grows.
			if (renderer.GetRotation() == 180 && (endHeight > 0f || endLength > 0f))
			{
				if (beginHeight == 0f && beginLength == 0f)
				{
					return new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width + extraWidth, renderer.GetRectangle().Height + extraHeight);
				}
				return new RectangleF(renderer.GetLeft() - endLength / 2f, renderer.GetTop() - endHeight / 2f, renderer.GetRectangle().Width + extraWidth, renderer.GetRectangle().Height + extraHeight);
			}
			if (beginHeight > 0f || beginLength > 0f)
			{
				return new RectangleF(renderer.GetLeft() - beginLength / 2f, renderer.GetTop() - beginHeight / 2f, renderer.GetRectangle().Width + extraWidth, renderer.GetRectangle().Height + extraHeight);
			}
			return new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width + extraWidth, renderer.GetRectangle().Height + extraHeight);
		}

		/// <summary>
		/// Same offset rule as GetLabelBounds but with callout head sizes and no origin shift.
		/// Begin and end widths are kept separately, while both calls write the same length
		/// variable.
		/// </summary>
		internal static RectangleF GetCalloutBounds(ShapeRenderer2 renderer)
		{
			float beginHeight = 0f;
			float endHeight = 0f;
			float capLength = 0f;
			float extraWidth = 0f;
			float extraHeight = 0f;
			float adjustment = 0f;
			if (renderer.GetFrame().adjustments.Count > 0)
			{
				if (((IndexPair2)renderer.GetFrame().adjustments[0]).GetColumn() == 327)
				{
					adjustment = ((renderer.GetWidth() > renderer.GetHeight()) ? renderer.GetWidth() : renderer.GetHeight()) * (Convert.ToSingle(((IndexPair2)renderer.GetFrame().adjustments[0]).GetRow()) - 10800f) / 21600f;
				}
				else
				{
					adjustment = 0f;
				}
			}
			else
			{
				adjustment = 0f;
			}
			if (renderer.GetRightHandle().GetBeginArrow() != ArrowKind.None)
			{
				BrushFactory2.GetCalloutArrowSize(renderer.GetRightHandle().GetBeginArrow(), renderer.GetRightHandle().GetBeginArrowLength(), renderer.GetRightHandle().GetBeginArrowWidth(), renderer.GetRightHandle(), ref capLength, ref beginHeight);
			}
			if (renderer.GetRightHandle().GetEndArrow() != ArrowKind.None)
			{
				BrushFactory2.GetCalloutArrowSize(renderer.GetRightHandle().GetEndArrow(), renderer.GetRightHandle().GetEndArrowLength(), renderer.GetRightHandle().GetEndArrowWidth(), renderer.GetRightHandle(), ref capLength, ref endHeight);
			}
			if (renderer.GetWidth() > renderer.GetHeight())
			{
				float weight = renderer.GetRightHandle().GetWeight();
				if (renderer.GetHeight() < beginHeight || renderer.GetHeight() < endHeight)
				{
					extraHeight += weight + 2f * (beginHeight > endHeight ? beginHeight : endHeight);
				}
				else
				{
					extraHeight += weight + beginHeight + endHeight + 1f;
				}
				if (adjustment > renderer.GetWidth() / 2f || adjustment < -renderer.GetWidth() / 2f)
				{
					extraWidth += Math.Abs(adjustment) - renderer.GetWidth() / 2f + weight / 2f;
				}
			}
			else
			{
				float weight = renderer.GetRightHandle().GetWeight();
				// For shapes not wider than tall, the weight and both head widths are added to the
				// width.
				extraWidth += weight + beginHeight + endHeight;
				if (adjustment > renderer.GetHeight() / 2f || adjustment < -renderer.GetHeight() / 2f)
				{
					extraHeight += Math.Abs(adjustment) - renderer.GetHeight() / 2f + weight / 2f;
				}
			}
			return new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width + extraWidth, renderer.GetRectangle().Height + extraHeight);
		}

		/// <summary>
		/// Size of the axis-aligned box around the renderer rectangle rotated by its rotation: |w
		/// cos θ| + |h sin θ| wide and |w sin θ| + |h cos θ| high. 100 by 50 at 30 degrees gives
		/// 111.6 by 93.3. The origin stays at the unrotated left and top, and the result is
		/// inflated by the line weight on every side.
		/// </summary>
		internal static RectangleF GetRotatedBounds(ShapeRenderer2 renderer)
		{
			double angle = AngleConverter2.ToRadians(renderer.GetRotation());
			double complement = AngleConverter2.ToRadians(90 - renderer.GetRotation());
			float widthSin = (float)((double)renderer.GetWidth() * Math.Sin(angle));
			float widthCos = (float)((double)renderer.GetWidth() * Math.Cos(angle));
			float heightCos = (float)((double)renderer.GetHeight() * Math.Cos(complement));
			float heightSin = (float)((double)renderer.GetHeight() * Math.Sin(complement));
			float totalWidth = Math.Abs(widthCos) + Math.Abs(heightCos);
			float totalHeight = Math.Abs(widthSin) + Math.Abs(heightSin);
			RectangleF result = new RectangleF(renderer.GetLeft(), renderer.GetTop(), totalWidth, totalHeight);
			result.Inflate(renderer.GetRightHandle().GetWeight(), renderer.GetRightHandle().GetWeight());
			return result;
		}

		/// <summary>
		/// Like GetCalloutBounds, but the first adjustment is read whatever its key, comparisons
		/// use ≥, and without a frame or adjustments the offset is half the larger side. For a 200
		/// by 50 shape with no frame the offset 100 meets half the width, so only half the weight
		/// is added to the width.
		/// </summary>
		internal static RectangleF GetBoundsWithPadding(ShapeRenderer2 renderer)
		{
			float beginHeight = 0f;
			float endHeight = 0f;
			float capLength = 0f;
			float extraWidth = 0f;
			float extraHeight = 0f;
			float adjustment = 0f;
			float weight = renderer.GetRightHandle().GetWeight();
			if (renderer.GetFrame() != null && renderer.GetFrame().adjustments.Count > 0)
			{
				adjustment = ((renderer.GetWidth() > renderer.GetHeight()) ? renderer.GetWidth() : renderer.GetHeight()) * (Convert.ToSingle(((IndexPair2)renderer.GetFrame().adjustments[0]).GetRow()) - 10800f) / 21600f;
			}
			else
			{
				adjustment = ((renderer.GetWidth() > renderer.GetHeight()) ? renderer.GetWidth() : renderer.GetHeight()) * 10800f / 21600f;
			}
			if (renderer.GetRightHandle().GetBeginArrow() != ArrowKind.None)
			{
				BrushFactory2.GetCalloutArrowSize(renderer.GetRightHandle().GetBeginArrow(), renderer.GetRightHandle().GetBeginArrowLength(), renderer.GetRightHandle().GetBeginArrowWidth(), renderer.GetRightHandle(), ref capLength, ref beginHeight);
			}
			if (renderer.GetRightHandle().GetEndArrow() != ArrowKind.None)
			{
				BrushFactory2.GetCalloutArrowSize(renderer.GetRightHandle().GetEndArrow(), renderer.GetRightHandle().GetEndArrowLength(), renderer.GetRightHandle().GetEndArrowWidth(), renderer.GetRightHandle(), ref capLength, ref endHeight);
			}
			if (renderer.GetWidth() > renderer.GetHeight())
			{
				extraHeight += weight + beginHeight + endHeight;
				if (Math.Abs(adjustment) >= renderer.GetWidth() / 2f)
				{
					extraWidth += weight / 2f + Math.Abs(adjustment) - renderer.GetWidth() / 2f;
				}
			}
			else
			{
				extraWidth = weight + beginHeight + endHeight;
				if (Math.Abs(adjustment) >= renderer.GetHeight() / 2f)
				{
					extraHeight += weight / 2f + Math.Abs(adjustment) - renderer.GetHeight() / 2f;
				}
			}
			return new RectangleF(renderer.GetLeft(), renderer.GetTop(), renderer.GetRectangle().Width + extraWidth, renderer.GetRectangle().Height + extraHeight);
		}

		/// <summary>
		/// Callout head sizes from fixed tables. Weights up to 1 use per-kind values with Open
		/// largest; heavier lines use 3, 3 or 5 for both length and width. For thin lines, a length
		/// that is not Short or Medium sets the width through the first switch and leaves the
		/// length unchanged; the width step after it sets the width again for the five known kinds.
		/// </summary>
		private static void GetCalloutArrowSize(ArrowKind kind, ArrowLengthSize length, ArrowHeightKind height, LineEndSettings line, ref float capLength, ref float capHeight)
		{
			if (line.GetWeight() <= 1f)
			{
				if (length == ArrowLengthSize.Short)
				{
					switch (kind)
					{
					case ArrowKind.Arrow:
						capLength = 4f;
						break;
					case ArrowKind.Diamond:
						capLength = 4f;
						break;
					case ArrowKind.Open:
						capLength = 8f;
						break;
					case ArrowKind.Oval:
						capLength = 4f;
						break;
					case ArrowKind.Stealth:
						capLength = 4f;
						break;
					}
				}
				else if (length == ArrowLengthSize.Medium)
				{
					switch (kind)
					{
					case ArrowKind.Arrow:
						capLength = 4f;
						break;
					case ArrowKind.Diamond:
						capLength = 4f;
						break;
					case ArrowKind.Open:
						capLength = 8f;
						break;
					case ArrowKind.Oval:
						capLength = 4f;
						break;
					case ArrowKind.Stealth:
						capLength = 4f;
						break;
					}
				}
				else
				{
					switch (kind)
					{
					case ArrowKind.Arrow:
						capHeight = 4f;
						break;
					case ArrowKind.Diamond:
						capHeight = 4f;
						break;
					case ArrowKind.Open:
						capHeight = 8f;
						break;
					case ArrowKind.Oval:
						capHeight = 4f;
						break;
					case ArrowKind.Stealth:
						capHeight = 4f;
						break;
					}
				}
				if (height == ArrowHeightKind.Narrow)
				{
					switch (kind)
					{
					case ArrowKind.Arrow:
						capHeight = 4f;
						return;
					case ArrowKind.Diamond:
						capHeight = 4f;
						return;
					case ArrowKind.Open:
						capHeight = 8f;
						return;
					case ArrowKind.Oval:
						capHeight = 4f;
						return;
					case ArrowKind.Stealth:
						capHeight = 4f;
						return;
					default:
						return;
					}
				}
				if (height == ArrowHeightKind.Medium)
				{
					switch (kind)
					{
					case ArrowKind.Arrow:
						capHeight = 6f;
						return;
					case ArrowKind.Diamond:
						capHeight = 4f;
						return;
					case ArrowKind.Open:
						capHeight = 10f;
						return;
					case ArrowKind.Oval:
						capHeight = 4f;
						return;
					case ArrowKind.Stealth:
						capHeight = 4f;
						return;
					default:
						return;
					}
				}
				switch (kind)
				{
				case ArrowKind.Arrow:
					capHeight = 6f;
					return;
				case ArrowKind.Diamond:
					capHeight = 6f;
					return;
				case ArrowKind.Open:
					capHeight = 10f;
					return;
				case ArrowKind.Oval:
					capHeight = 6f;
					return;
				case ArrowKind.Stealth:
					capHeight = 6f;
					return;
				default:
					return;
				}
			}
			if (length == ArrowLengthSize.Short)
			{
				capLength = 3f;
			}
			else if (length == ArrowLengthSize.Medium)
			{
				capLength = 3f;
			}
			else
			{
				capLength = 5f;
			}
			if (height == ArrowHeightKind.Narrow)
			{
				capHeight = 3f;
				return;
			}
			if (height == ArrowHeightKind.Medium)
			{
				capHeight = 3f;
				return;
			}
			capHeight = 5f;
		}

		/// <summary>
		/// Reads the first four adjustments as fractions of 21600 of width, height, width and
		/// height. Only when all four are positive and both vertical values exceed the height does
		/// the rectangle grow: width by the weight, height to the second value plus the weight.
		/// Height 50 with a second value of 32400 gives 75 + weight.
		/// </summary>
		internal static RectangleF GetTextInsetBounds(ShapeRenderer2 renderer)
		{
			float firstValue = 0f;
			float secondValue = 0f;
			float thirdValue = 0f;
			float fourthValue = 0f;
			float width = renderer.GetWidth();
			float height = renderer.GetHeight();
			float weight = renderer.GetRightHandle().GetWeight();
			if (renderer.GetFrame().adjustments.Count > 3)
			{
				// Reads adjustments 0 to 3 by position, so only a frame with at least four is
				// read here.
				firstValue = ((IndexPair2)renderer.GetFrame().adjustments[0]).GetRow() / 21600f * width;
				secondValue = ((IndexPair2)renderer.GetFrame().adjustments[1]).GetRow() / 21600f * height;
				thirdValue = ((IndexPair2)renderer.GetFrame().adjustments[2]).GetRow() / 21600f * width;
				fourthValue = ((IndexPair2)renderer.GetFrame().adjustments[3]).GetRow() / 21600f * height;
			}
			if (firstValue > 0f && secondValue > 0f && thirdValue > 0f && fourthValue > 0f && secondValue > height && fourthValue > height)
			{
				width += weight;
				height = secondValue + weight;
			}
			return new RectangleF(renderer.GetLeft(), renderer.GetTop(), width, height);
		}

		/// <summary>
		/// Zero angle returns the rectangle itself; otherwise the result is the box around it
		/// rotated about its own center.
		/// </summary>
		internal static RectangleF RotateRectangleAround(RectangleF rect, float angle)
		{
			if (angle == 0f)
			{
				return rect;
			}
			return BrushFactory2.RotateRectangle(rect, angle, rect);
		}

		/// <summary>
		/// Rotates the corners of rect about the center of reference, so one rectangle can turn
		/// around another's center.
		/// </summary>
		internal static RectangleF RotateRectangle(RectangleF reference, float angle, RectangleF rect)
		{
			PointF center = new PointF(reference.X + reference.Width / 2f, reference.Y + reference.Height / 2f);
			PointF[] corners = new PointF[]
			{
				new PointF(rect.X, rect.Y),
				new PointF(rect.Right, rect.Y),
				new PointF(rect.X, rect.Bottom),
				new PointF(rect.Right, rect.Bottom)
			};
			return BrushFactory2.RotatePointsAbout(corners, center, angle);
		}

		/// <summary>
		/// TransformPoints overwrites the given array with the rotated points, so the caller's
		/// array changes as well as the bounding box being returned.
		/// </summary>
		internal static RectangleF RotatePointsAbout(PointF[] points, PointF center, float angle)
		{
			Matrix matrix = new Matrix();
			matrix.RotateAt(angle, center);
			matrix.TransformPoints(points);
			return BrushFactory2.GetBoundingRectangle(points);
		}

		/// <summary>
		/// Builds a block-arrow outline inside rect and returns its bounds after rotating by angle
		/// about the rectangle center. Adjustments are in 21600ths: a value keyed 327 gives the
		/// head position along the width, and the other gives the shaft inset from top and bottom.
		/// Defaults are 16136 and 5047. Directions 1 and 2 point right and 3 and 4 point left; any
		/// other direction produces no points and so a 1 by 1 rectangle at the origin.
		/// </summary>
		internal static RectangleF BuildGeometryPoints(RectangleF rect, GeometryDefinition geometry, int direction, int angle)
		{
			float scale = 21600f;
			float shaftHeight = 1f;
			float headLength = 1f;
			ArrayList arrayList = new ArrayList();
			int count = geometry.adjustments.Count;
			if (count != 1)
			{
				// With exactly two adjustments the first sets the head and the second the shaft:
				// on 200 by 100, values 10800 and 5400 give a head starting 100 across and a shaft
				// 100 - 2 × 25 = 50 thick. Zero or three or more adjustments use the defaults for
				// both.
				if (count == 2)
				{
					headLength = Convert.ToSingle(((IndexPair2)geometry.adjustments[0]).GetRow()) / scale * rect.Width;
					shaftHeight = rect.Height - 2f * (Convert.ToSingle(((IndexPair2)geometry.adjustments[1]).GetRow()) / scale * rect.Height);
				}
				else
				{
					shaftHeight = rect.Height - 2f * (rect.Height * (5047f / scale));
					headLength = rect.Width * (16136f / scale);
				}
			}
			else if (((IndexPair2)geometry.adjustments[0]).GetColumn() == 327)
			{
				headLength = Convert.ToSingle(((IndexPair2)geometry.adjustments[0]).GetRow()) / scale * rect.Width;
				shaftHeight = rect.Height - 2f * (rect.Height * (5047f / scale));
			}
			else
			{
				headLength = rect.Width * (16136f / scale);
				shaftHeight = rect.Height - 2f * (Convert.ToSingle(((IndexPair2)geometry.adjustments[0]).GetRow()) / scale * rect.Height);
			}
			// No shaft, with the head taking the whole width: four points form a triangle with its
			// tip at the left middle.
			if (shaftHeight <= 0f && headLength == rect.Width)
			{
				arrayList.Add(new PointF(rect.X, rect.Height / 2f + rect.Y));
				arrayList.Add(new PointF(rect.Width + rect.X, rect.Y));
				arrayList.Add(new PointF(rect.Width + rect.X, rect.Height / 2f + rect.Y));
				arrayList.Add(new PointF(rect.Width + rect.X, rect.Height + rect.Y));
			}
			else if (shaftHeight <= 0f && headLength <= 0f)
			{
				arrayList.Add(new PointF(rect.X, rect.Y));
				arrayList.Add(new PointF(rect.Width + rect.X, rect.Height / 2f + rect.Y));
				arrayList.Add(new PointF(rect.X, rect.Height + rect.Y));
			}
			else
			{
				switch (direction)
				{
				case 1:
					// The shaft runs from the left edge to headLength, the head widens to the full
					// height there, and the tip is at the right middle.
					arrayList.Add(new PointF(rect.X, (rect.Height - shaftHeight) / 2f + rect.Y));
					arrayList.Add(new PointF(headLength + rect.X, (rect.Height - shaftHeight) / 2f + rect.Y));
					arrayList.Add(new PointF(headLength + rect.X, rect.Y));
					arrayList.Add(new PointF(rect.Width + rect.X, rect.Height / 2f + rect.Y));
					arrayList.Add(new PointF(headLength + rect.X, rect.Height + rect.Y));
					arrayList.Add(new PointF(headLength + rect.X, rect.Height - (rect.Height - shaftHeight) / 2f + rect.Y));
					arrayList.Add(new PointF(rect.X, rect.Height - (rect.Height - shaftHeight) / 2f + rect.Y));
					break;
				case 2:
					arrayList.Add(new PointF(rect.X, (rect.Height - shaftHeight) / 2f + rect.Y));
					arrayList.Add(new PointF(headLength + rect.X, (rect.Height - shaftHeight) / 2f + rect.Y));
					arrayList.Add(new PointF(headLength + rect.X, rect.Y));
					arrayList.Add(new PointF(rect.Width + rect.X, rect.Height / 2f + rect.Y));
					arrayList.Add(new PointF(headLength + rect.X, rect.Height + rect.Y));
					arrayList.Add(new PointF(headLength + rect.X, rect.Height - (rect.Height - shaftHeight) / 2f + rect.Y));
					arrayList.Add(new PointF(rect.X, rect.Height - (rect.Height - shaftHeight) / 2f + rect.Y));
					break;
				case 3:
					// Tip at the left middle; the head base is headLength in from the right edge,
					// and the shaft runs from there to the right edge.
					arrayList.Add(new PointF(rect.X, rect.Height / 2f + rect.Y));
					arrayList.Add(new PointF(rect.Width - headLength + rect.X, rect.Y));
					arrayList.Add(new PointF(rect.Width - headLength + rect.X, (rect.Height - shaftHeight) / 2f + rect.Y));
					arrayList.Add(new PointF(rect.Width + rect.X, (rect.Height - shaftHeight) / 2f + rect.Y));
					arrayList.Add(new PointF(rect.Width + rect.X, (rect.Height - shaftHeight) / 2f + shaftHeight + rect.Y));
					arrayList.Add(new PointF(rect.Width - headLength + rect.X, rect.Height - (rect.Height - shaftHeight) / 2f + rect.Y));
					arrayList.Add(new PointF(rect.Width - headLength + rect.X, rect.Height + rect.Y));
					break;
				case 4:
					arrayList.Add(new PointF(rect.X, rect.Height / 2f + rect.Y));
					arrayList.Add(new PointF(rect.Width - headLength + rect.X, rect.Y));
					arrayList.Add(new PointF(rect.Width - headLength + rect.X, (rect.Height - shaftHeight) / 2f + rect.Y));
					arrayList.Add(new PointF(rect.Width + rect.X, (rect.Height - shaftHeight) / 2f + rect.Y));
					arrayList.Add(new PointF(rect.Width + rect.X, (rect.Height - shaftHeight) / 2f + shaftHeight + rect.Y));
					arrayList.Add(new PointF(rect.Width - headLength + rect.X, rect.Height - (rect.Height - shaftHeight) / 2f + rect.Y));
					arrayList.Add(new PointF(rect.Width - headLength + rect.X, rect.Height + rect.Y));
					break;
				default:
					break;
				}
			}
			PointF[] pts = BrushFactory2.ToPointArray(arrayList);
			PointF center = new PointF(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f);
			return BrushFactory2.RotatePointsAbout(pts, center, (float)angle);
		}
}
