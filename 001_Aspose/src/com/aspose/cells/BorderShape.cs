/*
 * Builds the outline of a vertical double-headed arrow crossed by a full-width horizontal bar, as
 * one closed 18-point polygon fitted to a rectangle. BuildPath reads up to four adjustment entries
 * from the render context's frame. Each entry pairs an identifier in its column (327 to 330) with
 * a value in its row, and the value is scaled by ShapeScale against the bounds' width or height to
 * give a distance. Any distance without a matching entry falls back to a fixed default. The four
 * distances then place every vertex, so the polygon is symmetric about the vertical centre line
 * and about the horizontal middle of the bounds.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace com.aspose.cells
{
	/// <summary>
	/// Adds no state of its own; only BuildPath is overridden, and the constructor passes all its
	/// arguments to the base.
	/// </summary>
	internal sealed class BorderShape : ShapeBase
	{
		internal BorderShape(RenderContext context, float left, float top, ShapeRenderer2 renderer) : base(context, left, top, renderer)
		{
		}

		/// <summary>
		/// A new GraphicsPath is created on every call and returned to the caller. bounds.X and
		/// bounds.Y are added to every vertex, so the shape follows the rectangle wherever it sits.
		/// </summary>
		internal override GraphicsPath BuildPath(RectangleF bounds)
		{
			// Each distance follows from where the vertices are placed. barTop is the gap from the
			// top edge to the bar's upper edge, and headInset is the gap from each side edge to a
			// wing tip. headDepth is the height of each arrowhead, and shaftInset is the gap from
			// each side edge to the shaft.
			float barTop;
			float barHeight;
			PointF[] points;
			float shaftWidth;
			float halfHeadOffset;
			float headInset;
			float headBase;
			float headDepth;
			float shaftInset;
			GraphicsPath graphicsPath = new GraphicsPath();
			shaftWidth = 0f;
			halfHeadOffset = 0f;
			headInset = 0f;
			headBase = 0f;
			headDepth = 0f;
			shaftInset = 0f;
			barTop = 0f;
			// The 18 vertices run from the top tip down the right side to the bottom tip, then
			// back up the left side as a mirror image.
			points = new PointF[18];
			// The number of adjustments picks the branch. With 1 to 3 entries, each entry's
			// GetColumn decides which distance its GetRow value overrides. With 4 entries they are
			// taken by position, and any other count uses only the defaults.
			int count = this.RenderContext2.GetFrame().Adjustments.Count;
			switch (count)
			{
				case 1:
				{
					// Identifier 327 sets barTop, 328 sets headInset and 329 sets headDepth. A
					// lone entry with any other identifier sets shaftInset.
					if (((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 327)
					{
						// Convert.ToSingle keeps the quotient fractional. Example: a row value
						// equal to a quarter of ShapeScale, with a bounds height of 200, gives
						// barTop 50.
						barTop = bounds.Height * (Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetRow()) / this.ShapeScale);
						// These constants divided by ShapeScale are the default fractions used
						// whenever a distance has no matching entry. They are taken of the width
						// for the two insets and of the height for barTop and headDepth.
						headInset = bounds.Width * 5200f / this.ShapeScale;
						headDepth = bounds.Height * 2630f / this.ShapeScale;
						shaftInset = bounds.Width * 8193f / this.ShapeScale;
					}
					else if (((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetColumn() != 328)
					{
						if (((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetColumn() != 329)
						{
							barTop = bounds.Height * (5500f / this.ShapeScale);
							headInset = bounds.Width * 5200f / this.ShapeScale;
							headDepth = bounds.Height * 2630f / this.ShapeScale;
							shaftInset = bounds.Width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetRow()) / this.ShapeScale;
						}
						else
						{
							barTop = bounds.Height * (5500f / this.ShapeScale);
							headInset = bounds.Width * 5200f / this.ShapeScale;
							headDepth = bounds.Height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetRow()) / this.ShapeScale;
							shaftInset = bounds.Width * 8193f / this.ShapeScale;
						}
					}
					else
					{
						barTop = bounds.Height * (5500f / this.ShapeScale);
						headInset = bounds.Width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetRow()) / this.ShapeScale;
						headDepth = bounds.Height * 2630f / this.ShapeScale;
						shaftInset = bounds.Width * 8193f / this.ShapeScale;
					}
					break;
				}
				case 2:
				{
					// With two entries, only the six ascending identifier pairs are recognised.
					// Each pair overrides its two distances and leaves the other two at their
					// defaults.
					if (((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 327 && ((IndexPair2)this.RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 328)
					{
						barTop = bounds.Height * (Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetRow()) / this.ShapeScale);
						headInset = bounds.Width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[1]).GetRow()) / this.ShapeScale;
						headDepth = bounds.Height * 2630f / this.ShapeScale;
						shaftInset = bounds.Width * 8193f / this.ShapeScale;
					}
					else if (((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 327 && ((IndexPair2)this.RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 329)
					{
						barTop = bounds.Height * (Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetRow()) / this.ShapeScale);
						headInset = bounds.Width * 5200f / this.ShapeScale;
						headDepth = bounds.Height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[1]).GetRow()) / this.ShapeScale;
						shaftInset = bounds.Width * 8193f / this.ShapeScale;
					}
					else if (((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetColumn() != 327 || ((IndexPair2)this.RenderContext2.GetFrame().Adjustments[1]).GetColumn() != 330)
					{
						// Every pair except (327, 330) reaches this branch, which tests the three
						// pairs starting at 328 or 329; (327, 330) goes to the final else.
						if (((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 328 && ((IndexPair2)this.RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 329)
						{
							barTop = bounds.Height * (5500f / this.ShapeScale);
							headInset = bounds.Width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetRow()) / this.ShapeScale;
							headDepth = bounds.Height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[1]).GetRow()) / this.ShapeScale;
							shaftInset = bounds.Width * 8193f / this.ShapeScale;
						}
						else if (((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 328 && ((IndexPair2)this.RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 330)
						{
							barTop = bounds.Height * (5500f / this.ShapeScale);
							headInset = bounds.Width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetRow()) / this.ShapeScale;
							headDepth = bounds.Height * 2630f / this.ShapeScale;
							shaftInset = bounds.Width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[1]).GetRow()) / this.ShapeScale;
						}
						else if (((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 329 && ((IndexPair2)this.RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 330)
						{
							barTop = bounds.Height * (5500f / this.ShapeScale);
							headInset = bounds.Width * 5200f / this.ShapeScale;
							headDepth = bounds.Height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetRow()) / this.ShapeScale;
							shaftInset = bounds.Width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[1]).GetRow()) / this.ShapeScale;
						}
					}
					else
					{
						// Pair (327, 330): the bar position and shaft inset come from the entries,
						// and both head sizes keep their defaults.
						barTop = bounds.Height * (Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetRow()) / this.ShapeScale);
						headInset = bounds.Width * 5200f / this.ShapeScale;
						headDepth = bounds.Height * 2630f / this.ShapeScale;
						shaftInset = bounds.Width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[1]).GetRow()) / this.ShapeScale;
					}
					break;
				}
				case 3:
				{
					// With three entries, the four ascending triples are recognised, and the
					// identifier left out keeps its default distance.
					if (((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 327 && ((IndexPair2)this.RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 328 && ((IndexPair2)this.RenderContext2.GetFrame().Adjustments[2]).GetColumn() == 329)
					{
						barTop = bounds.Height * (Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetRow()) / this.ShapeScale);
						headInset = bounds.Width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[1]).GetRow()) / this.ShapeScale;
						headDepth = bounds.Height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[2]).GetRow()) / this.ShapeScale;
						shaftInset = bounds.Width * 8193f / this.ShapeScale;
					}
					else if (((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 327 && ((IndexPair2)this.RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 329 && ((IndexPair2)this.RenderContext2.GetFrame().Adjustments[2]).GetColumn() == 330)
					{
						barTop = bounds.Height * (Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetRow()) / this.ShapeScale);
						headInset = bounds.Width * 5200f / this.ShapeScale;
						headDepth = bounds.Height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[1]).GetRow()) / this.ShapeScale;
						shaftInset = bounds.Width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[2]).GetRow()) / this.ShapeScale;
					}
					else if (((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetColumn() != 328 || ((IndexPair2)this.RenderContext2.GetFrame().Adjustments[1]).GetColumn() != 329 || ((IndexPair2)this.RenderContext2.GetFrame().Adjustments[2]).GetColumn() != 330)
					{
						// Only the triple (327, 328, 330) is still tested here; (328, 329, 330)
						// goes to the final else.
						if (((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 327 && ((IndexPair2)this.RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 328 && ((IndexPair2)this.RenderContext2.GetFrame().Adjustments[2]).GetColumn() == 330)
						{
							barTop = bounds.Height * (Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetRow()) / this.ShapeScale);
							headInset = bounds.Width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[1]).GetRow()) / this.ShapeScale;
							headDepth = bounds.Height * 2630f / this.ShapeScale;
							shaftInset = bounds.Width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[2]).GetRow()) / this.ShapeScale;
						}
					}
					else
					{
						barTop = bounds.Height * (5500f / this.ShapeScale);
						headInset = bounds.Width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetRow()) / this.ShapeScale;
						headDepth = bounds.Height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[1]).GetRow()) / this.ShapeScale;
						shaftInset = bounds.Width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[2]).GetRow()) / this.ShapeScale;
					}
					break;
				}
				case 4:
				{
					// Four entries are read by position as barTop, headInset, headDepth and
					// shaftInset, with no check of their identifiers, so they are assumed to be in
					// the order 327 to 330.
					barTop = bounds.Height * (Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[0]).GetRow()) / this.ShapeScale);
					headInset = bounds.Width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[1]).GetRow()) / this.ShapeScale;
					headDepth = bounds.Height * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[2]).GetRow()) / this.ShapeScale;
					shaftInset = bounds.Width * Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().Adjustments[3]).GetRow()) / this.ShapeScale;
					break;
				}
				default:
				{
					// With no adjustments, or more than four, every distance uses its default
					// fraction.
					barTop = bounds.Height * (5500f / this.ShapeScale);
					headInset = bounds.Width * 5200f / this.ShapeScale;
					headDepth = bounds.Height * 2630f / this.ShapeScale;
					shaftInset = bounds.Width * 8193f / this.ShapeScale;
					break;
				}
			}
			// The shaft is the width left after the inset on both sides. For example, width 100
			// with shaftInset 30 gives a shaft 40 wide, from x 30 to x 70 relative to bounds.X.
			shaftWidth = bounds.Width - shaftInset * 2f;
			// Added to headInset below, this brings x back to the centre line: 10 + (50 - 10) = 50
			// for width 100.
			halfHeadOffset = bounds.Width / 2f - headInset;
			// The arrowheads' bases sit headDepth below the top edge and headDepth above the
			// bottom edge.
			headBase = headDepth;
			// This centres the bar vertically. Height 200 with barTop 50 gives a bar 100 tall,
			// spanning y 50 to 150.
			barHeight = bounds.Height - barTop * 2f;
			// In screen coordinates the vertices run clockwise. They go from the top tip to the
			// right wing, down the shaft's right edge to the bar, and out to the bar's right end.
			points[0] = new PointF(bounds.X + bounds.Width / 2f, bounds.Y);
			points[1] = new PointF(bounds.X + bounds.Width - headInset, bounds.Y + headBase);
			points[2] = new PointF(bounds.X + bounds.Width / 2f + shaftWidth / 2f, bounds.Y + headBase);
			points[3] = new PointF(bounds.X + bounds.Width / 2f + shaftWidth / 2f, bounds.Y + barTop);
			points[4] = new PointF(bounds.X + bounds.Width, bounds.Y + barTop);
			points[5] = new PointF(bounds.X + bounds.Width, bounds.Y + barTop + barHeight);
			points[6] = new PointF(bounds.X + bounds.Width / 2f + shaftWidth / 2f, bounds.Y + barTop + barHeight);
			// barTop + barHeight + barTop equals bounds.Height, so this y is the bottom edge minus
			// headDepth, mirroring points[2].
			points[7] = new PointF(bounds.X + bounds.Width / 2f + shaftWidth / 2f, bounds.Y + barTop + barHeight + barTop - headBase);
			points[8] = new PointF(bounds.X + bounds.Width - headInset, bounds.Y + barTop + barHeight + barTop - headBase);
			points[9] = new PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height);
			points[10] = new PointF(bounds.X + headInset, bounds.Y + barTop + barHeight + barTop - headBase);
			// headInset + halfHeadOffset is half the width, so this x is the shaft's left edge. It
			// equals the bounds.X + shaftInset used for points[15] and points[16].
			points[11] = new PointF(bounds.X + headInset + halfHeadOffset - shaftWidth / 2f, bounds.Y + barTop + barHeight + barTop - headBase);
			points[12] = new PointF(bounds.X + headInset + halfHeadOffset - shaftWidth / 2f, bounds.Y + barTop + barHeight);
			points[13] = new PointF(bounds.X, bounds.Y + barTop + barHeight);
			points[14] = new PointF(bounds.X, bounds.Y + barTop);
			points[15] = new PointF(bounds.X + shaftInset, bounds.Y + barTop);
			points[16] = new PointF(bounds.X + shaftInset, bounds.Y + headBase);
			points[17] = new PointF(bounds.X + headInset, bounds.Y + headBase);
			// AddPolygon closes the figure back to points[0], so the array stores no repeated
			// closing vertex.
			graphicsPath.AddPolygon(points);
			return graphicsPath;
		}
	}
}
