/*
 * Builds and strokes the straight-line path for a line shape that may carry arrowheads.
 * GenerateRoundedGraph picks one of three layouts by comparing the shape's width and height with
 * the line weight: a vertical segment, a horizontal segment, or a corner-to-corner diagonal. In
 * each layout, the endpoints are moved by amounts scaled from the weight. The amount depends on
 * the arrowhead style, on whether the weight exceeds 1, and on which ends carry heads.
 * LineDrawType sets which corners the segment joins and which way it runs. DrawShapeGraph saves
 * the graphics state, turns on anti-aliasing, has the base class draw the shape at its actual
 * size, and restores the state.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// A BaseShape subclass whose only overrides are the path builder and the draw step; all
	/// geometry comes from the wrapped ShapeShape2007 held in _shape.
	/// </summary>
	internal class ShapeArrowShape2007 : BaseShape
	{
		/// <summary>
		/// Passes the graphics target, the drawing origin and the source shape straight to
		/// BaseShape and keeps no state of its own.
		/// </summary>
		internal ShapeArrowShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
			: base(g, x, y, shape)
		{
		}

		/// <summary>
		/// Returns a path holding at most one line segment. The path is empty when the shape has no
		/// line, or when the diagonal layout meets a LineDrawType other than 1 to 4. Point x values
		/// come from _shape.X plus a share of rectangle.Width. Point y values come from _shape.Y
		/// plus rectangle.Height or _shape.Height, depending on the branch. The shape's own
		/// position is therefore added to the rectangle's size, not taken from the rectangle's
		/// origin.
		/// </summary>
		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			// Local offsets that stay at zero for the whole method, so every "_shape.X + x" is
			// simply _shape.X and every "_shape.Y + y" is simply _shape.Y.
			float x = 0f;
			float y = 0f;
			// One style value serves both ends. The begin style is read first and the end style
			// second, so when both ends have heads the end style decides which case runs. For
			// example, a begin Oval with an end Diamond takes the ArrowDiamond branches, with both
			// flags true.
			ArrowheadStyleType arrowheadStyleType = ArrowheadStyleType.None;
			bool hasBeginArrow = false;
			bool hasEndArrow = false;
			// A nonzero begin style sets hasBeginArrow. Inside every styled case at least one flag
			// is therefore true, and the final "else" of a begin/end test means only the end has a
			// head.
			if (_shape.Line.BeginheadStyle != 0)
			{
				arrowheadStyleType = _shape.Line.BeginheadStyle;
				hasBeginArrow = true;
			}

			// Checked after the begin style, so it overwrites arrowheadStyleType when both ends
			// are set; hasBeginArrow keeps its earlier value.
			if (_shape.Line.EndheadStyle != 0)
			{
				arrowheadStyleType = _shape.Line.EndheadStyle;
				hasEndArrow = true;
			}

			// Created even when the shape has no line, so callers always get a non-null path; it
			// is empty in that case.
			GraphicsPath graphicsPath = new GraphicsPath();
			// With no line there is nothing to stroke, so all the geometry below is skipped and
			// the empty path is returned.
			if (!_shape.Line.IsNoLine)
			{

                PointF startPoint = default(PointF);
				PointF endPoint = default(PointF);
				float weight;
				// The weight is read inside the condition so the vertical and horizontal branches
				// can use it. A shape no wider than its stroke is treated as a vertical line. For
				// example, a width of 2 with a weight of 2.25 satisfies the test and draws a
				// vertical segment through the rectangle's horizontal centre.
				if ((_shape.Width <= (weight = _shape.Line.Weight)))
				{
					// Vertical layout. X is fixed at _shape.X + rectangle.Width / 2. The segment
					// spans _shape.Height downward from _shape.Y, and some styles shift both ends
					// down together by the same weight-derived amount.
					switch (arrowheadStyleType)
					{
						// A plain arrow keeps the full height from _shape.Y to _shape.Y +
						// _shape.Height with no offset, whatever the weight.
						case ArrowheadStyleType.Arrow:
							startPoint = new PointF(_shape.X + x + rectangle.Width / 2f, _shape.Y + y);
							endPoint = new PointF(_shape.X + x + rectangle.Width / 2f, _shape.Y + y + _shape.Height);
							break;
						// Diamond heads shift the segment down by 1.5*weight + 1 when the weight
						// exceeds 1, or by 5*weight when it does not. With a weight of 2 the shift
						// is 4; with a weight of 0.75 it is 3.75.
						case ArrowheadStyleType.ArrowDiamond:
							// The weight threshold of 1 splits every styled case in this method. A
							// heavier stroke uses a 1.5*weight + 1 or weight / 2 term, while a
							// stroke of 1 or less uses a 5*weight term, or 4*weight in the
							// diagonal layout.
							if ((!(_shape.Line.Weight <= 1f)))
							{
								// Both heads and begin-only give the same points here. For
								// example, with _shape.X 10, _shape.Y 20, rectangle.Width 2,
								// _shape.Height 50 and weight 2, the start is (11, 24) and the end
								// is (11, 74), so the whole segment moves down by 4.
								if (hasBeginArrow && hasEndArrow)
								{
									startPoint = new PointF(_shape.X + x + (rectangle.Width / 2.0f), (_shape.Y + y) + (1.5f * weight) + 1f);
									endPoint = new PointF(_shape.X + x + (rectangle.Width / 2.0f), (_shape.Y + y + _shape.Height) + (1.5f * weight) + 1f);
								}
								else if (hasBeginArrow && !hasEndArrow)
								{
									startPoint = new PointF(_shape.X + x + rectangle.Width / 2f, (_shape.Y + y) + (1.5f * weight) + 1f);
									endPoint = new PointF(_shape.X + x + rectangle.Width / 2f, (_shape.Y + y + _shape.Height) + (1.5f * weight) + 1f);
								}
								else
								{
									// Reached only when the end alone has a head, because a styled
									// case implies at least one flag. The segment then spans the
									// plain full height with no shift.
									startPoint = new PointF(_shape.X + x + rectangle.Width / 2f, _shape.Y + y);
									endPoint = new PointF(_shape.X + x + rectangle.Width / 2f, _shape.Y + y + _shape.Height);
								}
							}
							else
							{
								// Thin strokes, with a weight of 1 or less, use a 5*weight shift
								// instead. With a weight of 0.5 both points move down by 2.5.
								if (hasBeginArrow && hasEndArrow)
								{
									startPoint = new PointF(_shape.X + x + (rectangle.Width / 2.0f), (_shape.Y + y) + (weight * 5.0f));
									endPoint = new PointF(_shape.X + x + (rectangle.Width / 2.0f), (_shape.Y + y + _shape.Height) + (weight * 5.0f));
								}
								else if (hasBeginArrow && !hasEndArrow)
								{
									startPoint = new PointF(_shape.X + x + rectangle.Width / 2f, (_shape.Y + y) + (weight * 5.0f));
									endPoint = new PointF(_shape.X + x + rectangle.Width / 2f, (_shape.Y + y + _shape.Height) + (weight * 5.0f));
								}
								else
								{
									startPoint = new PointF(_shape.X + x + rectangle.Width / 2f, _shape.Y + y);
									endPoint = new PointF(_shape.X + x + rectangle.Width / 2f, _shape.Y + y + _shape.Height);
								}
							}
							break;
						// The oval style follows the same rules as the diamond: a 1.5*weight + 1
						// shift for heavy strokes, a 5*weight shift for thin ones, and no shift
						// when only the end has a head.
						case ArrowheadStyleType.ArrowOval:
							if ((!(_shape.Line.Weight <= 1f)))
							{
								if (hasBeginArrow && hasEndArrow)
								{
									startPoint = new PointF(_shape.X + x + rectangle.Width / 2f, (_shape.Y + y) + (1.5f * weight) + 1f);
									endPoint = new PointF(_shape.X + x + (rectangle.Width / 2.0f), (_shape.Y + y + _shape.Height) + (1.5f * weight) + 1f);
								}
								else if (hasBeginArrow && !hasEndArrow)
								{
									startPoint = new PointF(_shape.X + x + rectangle.Width / 2f, (_shape.Y + y) + (1.5f * weight) + 1f);
									endPoint = new PointF(_shape.X + x + (rectangle.Width / 2.0f), (_shape.Y + y + _shape.Height) + (1.5f * weight) + 1f);
								}
								else
								{
									startPoint = new PointF(_shape.X + x + rectangle.Width / 2f, _shape.Y + y);
									endPoint = new PointF(_shape.X + x + rectangle.Width / 2f, _shape.Y + y + _shape.Height);
								}
							}
							else
							{
								if (hasBeginArrow && hasEndArrow)
								{
									startPoint = new PointF(_shape.X + x + rectangle.Width / 2f, (_shape.Y + y) + (weight * 5.0f));
									endPoint = new PointF(_shape.X + x + (rectangle.Width / 2.0f), (_shape.Y + y + _shape.Height) + (weight * 5.0f));
								}
								else if (hasBeginArrow && !hasEndArrow)
								{
									startPoint = new PointF(_shape.X + x + rectangle.Width / 2f, (_shape.Y + y) + (weight * 5.0f));
									endPoint = new PointF(_shape.X + x + rectangle.Width / 2f, (_shape.Y + y + _shape.Height) + (weight * 5.0f));
								}
								else
								{
									startPoint = new PointF(_shape.X + x + rectangle.Width / 2f, _shape.Y + y);
									endPoint = new PointF(_shape.X + x + rectangle.Width / 2f, _shape.Y + y + _shape.Height);
								}
							}
							break;
						// Open arrowheads shift both points down by half the weight when the
						// weight exceeds 1, for example by 1.5 at a weight of 3. They have no
						// offset when it does not. The begin/end flags are not consulted here.
						case ArrowheadStyleType.ArrowOpen:
							if (!(_shape.Line.Weight <= 1f))
							{
								startPoint = new PointF(_shape.X + x + rectangle.Width / 2f, (_shape.Y + y) + (weight / 2.0f));
								endPoint = new PointF(_shape.X + x + rectangle.Width / 2f, (_shape.Y + y + _shape.Height) + (weight / 2.0f));
							}
							else
							{
								startPoint = new PointF(_shape.X + x + rectangle.Width / 2f, _shape.Y + y);
								endPoint = new PointF(_shape.X + x + rectangle.Width / 2f, _shape.Y + y + _shape.Height);
							}
							break;
						// Covers no heads at all and any style without its own case here, such as
						// ArrowStealth. Either way it gives the plain centred vertical span.
						default:
							startPoint = new PointF(_shape.X + x + rectangle.Width / 2f, _shape.Y + y);
							endPoint = new PointF(_shape.X + x + rectangle.Width / 2f, _shape.Y + y + _shape.Height);
							break;
					}
					// For the vertical layout, LineDrawType values 1 and 4 run the segment top to
					// bottom, and every other value runs it bottom to top. A segment is added for
					// any value, unlike in the diagonal layout.
					if (_shape.LineDrawType == 1 || _shape.LineDrawType == 4)
					{
						graphicsPath.AddLine(startPoint, endPoint);
					}
					else
					{
						graphicsPath.AddLine(endPoint, startPoint);
					}
				}
				else if ((_shape.Height <= (weight = _shape.Line.Weight)))
				{
					// Horizontal layout, reached only when the shape is wider than its stroke but
					// no taller than it. Y is fixed at _shape.Y + rectangle.Height / 2 and the
					// segment spans rectangle.Width. Offsets here pull the ends inward, or push
					// them along the line, rather than shifting the whole segment.
					switch (arrowheadStyleType)
					{
						// A plain arrow uses the full width from _shape.X to _shape.X +
						// rectangle.Width with no offset.
						case ArrowheadStyleType.Arrow:
							startPoint = new PointF(_shape.X + x, _shape.Y + y + rectangle.Height / 2f);
							endPoint = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height / 2f);
							break;
						// For heavy strokes with both heads, each end is pulled in by 1.5*weight +
						// 1. For example, with _shape.X 10, width 100 and weight 2, the start is
						// at x 14 and the end at x 106 instead of 110.
						case ArrowheadStyleType.ArrowDiamond:
							if (!(_shape.Line.Weight <= 1f))
							{
								if (hasBeginArrow && hasEndArrow)
								{
									startPoint = new PointF(_shape.X + x + 1.5f * weight + 1f, _shape.Y + y + rectangle.Height / 2f);
									endPoint = new PointF(_shape.X + x + rectangle.Width - (1.5f * weight + 1f), _shape.Y + y + rectangle.Height / 2f);
								}
								else if (hasBeginArrow && !hasEndArrow)
								{
									// With the begin head only, the start is moved in by
									// 1.5*weight + 1, but the end moves the same amount past the
									// right edge. With the values 10, 100 and 2, the segment runs
									// from x 14 to x 114.
									startPoint = new PointF(_shape.X + x + 1.5f * weight + 1f, _shape.Y + y + rectangle.Height / 2f);
									endPoint = new PointF(_shape.X + x + rectangle.Width + 1.5f * weight + 1f, _shape.Y + y + rectangle.Height / 2f);
								}
								else
								{
									startPoint = new PointF(_shape.X + x, _shape.Y + y + rectangle.Height / 2f);
									endPoint = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height / 2f);
								}
							}
							else if (hasBeginArrow && hasEndArrow)
							{
								// For thin strokes with both heads, each end is pulled in by
								// 5*weight. At a weight of 0.5 the segment spans from _shape.X +
								// 2.5 to _shape.X + rectangle.Width - 2.5.
								startPoint = new PointF(_shape.X + x + weight * 5f, _shape.Y + y + rectangle.Height / 2f);
								endPoint = new PointF(_shape.X + x + rectangle.Width - weight * 5f, _shape.Y + y + rectangle.Height / 2f);
							}
							else if (hasBeginArrow && !hasEndArrow)
							{
								startPoint = new PointF(_shape.X + x + weight * 5f, _shape.Y + y + rectangle.Height / 2f);
								endPoint = new PointF(_shape.X + x + rectangle.Width + weight * 5f, _shape.Y + y + rectangle.Height / 2f);
							}
							else
							{
								// End head only: the start stays at the left edge and the end is
								// pulled back by 5*weight. Here the thin-stroke end-only case does
								// shorten the line, unlike the heavy-stroke end-only diamond case
								// above.
								startPoint = new PointF(_shape.X + x, _shape.Y + y + rectangle.Height / 2f);
								endPoint = new PointF(_shape.X + x + rectangle.Width - 5f * weight, _shape.Y + y + rectangle.Height / 2f);
							}
							break;
						// The oval cases mirror the diamond ones. Heavy strokes use weight*1.5 + 1
						// and thin strokes use 5*weight, and the begin-only variant again extends
						// the end past the right edge by the same amount.
						case ArrowheadStyleType.ArrowOval:
							if (!(_shape.Line.Weight <= 1f))
							{
								if (hasBeginArrow && hasEndArrow)
								{
									startPoint = new PointF(_shape.X + x + weight * 1.5f + 1f, _shape.Y + y + rectangle.Height / 2f);
									endPoint = new PointF(_shape.X + x + rectangle.Width - (weight * 1.5f + 1f), _shape.Y + y + rectangle.Height / 2f);
								}
								else if (hasBeginArrow && !hasEndArrow)
								{
									startPoint = new PointF(_shape.X + x + weight * 1.5f + 1f, _shape.Y + y + rectangle.Height / 2f);
									endPoint = new PointF(_shape.X + x + rectangle.Width + weight * 1.5f + 1f, _shape.Y + y + rectangle.Height / 2f);
								}
								else
								{
									startPoint = new PointF(_shape.X + x, _shape.Y + y + rectangle.Height / 2f);
									// Heavy-stroke oval with only the end head: the start stays at
									// the left edge and the end is pulled back by weight*1.5 + 1.
									// At a weight of 4 that is 7.
									endPoint = new PointF(_shape.X + x + rectangle.Width - (weight * 1.5f + 1f), _shape.Y + y + rectangle.Height / 2f);
								}
							}
							else if (hasBeginArrow && hasEndArrow)
							{
								startPoint = new PointF(_shape.X + x + weight * 5f, _shape.Y + y + rectangle.Height / 2f);
								endPoint = new PointF(_shape.X + x + rectangle.Width - weight * 5f, _shape.Y + y + rectangle.Height / 2f);
							}
							else if (hasBeginArrow && !hasEndArrow)
							{
								startPoint = new PointF(_shape.X + x + weight * 5f, _shape.Y + y + rectangle.Height / 2f);
								endPoint = new PointF(_shape.X + x + rectangle.Width + weight * 5f, _shape.Y + y + rectangle.Height / 2f);
							}
							else
							{
								startPoint = new PointF(_shape.X + x, _shape.Y + y + rectangle.Height / 2f);
								endPoint = new PointF(_shape.X + x + rectangle.Width - 5f * weight, _shape.Y + y + rectangle.Height / 2f);
							}
							break;
						// Open arrowheads never move the start. The end is pulled back by half the
						// weight only when the weight exceeds 1, for example by 1.5 at a weight of
						// 3. The begin/end flags are not consulted.
						case ArrowheadStyleType.ArrowOpen:
							if (!(_shape.Line.Weight <= 1f))
							{
								startPoint = new PointF(_shape.X + x, _shape.Y + y + rectangle.Height / 2f);
								endPoint = new PointF(_shape.X + x + rectangle.Width - (weight / 2.0f), _shape.Y + y + rectangle.Height / 2f);
							}
							else
							{
								startPoint = new PointF(_shape.X + x, _shape.Y + y + rectangle.Height / 2f);
								endPoint = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height / 2f);
							}
							break;
						// No heads, or a style without its own case here such as ArrowStealth,
						// gives the full-width centred horizontal line.
						default:
							startPoint = new PointF(_shape.X + x, _shape.Y + y + rectangle.Height / 2f);
							endPoint = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height / 2f);
							break;
					}
					// For the horizontal layout, LineDrawType values 1 and 2 run the segment left
					// to right, and all others run it right to left. This pairing differs from the
					// vertical layout, which uses 1 and 4.
					if (_shape.LineDrawType == 1 || _shape.LineDrawType == 2)
					{
						graphicsPath.AddLine(startPoint, endPoint);
					}
					else
					{
						graphicsPath.AddLine(endPoint, startPoint);
					}
				}
				else
				{
					// Diagonal layout, used when the shape is larger than the stroke in both
					// directions. Indexes 0 and 3 hold the top-left to bottom-right diagonal, and
					// indexes 1 and 2 hold the bottom-left to top-right one. Each LineDrawType
					// case fills only the pair it needs.
					PointF[] arrowPoints = new PointF[4];
					PointF[] diamondPoints = new PointF[4];
					PointF[] openPoints = new PointF[4];
					PointF[] ovalPoints = new PointF[4];
					PointF[] stealthPoints = new PointF[4];
					// Each style then switches on LineDrawType. Value 1 adds index 0 to 3
					// (top-left to bottom-right), 2 adds 1 to 2 (bottom-left to top-right), 3 adds
					// 3 to 0 (bottom-right to top-left) and 4 adds 2 to 1 (top-right to
					// bottom-left). Any other value adds nothing and the path stays empty.
					switch (arrowheadStyleType)
					{
						case ArrowheadStyleType.Arrow:
							// From here the code reads _shape.Line.Weight directly rather than the
							// local weight captured in the earlier conditions; both hold the same
							// value here.
							switch (_shape.LineDrawType)
							{
								case 1:
									// Heavy strokes keep the segment close to the rectangle's
									// corners, with at most a half-weight or full-weight trim.
									// Thin strokes pull the headed ends inward by 4*weight along
									// the longer side.
									if (!(_shape.Line.Weight <= 1f))
									{
										// For a landscape shape the heavy-stroke arrow runs
										// exactly corner to corner. For a portrait shape the start
										// moves right by weight / 2 and the end moves up by one
										// weight. For example, with weight 2 the start gains 1 in
										// x and the end loses 2 in y.
										if (_shape.Width > _shape.Height)
										{
											arrowPoints[0] = new PointF(_shape.X + x, _shape.Y + y);
											arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height);
										}
										else
										{
											arrowPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight / 2f, _shape.Y + y);
											arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height - _shape.Line.Weight);
										}
									}
									else if (_shape.Width > _shape.Height)
									{
										// For thin strokes on a landscape shape, the offsets move
										// along y. A begin head lowers the start by 4*weight. The
										// end rises by 4*weight, except with the begin head only,
										// when it rises by just 1*weight. At a weight of 0.5 with
										// both heads, the start is _shape.Y + 2 and the end is the
										// bottom minus 2.
										if (hasBeginArrow && hasEndArrow)
										{
											arrowPoints[0] = new PointF(_shape.X + x, _shape.Y + y + _shape.Line.Weight * 4f);
											arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height - 4f * _shape.Line.Weight);
										}
										else if (hasBeginArrow && !hasEndArrow)
										{
											arrowPoints[0] = new PointF(_shape.X + x, _shape.Y + y + _shape.Line.Weight * 4f);
											arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height - 1f * _shape.Line.Weight);
										}
										else
										{
											arrowPoints[0] = new PointF(_shape.X + x, _shape.Y + y);
											arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height - 4f * _shape.Line.Weight);
										}
									}
									else if (hasBeginArrow && hasEndArrow)
									{
										arrowPoints[0] = new PointF(_shape.X + x + 4f * _shape.Line.Weight, _shape.Y + y);
										arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width - 4f * _shape.Line.Weight, _shape.Y + y + rectangle.Height);
									}
									else if (hasBeginArrow && !hasEndArrow)
									{
										arrowPoints[0] = new PointF(_shape.X + x + 4f * _shape.Line.Weight, _shape.Y + y);
										arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width - 1f * _shape.Line.Weight, _shape.Y + y + rectangle.Height);
									}
									else
									{
										arrowPoints[0] = new PointF(_shape.X + x, _shape.Y + y);
										arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width - 4f * _shape.Line.Weight, _shape.Y + y + rectangle.Height);
									}
									// Value 1 draws from the top-left point toward the
									// bottom-right point.
									graphicsPath.AddLine(arrowPoints[0], arrowPoints[3]);
									break;
								// Value 2 uses the other diagonal. For heavy strokes both
								// orientations give the same exact corners, bottom-left to
								// top-right, with no offset.
								case 2:
									if (!(_shape.Line.Weight <= 1f))
									{
										if (_shape.Width > _shape.Height)
										{
											arrowPoints[1] = new PointF(_shape.X + x, rectangle.Height + y + _shape.Y);
											arrowPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y);
										}
										else
										{
											arrowPoints[1] = new PointF(_shape.X + x, rectangle.Height + y + _shape.Y);
											arrowPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y);
										}
									}
									else if (_shape.Width > _shape.Height)
									{
										if (hasBeginArrow && hasEndArrow)
										{
											arrowPoints[1] = new PointF(_shape.X + x, rectangle.Height + y + _shape.Y - 4f * _shape.Line.Weight);
											arrowPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y + 4f * _shape.Line.Weight);
										}
										else if (hasBeginArrow && !hasEndArrow)
										{
											arrowPoints[1] = new PointF(_shape.X + x, rectangle.Height + y + _shape.Y - 4f * _shape.Line.Weight);
											arrowPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y);
										}
										else
										{
											// End head only on a thin-stroke landscape shape: the
											// start moves right by a fixed 1 unit rather than a
											// weight multiple, and the end drops by 4*weight.
											arrowPoints[1] = new PointF(_shape.X + x + 1f, rectangle.Height + y + _shape.Y);
											arrowPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y + 4f * _shape.Line.Weight);
										}
									}
									else if (hasBeginArrow && hasEndArrow)
									{
										arrowPoints[1] = new PointF(_shape.X + x + 4f * _shape.Line.Weight, rectangle.Height + y + _shape.Y);
										arrowPoints[2] = new PointF(rectangle.Width + _shape.X + x - 4f * _shape.Line.Weight, _shape.Y + y);
									}
									else if (hasBeginArrow && !hasEndArrow)
									{
										arrowPoints[1] = new PointF(_shape.X + x + 4f * _shape.Line.Weight, rectangle.Height + y + _shape.Y);
										arrowPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y);
									}
									else
									{
										arrowPoints[1] = new PointF(_shape.X + 1f + x, rectangle.Height + y + _shape.Y);
										arrowPoints[2] = new PointF(rectangle.Width + x + _shape.X - 4f * _shape.Line.Weight, _shape.Y + y);
									}
									// Value 2 draws from the bottom-left point toward the
									// top-right point.
									graphicsPath.AddLine(arrowPoints[1], arrowPoints[2]);
									break;
								// Value 3 covers the same diagonal as value 1, but its thin-stroke
								// offsets differ, for example 1*weight on the start with the begin
								// head only. The segment is added in reverse.
								case 3:
									if (!(_shape.Line.Weight <= 1f))
									{
										arrowPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight / 2f, _shape.Y + y);
										arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height - _shape.Line.Weight);
									}
									else if (_shape.Width > _shape.Height)
									{
										if (hasBeginArrow && hasEndArrow)
										{
											arrowPoints[0] = new PointF(_shape.X + x, _shape.Y + y + 4f * _shape.Line.Weight);
											arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height - 4f * _shape.Line.Weight);
										}
										else if (hasBeginArrow && !hasEndArrow)
										{
											arrowPoints[0] = new PointF(_shape.X + x, _shape.Y + y);
											arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height - 4f * _shape.Line.Weight);
										}
										else
										{
											arrowPoints[0] = new PointF(_shape.X + x, _shape.Y + y + 4f * _shape.Line.Weight);
											// End head only on a thin-stroke landscape shape: the
											// end rises by a fixed 1 unit, not a multiple of the
											// weight.
											arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height - 1f);
										}
									}
									else if (hasBeginArrow && hasEndArrow)
									{
										arrowPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight * 4f, _shape.Y + y);
										arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width - _shape.Line.Weight * 4f, _shape.Y + y + rectangle.Height);
									}
									else if (hasBeginArrow && !hasEndArrow)
									{
										arrowPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight * 1f, _shape.Y + y);
										arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width - _shape.Line.Weight * 4f, _shape.Y + y + rectangle.Height);
									}
									else
									{
										arrowPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight * 4f, _shape.Y + y);
										arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width - _shape.Line.Weight * 1f, _shape.Y + y + rectangle.Height);
									}
									// Added from index 3 to index 0, so the path starts at the
									// bottom-right point and ends at the top-left one.
									graphicsPath.AddLine(arrowPoints[3], arrowPoints[0]);
									break;
								// Value 4 covers the same diagonal as value 2 and is added in
								// reverse. Heavy strokes use the exact corners; thin strokes pull
								// in the headed ends by 4*weight.
								case 4:
									if (!(_shape.Line.Weight <= 1f))
									{
										arrowPoints[1] = new PointF(_shape.X + x, rectangle.Height + y + _shape.Y);
										arrowPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y);
									}
									else if (_shape.Width > _shape.Height)
									{
										if (hasBeginArrow && hasEndArrow)
										{
											arrowPoints[1] = new PointF(_shape.X + x, rectangle.Height + y + _shape.Y - 4f * _shape.Line.Weight);
											arrowPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y + 4f * _shape.Line.Weight);
										}
										else if (hasBeginArrow && !hasEndArrow)
										{
											arrowPoints[1] = new PointF(_shape.X + x, rectangle.Height + y + _shape.Y);
											arrowPoints[2] = new PointF(rectangle.Width + _shape.X + x, _shape.Y + y + 4f * _shape.Line.Weight);
										}
										else
										{
											arrowPoints[1] = new PointF(_shape.X + x, rectangle.Height + y + _shape.Y - 4f * _shape.Line.Weight);
											arrowPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y);
										}
									}
									else if (hasBeginArrow && hasEndArrow)
									{
										arrowPoints[1] = new PointF(_shape.X + x + 4f * _shape.Line.Weight, rectangle.Height + y + _shape.Y);
										arrowPoints[2] = new PointF(rectangle.Width - 4f * _shape.Line.Weight + _shape.X + x, _shape.Y + y);
									}
									else if (hasBeginArrow && !hasEndArrow)
									{
										arrowPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y);
										arrowPoints[2] = new PointF(rectangle.Width - 4f * _shape.Line.Weight + _shape.X + x, _shape.Y + y);
									}
									else
									{
										arrowPoints[1] = new PointF(_shape.X + 4f * _shape.Line.Weight + x, rectangle.Height + _shape.Y + y);
										arrowPoints[2] = new PointF(rectangle.Width + _shape.X + x, _shape.Y + y);
									}
									// Added from index 2 to index 1, so the path starts at the
									// top-right point and ends at the bottom-left one.
									graphicsPath.AddLine(arrowPoints[2], arrowPoints[1]);
									break;
							}
							break;
						// Diamond heads in the diagonal layout ignore the begin/end flags. Heavy
						// strokes inset the start by weight / 2 on both axes, while thin strokes
						// move points by 4*weight.
						case ArrowheadStyleType.ArrowDiamond:
							switch (_shape.LineDrawType)
							{
								case 1:
									if (!(_shape.Line.Weight <= 1f))
									{
										if (_shape.Width > _shape.Height)
										{
											diamondPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight / 2f, _shape.Y + y + _shape.Line.Weight / 2f);
											diamondPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + _shape.Height + y);
										}
										else
										{
											diamondPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight / 2f, _shape.Y + y + _shape.Line.Weight / 2f);
											diamondPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + _shape.Height);
										}
									}
									else if (_shape.Width > _shape.Height)
									{
										// Thin-stroke diamond, value 1: the start moves in by
										// 4*weight on both axes. The end moves left by 4*weight
										// and is placed 4*weight below _shape.Y + _shape.Height.
										// At a weight of 0.5 that is 2 below the bottom edge.
										diamondPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight * 4f, _shape.Y + y + 4f * _shape.Line.Weight);
										diamondPoints[3] = new PointF(_shape.X + x + rectangle.Width - 4f * _shape.Line.Weight, _shape.Y + y + _shape.Height + 4f * _shape.Line.Weight);
									}
									else
									{
										diamondPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight * 4f, _shape.Y + y + _shape.Line.Weight * 4f);
										diamondPoints[3] = new PointF(_shape.X + x + rectangle.Width - 4f * _shape.Line.Weight, _shape.Y + y + _shape.Height + 4f * _shape.Line.Weight);
									}
									// The y of the end point in this case comes from
									// _shape.Height, not rectangle.Height, so the two heights must
									// agree for the point to sit on the rectangle's bottom edge.
									graphicsPath.AddLine(diamondPoints[0], diamondPoints[3]);
									break;
								case 2:
									if (!(_shape.Line.Weight <= 1f))
									{
										if (_shape.Width > _shape.Height)
										{
											diamondPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y);
											diamondPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y);
										}
										else
										{
											diamondPoints[1] = new PointF(_shape.X + x, rectangle.Height + y + _shape.Y);
											diamondPoints[2] = new PointF(rectangle.Width + _shape.X + x, _shape.Y + y);
										}
									}
									else
									{
										// Thin-stroke diamond, value 2: both points are pulled
										// toward the centre by 4*weight on both axes. At a weight
										// of 0.75 each point moves by 3.
										diamondPoints[1] = new PointF(_shape.X + x + 4f * _shape.Line.Weight, rectangle.Height + _shape.Y - 4f * _shape.Line.Weight + y);
										diamondPoints[2] = new PointF(rectangle.Width + _shape.X - 4f * _shape.Line.Weight + x, _shape.Y + 4f * _shape.Line.Weight + y);
									}
									graphicsPath.AddLine(diamondPoints[1], diamondPoints[2]);
									break;
								case 3:
									if (!(_shape.Line.Weight <= 1f))
									{
										diamondPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight / 2f, _shape.Y + y + _shape.Line.Weight / 2f);
										diamondPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + _shape.Height);
									}
									else
									{
										diamondPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight * 4f, _shape.Y + y + _shape.Line.Weight * 4f);
										diamondPoints[3] = new PointF(_shape.X + x + rectangle.Width - _shape.Line.Weight * 4f, _shape.Y + y + _shape.Height + 4f * _shape.Line.Weight);
									}
									// Value 3 reuses the value 1 geometry and adds the segment
									// reversed, from the bottom-right point back to the top-left
									// one.
									graphicsPath.AddLine(diamondPoints[3], diamondPoints[0]);
									break;
								case 4:
									if (!(_shape.Line.Weight <= 1f))
									{
										diamondPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y);
										diamondPoints[2] = new PointF(rectangle.Width + _shape.X + x, _shape.Y + y);
									}
									else
									{
										diamondPoints[1] = new PointF(_shape.X + x + 4f * _shape.Line.Weight, rectangle.Height + _shape.Y + y - 4f * _shape.Line.Weight);
										diamondPoints[2] = new PointF(rectangle.Width + _shape.X + x - 4f * _shape.Line.Weight, _shape.Y + y + 4f * _shape.Line.Weight);
									}
									// Value 4 reuses the value 2 geometry and adds the segment
									// reversed, from the top-right point to the bottom-left one.
									graphicsPath.AddLine(diamondPoints[2], diamondPoints[1]);
									break;
							}
							break;
						// Open heads in the diagonal layout also ignore the begin/end flags. Heavy
						// strokes inset both ends by weight / 2, and thin strokes pull both ends
						// in by 4*weight along the longer side.
						case ArrowheadStyleType.ArrowOpen:
							switch (_shape.LineDrawType)
							{
								case 1:
									if (!(_shape.Line.Weight <= 1f))
									{
										// With a weight of 3 both points move 1.5 inward on each
										// axis, so the segment stays half a stroke inside every
										// corner.
										openPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight / 2f, _shape.Y + y + _shape.Line.Weight / 2f);
										openPoints[3] = new PointF(_shape.X + x + rectangle.Width - _shape.Line.Weight / 2f, _shape.Y + y + rectangle.Height - _shape.Line.Weight / 2f);
									}
									else if (_shape.Width > _shape.Height)
									{
										openPoints[0] = new PointF(_shape.X + x, _shape.Y + y + _shape.Line.Weight * 4f);
										openPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height - _shape.Line.Weight * 4f);
									}
									else
									{
										openPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight * 4f, _shape.Y + y);
										openPoints[3] = new PointF(_shape.X + x + rectangle.Width - _shape.Line.Weight * 4f, _shape.Y + y + rectangle.Height);
									}
									// Value 1 for the open style runs from the inset top-left
									// point to the inset bottom-right point.
									graphicsPath.AddLine(openPoints[0], openPoints[3]);
									break;
								case 2:
									if (!(_shape.Line.Weight <= 1f))
									{
										openPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y);
										openPoints[2] = new PointF(rectangle.Width + _shape.X + x, _shape.Y + y);
									}
									else if (_shape.Width > _shape.Height)
									{
										openPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y - _shape.Line.Weight * 4f);
										openPoints[2] = new PointF(rectangle.Width + _shape.X + x, _shape.Y + y + 4f * _shape.Line.Weight);
									}
									else
									{
										openPoints[1] = new PointF(_shape.X + x + 4f * _shape.Line.Weight, rectangle.Height + _shape.Y + y);
										openPoints[2] = new PointF(rectangle.Width + _shape.X + x - 4f * _shape.Line.Weight, _shape.Y + y);
									}
									graphicsPath.AddLine(openPoints[1], openPoints[2]);
									break;
								case 3:
									if (!(_shape.Line.Weight <= 1f))
									{
										openPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight / 2f, _shape.Y + y + _shape.Line.Weight / 2f);
										openPoints[3] = new PointF(_shape.X + x + rectangle.Width - _shape.Line.Weight / 2f, _shape.Y + y + rectangle.Height - _shape.Line.Weight / 2f);
									}
									else if (_shape.Width > _shape.Height)
									{
										openPoints[0] = new PointF(_shape.X + x, _shape.Y + y + _shape.Line.Weight * 4f);
										openPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height - _shape.Line.Weight * 4f);
									}
									else
									{
										openPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight * 4f, _shape.Y + y);
										openPoints[3] = new PointF(_shape.X + x + rectangle.Width - _shape.Line.Weight * 4f, _shape.Y + y + rectangle.Height);
									}
									graphicsPath.AddLine(openPoints[3], openPoints[0]);
									break;
								case 4:
									// Value 4 for the open style is the one heavy-stroke case here
									// that depends on orientation. A landscape shape raises the
									// bottom-left point by 4*weight, while a portrait shape uses
									// the exact corners.
									if (!(_shape.Line.Weight <= 1f))
									{
										if (_shape.Width > _shape.Height)
										{
											openPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y - _shape.Line.Weight * 4f);
											openPoints[2] = new PointF(rectangle.Width + _shape.X + x, _shape.Y + y);
										}
										else
										{
											openPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y);
											openPoints[2] = new PointF(rectangle.Width + _shape.X + x, _shape.Y + y);
										}
									}
									else if (_shape.Width > _shape.Height)
									{
										openPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y - _shape.Line.Weight * 4f);
										openPoints[2] = new PointF(rectangle.Width + _shape.X + x, _shape.Y + y + _shape.Line.Weight * 4f);
									}
									else
									{
										openPoints[1] = new PointF(_shape.X + x + _shape.Line.Weight * 4f, rectangle.Height + y + _shape.Y);
										openPoints[2] = new PointF(rectangle.Width + _shape.X + x - _shape.Line.Weight * 4f, _shape.Y + y);
									}
									graphicsPath.AddLine(openPoints[2], openPoints[1]);
									break;
							}
							break;
						// Oval heads in the diagonal layout ignore orientation and flags in most
						// cases. Heavy strokes inset the start by weight / 2 and pull the end in
						// by 1.5*weight + 1. Thin strokes pull both ends in by 5*weight on both
						// axes.
						case ArrowheadStyleType.ArrowOval:
							switch (_shape.LineDrawType)
							{
								case 1:
									if (!(_shape.Line.Weight <= 1f))
									{
										ovalPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight / 2f, _shape.Y + y + _shape.Line.Weight / 2f);
										// At a weight of 2 the start is inset by 1 and the end by
										// 4 on each axis. The segment is therefore not symmetric
										// within the rectangle.
										ovalPoints[3] = new PointF(_shape.X + x + rectangle.Width - 1.5f * _shape.Line.Weight - 1f, _shape.Y + y + rectangle.Height - 1.5f * _shape.Line.Weight - 1f);
									}
									else
									{
										// At a weight of 0.4 both points move 2 inward on each
										// axis along the top-left to bottom-right diagonal.
										ovalPoints[0] = new PointF(_shape.X + x + 5f * _shape.Line.Weight, _shape.Y + y + 5f * _shape.Line.Weight);
										ovalPoints[3] = new PointF(_shape.X + x + rectangle.Width - 5f * _shape.Line.Weight, _shape.Y + y + rectangle.Height - 5f * _shape.Line.Weight);
									}
									graphicsPath.AddLine(ovalPoints[0], ovalPoints[3]);
									break;
								case 2:
									if (!(_shape.Line.Weight <= 1f))
									{
										if (_shape.Width > _shape.Height)
										{
											ovalPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y);
											ovalPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y);
										}
										else
										{
											ovalPoints[1] = new PointF(_shape.X + x, rectangle.Height + y + _shape.Y);
											ovalPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y);
										}
									}
									else if (_shape.Width > _shape.Height)
									{
										ovalPoints[1] = new PointF(_shape.X + x + 5f * _shape.Line.Weight, rectangle.Height + _shape.Y + y - 5f * _shape.Line.Weight);
										// Both orientation branches give the same thin-stroke
										// points: each end moves 5*weight toward the centre.
										ovalPoints[2] = new PointF(rectangle.Width + x + _shape.X - 5f * _shape.Line.Weight, _shape.Y + y + 5f * _shape.Line.Weight);
									}
									else
									{
										ovalPoints[1] = new PointF(_shape.X + x + 5f * _shape.Line.Weight, rectangle.Height + y + _shape.Y - 5f * _shape.Line.Weight);
										ovalPoints[2] = new PointF(rectangle.Width + x + _shape.X - 5f * _shape.Line.Weight, _shape.Y + y + 5f * _shape.Line.Weight);
									}
									graphicsPath.AddLine(ovalPoints[1], ovalPoints[2]);
									break;
								case 3:
									if (!(_shape.Line.Weight <= 1f))
									{
										ovalPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight / 2f, _shape.Y + y + _shape.Line.Weight / 2f);
										ovalPoints[3] = new PointF(_shape.X + x + rectangle.Width - 1.5f * _shape.Line.Weight - 1f, _shape.Y + y + rectangle.Height - 1.5f * _shape.Line.Weight - 1f);
									}
									else
									{
										ovalPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight * 5f, _shape.Y + y + _shape.Line.Weight * 5f);
										ovalPoints[3] = new PointF(_shape.X + x + rectangle.Width - _shape.Line.Weight * 5f, _shape.Y + y + rectangle.Height - _shape.Line.Weight * 5f);
									}
									graphicsPath.AddLine(ovalPoints[3], ovalPoints[0]);
									break;
								case 4:
									if (!(_shape.Line.Weight <= 1f))
									{
										ovalPoints[1] = new PointF(_shape.X + x, rectangle.Height + y + _shape.Y);
										ovalPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y);
									}
									else
									{
										ovalPoints[1] = new PointF(_shape.X + x + 5f * _shape.Line.Weight, rectangle.Height + y + _shape.Y - 5f * _shape.Line.Weight);
										ovalPoints[2] = new PointF(rectangle.Width + x + _shape.X - 5f * _shape.Line.Weight, _shape.Y + y + 5f * _shape.Line.Weight);
									}
									graphicsPath.AddLine(ovalPoints[2], ovalPoints[1]);
									break;
							}
							break;
						// The stealth style has its own case only in the diagonal layout; the
						// vertical and horizontal layouts send it to their default branches. The
						// geometry matches the open style, except that heavy strokes keep the end
						// at the exact corner.
						case ArrowheadStyleType.ArrowStealth:
							switch (_shape.LineDrawType)
							{
								case 1:
									if (!(_shape.Line.Weight <= 1f))
									{
										stealthPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight / 2f, _shape.Y + y + _shape.Line.Weight / 2f);
										stealthPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height);
									}
									else if (_shape.Width > _shape.Height)
									{
										stealthPoints[0] = new PointF(_shape.X + x, _shape.Y + y + _shape.Line.Weight * 4f);
										stealthPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height - 4f * _shape.Line.Weight);
									}
									else
									{
										stealthPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight * 4f, _shape.Y + y);
										stealthPoints[3] = new PointF(_shape.X + x + rectangle.Width - _shape.Line.Weight * 4f, _shape.Y + y + rectangle.Height);
									}
									// Value 1 for stealth runs from the start, inset by weight / 2
									// for heavy strokes, to the corner end.
									graphicsPath.AddLine(stealthPoints[0], stealthPoints[3]);
									break;
								case 2:
									if (!(_shape.Line.Weight <= 1f))
									{
										stealthPoints[1] = new PointF(_shape.X + x, rectangle.Height + y + _shape.Y);
										stealthPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y);
									}
									else if (_shape.Width > _shape.Height)
									{
										stealthPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y - _shape.Line.Weight * 4f);
										stealthPoints[2] = new PointF(rectangle.Width + _shape.X + x, _shape.Y + y + 4f * _shape.Line.Weight);
									}
									else
									{
										stealthPoints[1] = new PointF(_shape.X + x + _shape.Line.Weight * 4f, rectangle.Height + y + _shape.Y);
										stealthPoints[2] = new PointF(rectangle.Width + _shape.X + x - _shape.Line.Weight * 4f, _shape.Y + y);
									}
									graphicsPath.AddLine(stealthPoints[1], stealthPoints[2]);
									break;
								case 3:
									if (!(_shape.Line.Weight <= 1f))
									{
										stealthPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight / 2f, _shape.Y + y + _shape.Line.Weight / 2f);
										stealthPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height);
									}
									else if (_shape.Width > _shape.Height)
									{
										stealthPoints[0] = new PointF(_shape.X + x, _shape.Y + y + _shape.Line.Weight * 4f);
										stealthPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height - _shape.Line.Weight * 4f);
									}
									else
									{
										stealthPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight * 4f, _shape.Y + y);
										stealthPoints[3] = new PointF(_shape.X + x + rectangle.Width - _shape.Line.Weight * 4f, _shape.Y + y + rectangle.Height);
									}
									graphicsPath.AddLine(stealthPoints[3], stealthPoints[0]);
									break;
								case 4:
									if (!(_shape.Line.Weight <= 1f))
									{
										if (_shape.Width > _shape.Height)
										{
											stealthPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y);
											stealthPoints[2] = new PointF(rectangle.Width + _shape.X + x, _shape.Y + y);
										}
										else
										{
											stealthPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y);
											stealthPoints[2] = new PointF(rectangle.Width + _shape.X + x, _shape.Y + y);
										}
									}
									else if (_shape.Width > _shape.Height)
									{
										stealthPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y - 4f * _shape.Line.Weight);
										stealthPoints[2] = new PointF(rectangle.Width + _shape.X + x, _shape.Y + y + 4f * _shape.Line.Weight);
									}
									else
									{
										stealthPoints[1] = new PointF(_shape.X + x + 4f * _shape.Line.Weight, rectangle.Height + _shape.Y + y);
										stealthPoints[2] = new PointF(rectangle.Width + _shape.X + x - 4f * _shape.Line.Weight, _shape.Y + y);
									}
									graphicsPath.AddLine(stealthPoints[2], stealthPoints[1]);
									break;
							}
							break;
						// Covers no heads and any style without a case here. The geometry matches
						// the Arrow case line for line, including its use of the begin/end flags.
						default:
							// With no heads both flags are false, so the thin-stroke paths here
							// take the final "else" branches. In those branches only one end of
							// the segment is moved.
							switch (_shape.LineDrawType)
							{
								case 1:
									if (!(_shape.Line.Weight <= 1f))
									{
										if (_shape.Width > _shape.Height)
										{
											arrowPoints[0] = new PointF(_shape.X + x, _shape.Y + y);
											arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height);
										}
										else
										{
											arrowPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight / 2f, _shape.Y + y);
											arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height - _shape.Line.Weight);
										}
									}
									else if (_shape.Width > _shape.Height)
									{
										if (hasBeginArrow && hasEndArrow)
										{
											arrowPoints[0] = new PointF(_shape.X + x, _shape.Y + y + _shape.Line.Weight * 4f);
											arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height - 4f * _shape.Line.Weight);
										}
										else if (hasBeginArrow && !hasEndArrow)
										{
											arrowPoints[0] = new PointF(_shape.X + x, _shape.Y + y + _shape.Line.Weight * 4f);
											arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height - 1f * _shape.Line.Weight);
										}
										else
										{
											arrowPoints[0] = new PointF(_shape.X + x, _shape.Y + y);
											arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height - 4f * _shape.Line.Weight);
										}
									}
									else if (hasBeginArrow && hasEndArrow)
									{
										arrowPoints[0] = new PointF(_shape.X + x + 4f * _shape.Line.Weight, _shape.Y + y);
										arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width - 4f * _shape.Line.Weight, _shape.Y + y + rectangle.Height);
									}
									else if (hasBeginArrow && !hasEndArrow)
									{
										arrowPoints[0] = new PointF(_shape.X + x + 4f * _shape.Line.Weight, _shape.Y + y);
										arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width - 1f * _shape.Line.Weight, _shape.Y + y + rectangle.Height);
									}
									else
									{
										arrowPoints[0] = new PointF(_shape.X + x, _shape.Y + y);
										arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width - 4f * _shape.Line.Weight, _shape.Y + y + rectangle.Height);
									}
									graphicsPath.AddLine(arrowPoints[0], arrowPoints[3]);
									break;
								case 2:
									if (!(_shape.Line.Weight <= 1f))
									{
										if (_shape.Width > _shape.Height)
										{
											arrowPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y);
											arrowPoints[2] = new PointF(rectangle.Width + _shape.X + x, _shape.Y + y);
										}
										else
										{
											arrowPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y);
											arrowPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y);
										}
									}
									else if (_shape.Width > _shape.Height)
									{
										if (hasBeginArrow && hasEndArrow)
										{
											arrowPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y - 4f * _shape.Line.Weight);
											arrowPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y + 4f * _shape.Line.Weight);
										}
										else if (hasBeginArrow && !hasEndArrow)
										{
											arrowPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y - 4f * _shape.Line.Weight);
											arrowPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y);
										}
										else
										{
											arrowPoints[1] = new PointF(_shape.X + x + 1f, rectangle.Height + _shape.Y + y);
											arrowPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y + 4f * _shape.Line.Weight);
										}
									}
									else if (hasBeginArrow && hasEndArrow)
									{
										arrowPoints[1] = new PointF(_shape.X + x + 4f * _shape.Line.Weight, rectangle.Height + _shape.Y + y);
										arrowPoints[2] = new PointF(rectangle.Width + _shape.X + x - 4f * _shape.Line.Weight, _shape.Y + y);
									}
									else if (hasBeginArrow && !hasEndArrow)
									{
										arrowPoints[1] = new PointF(_shape.X + x + 4f * _shape.Line.Weight, rectangle.Height + _shape.Y + y);
										arrowPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y);
									}
									else
									{
										arrowPoints[1] = new PointF(_shape.X + 1f + x, rectangle.Height + _shape.Y + y);
										arrowPoints[2] = new PointF(rectangle.Width + x + _shape.X - 4f * _shape.Line.Weight, _shape.Y + y);
									}
									graphicsPath.AddLine(arrowPoints[1], arrowPoints[2]);
									break;
								case 3:
									if (!(_shape.Line.Weight <= 1f))
									{
										arrowPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight / 2f, _shape.Y + y);
										arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height - _shape.Line.Weight);
									}
									else if (_shape.Width > _shape.Height)
									{
										if (hasBeginArrow && hasEndArrow)
										{
											arrowPoints[0] = new PointF(_shape.X + x, _shape.Y + y + 4f * _shape.Line.Weight);
											arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height - 4f * _shape.Line.Weight);
										}
										else if (hasBeginArrow && !hasEndArrow)
										{
											arrowPoints[0] = new PointF(_shape.X + x, _shape.Y + y);
											arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height - 4f * _shape.Line.Weight);
										}
										else
										{
											arrowPoints[0] = new PointF(_shape.X + x, _shape.Y + y + 4f * _shape.Line.Weight);
											arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width, _shape.Y + y + rectangle.Height - 1f);
										}
									}
									else if (hasBeginArrow && hasEndArrow)
									{
										arrowPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight * 4f, _shape.Y + y);
										arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width - _shape.Line.Weight * 4f, _shape.Y + y + rectangle.Height);
									}
									else if (hasBeginArrow && !hasEndArrow)
									{
										arrowPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight * 1f, _shape.Y + y);
										arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width - _shape.Line.Weight * 4f, _shape.Y + y + rectangle.Height);
									}
									else
									{
										arrowPoints[0] = new PointF(_shape.X + x + _shape.Line.Weight * 4f, _shape.Y + y);
										arrowPoints[3] = new PointF(_shape.X + x + rectangle.Width - _shape.Line.Weight * 1f, _shape.Y + y + rectangle.Height);
									}
									graphicsPath.AddLine(arrowPoints[3], arrowPoints[0]);
									break;
								case 4:
									if (!(_shape.Line.Weight <= 1f))
									{
										arrowPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y);
										arrowPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y);
									}
									else if (_shape.Width > _shape.Height)
									{
										if (hasBeginArrow && hasEndArrow)
										{
											arrowPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y - 4f * _shape.Line.Weight);
											arrowPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y + 4f * _shape.Line.Weight);
										}
										else if (hasBeginArrow && !hasEndArrow)
										{
											arrowPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y);
											arrowPoints[2] = new PointF(rectangle.Width + _shape.X + x, _shape.Y + y + 4f * _shape.Line.Weight);
										}
										else
										{
											arrowPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y - 4f * _shape.Line.Weight);
											arrowPoints[2] = new PointF(rectangle.Width + x + _shape.X, _shape.Y + y);
										}
									}
									else if (hasBeginArrow && hasEndArrow)
									{
										arrowPoints[1] = new PointF(_shape.X + x + 4f * _shape.Line.Weight, rectangle.Height + _shape.Y + y);
										arrowPoints[2] = new PointF(rectangle.Width - 4f * _shape.Line.Weight + _shape.X + x, _shape.Y + y);
									}
									else if (hasBeginArrow && !hasEndArrow)
									{
										arrowPoints[1] = new PointF(_shape.X + x, rectangle.Height + _shape.Y + y);
										arrowPoints[2] = new PointF(rectangle.Width - 4f * _shape.Line.Weight + _shape.X + x, _shape.Y + y);
									}
									else
									{
										arrowPoints[1] = new PointF(_shape.X + 4f * _shape.Line.Weight + x, rectangle.Height + _shape.Y + y);
										arrowPoints[2] = new PointF(rectangle.Width + _shape.X + x, _shape.Y + y);
									}
									graphicsPath.AddLine(arrowPoints[2], arrowPoints[1]);
									break;
							}
							break;
					}
				}
			}
			// Returned to the caller, which owns the path; the path holds zero or one segment,
			// with its direction set by LineDrawType.
			return graphicsPath;
		}

		/// <summary>
		/// Saves the graphics state first and restores it last, so the anti-alias setting made here
		/// does not stay on for whatever is drawn next.
		/// </summary>
		internal override void DrawShapeGraph()
		{
			System.Drawing.Drawing2D.GraphicsState gstate = _graphics.Save();
			// Turns on anti-aliased smoothing for the stroke; the second argument is passed
			// straight to the wrapper's SetSmoothingMode.
			_graphics.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
			// A shape with no line draws nothing, but the state is still saved and restored around
			// the check.
			if (!_shape.Line.IsNoLine)
			{
				// Draws at the stored origin _x/_y with the shape's ActualRect width and height,
				// leaving the stroke itself to the base class's DrawRoundedGraph.
				DrawRoundedGraph(_graphics, _x, _y, _shape.ActualRect.Width, _shape.ActualRect.Height);
			}
			// Must run after drawing to restore the saved smoothing and other state; skipping it
			// would leave anti-aliasing on for the rest of the rendering.
			_graphics.Restore(gstate);
		}
	}
}
