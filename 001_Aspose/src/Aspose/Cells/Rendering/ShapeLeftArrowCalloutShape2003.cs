/*
 * Builds the outline of a horizontal callout with a box at one end and an arrow pointing away from
 * it: left for LineDrawType 1 and 2, right for 3 and 4. GenerateRoundedGraph reads up to four
 * adjust values, keyed by IDs 327 to 330, scales them by Proportion against the original width or
 * height, and uses fixed fallbacks for absent ones. It then adds one 11-point polygon anchored at
 * _offsetX and _offsetY. Unlike the downward callout, it keeps no text rectangle and does not
 * override DrawText.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// Represents the ShapeLeftArrowCalloutShape2003.
	/// </summary>
	internal class ShapeLeftArrowCalloutShape2003 : BaseShape
	{
		/// <summary>
		/// Constructs one ShapeLeftArrowCalloutShape2003 object.
		/// </summary>
		/// <param name="g">The AbstractGraphics object.</param>
		/// <param name="x">X coordinate of the origin.</param>
		/// <param name="y">Y coordinate of the origin.</param>
		/// <param name="shape">Shape to be rendered.</param>
		internal ShapeLeftArrowCalloutShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
		{
		}

		/// <summary>
		/// Generates the custom geometry based on the RectangleF object.
		/// </summary>
		/// <param name="rectangle">The RectangleF object.</param>
		/// <returns>Return the GraphicsPath object.</returns>
		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			// Points are placed from the render offsets and sized by OriginalRect, so every
			// coordinate is relative to _offsetX and _offsetY.
			float outOriginalX = this._offsetX;
			float outOriginalY = this._offsetY;
			float outOriginalWidth = this._shape.OriginalRect.Width;
			float outOriginalHeight = this._shape.OriginalRect.Height;


			// Scratch values. Several are reassigned after the switch with a different meaning, so
			// read each by its last assignment.
			float h0 = 0;
			float w0 = 0;
			float heiight0 = 0;
			float hfHeight0 = 0;
			float wRight0 = 0;
			float wLeft0 = 0;
			float wLeft1 = 0;
			float hLeft0 = 0;
			float HHFLine0 = 0;
			float hLeft1 = 0;

			// ID 327 feeds wRight0, later the box width. 328 feeds hLeft0, the inset of the head's
			// wing corners from top and bottom. 329 feeds HHFLine0, the distance from the box's
			// outer edge to the head base. 330 feeds wLeft1, the shaft's inset from top and
			// bottom. Width-based quantities read from adjust values are stored as W − share·W;
			// height-based ones as share·H.
			switch (this._shape.Geometry.AdjustValues.Count)
			{
				case 4:
					// Four values are taken by position, with their IDs unchecked.
					wRight0 = outOriginalWidth - (outOriginalWidth * (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion));
					hLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion*this._shape.OriginalRect.Height);
					HHFLine0 = outOriginalWidth - (outOriginalWidth * (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[2]).Value)/this.Proportion));
					wLeft1 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[3]).Value)/this.Proportion*this._shape.OriginalRect.Height);
					break;
				case 3:
					// Three values: the IDs, in ascending order, say which are present, and the
					// absent one uses its fallback constant. A combination that matches no branch
					// leaves all four at 0.
					if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 328 && ((AgdShape)this._shape.Geometry.AdjustValues[2]).ID == 329)
					{
						wRight0 = outOriginalWidth - (outOriginalWidth * (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion));
						hLeft0= (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion*this._shape.OriginalRect.Height);
						// Multiplying before dividing by Proportion yields the same W − share·W as
						// the parenthesised form in the other branches.
						HHFLine0 = outOriginalWidth - (outOriginalWidth * System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[2]).Value)/this.Proportion);
						wLeft1 = 7905/this.Proportion*this._shape.OriginalRect.Height;
					}
					else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 328 && ((AgdShape)this._shape.Geometry.AdjustValues[2]).ID == 330)
					{
						wRight0 = outOriginalWidth - (outOriginalWidth * (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion));
						hLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion*this._shape.OriginalRect.Height);
						HHFLine0 = (18106/this.Proportion*this._shape.OriginalRect.Width);
						wLeft1 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[2]).Value)/this.Proportion*this._shape.OriginalRect.Height);
					}
					else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 329 && ((AgdShape)this._shape.Geometry.AdjustValues[2]).ID == 330)
					{
						wRight0 = outOriginalWidth - (outOriginalWidth * (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion));
						hLeft0 = (5233/this.Proportion*this._shape.OriginalRect.Height);
						HHFLine0 = outOriginalWidth - (outOriginalWidth * (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion));
						wLeft1 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[2]).Value)/this.Proportion*this._shape.OriginalRect.Height);
					}
					else if(((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 329 && ((AgdShape)this._shape.Geometry.AdjustValues[2]).ID == 330)
					{
						// When 327 is absent, its fallback is used as share·W directly rather than
						// as W − share·W; the same holds for 329 wherever it falls back.
						wRight0 = (14294/this.Proportion*this._shape.OriginalRect.Width);
						hLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*this._shape.OriginalRect.Height);
						HHFLine0 = outOriginalWidth - (outOriginalWidth * (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion));
						wLeft1 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[2]).Value)/this.Proportion*this._shape.OriginalRect.Height);
					}

					break;
				case 2:
					// Two values follow the same rule with one branch per ascending pair, both
					// missing quantities taking their fallbacks.
					if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 328)
					{
						wRight0 = outOriginalWidth - (outOriginalWidth * (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion));
						hLeft0= (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion*this._shape.OriginalRect.Height);
						HHFLine0 = (18106/this.Proportion*this._shape.OriginalRect.Width);
						wLeft1 = (7905/this.Proportion*this._shape.OriginalRect.Height);
					}
					else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 329)
					{
						wRight0 = outOriginalWidth - (outOriginalWidth * (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion));
						hLeft0 = (5233/this.Proportion*this._shape.OriginalRect.Height);
						HHFLine0 = outOriginalWidth - (outOriginalWidth * (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion));
						wLeft1 = (7905/this.Proportion*this._shape.OriginalRect.Height);
					}
					else if(((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 330)
					{
						wRight0 = outOriginalWidth - (outOriginalWidth * (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion));
						hLeft0 = (5233/this.Proportion*this._shape.OriginalRect.Height);
						HHFLine0 = (18106/this.Proportion*this._shape.OriginalRect.Width);
						wLeft1 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion*this._shape.OriginalRect.Height);
					}
					else if(((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 329)
					{
						wRight0 = (14294/this.Proportion*this._shape.OriginalRect.Width);
						hLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*this._shape.OriginalRect.Height);
						HHFLine0 = outOriginalWidth - (outOriginalWidth * (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion));
						wLeft1 = 7905/this.Proportion*this._shape.OriginalRect.Height;
					}
					else if(((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 330)
					{
						wRight0 = (14294/this.Proportion*this._shape.OriginalRect.Width);
						hLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*this._shape.OriginalRect.Height);
						HHFLine0 = (18106/this.Proportion*this._shape.OriginalRect.Width);
						wLeft1 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion*this._shape.OriginalRect.Height);
					}
					else if(((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 329 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 330)
					{
						wRight0 = (14294/this.Proportion*this._shape.OriginalRect.Width);
						hLeft0 = (5233/this.Proportion*this._shape.OriginalRect.Height);
						HHFLine0 = outOriginalWidth - (outOriginalWidth * (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion));
						wLeft1 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion*this._shape.OriginalRect.Height);
					}

					break;
				case 1:
					// A single value replaces only its own quantity, and an ID outside 327 to 330
					// leaves all four at 0.
					if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327)
					{
						wRight0 = outOriginalWidth - (outOriginalWidth * (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion));
						hLeft0 = (5233/this.Proportion*this._shape.OriginalRect.Height);
						HHFLine0 = (18106/this.Proportion*this._shape.OriginalRect.Width);
						wLeft1 = (7905/this.Proportion*this._shape.OriginalRect.Height);
					}
					else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 328 )
					{
						wRight0 = (14294/this.Proportion*this._shape.OriginalRect.Width);
						hLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*this._shape.OriginalRect.Height);
						HHFLine0 = (18106/this.Proportion*this._shape.OriginalRect.Width);
						wLeft1 = (7905/this.Proportion*this._shape.OriginalRect.Height);
					}
					else if(((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 329)
					{
						wRight0 = (14294/this.Proportion*this._shape.OriginalRect.Width);
						hLeft0 = (5233/this.Proportion*this._shape.OriginalRect.Height);
						HHFLine0 = outOriginalWidth - (outOriginalWidth * (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion));
						wLeft1 = (7905/this.Proportion*this._shape.OriginalRect.Height);
					}
					else if(((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 330)
					{
						wRight0 = (14294/this.Proportion*this._shape.OriginalRect.Width);
						hLeft0 = (5233/this.Proportion*this._shape.OriginalRect.Height);
						HHFLine0 = (18106/this.Proportion*this._shape.OriginalRect.Width);
						wLeft1 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*this._shape.OriginalRect.Height);
					}

					break;
				default:
					// No adjust values, or more than four, means every quantity comes from its
					// fallback constant.
					wRight0 = (14294/this.Proportion*this._shape.OriginalRect.Width);
					hLeft0 = (5233/this.Proportion*this._shape.OriginalRect.Height);
					HHFLine0 = (18106/this.Proportion*this._shape.OriginalRect.Width);
					wLeft1 = (7905/this.Proportion*this._shape.OriginalRect.Height);
					break;
			}

			//绘图形
			h0 = outOriginalHeight - 2 * wLeft1;
			// Together with h0 just above, these steps leave wLeft0 = p (the old wRight0),
			// HHFLine0 = q, hLeft0 = r, hLeft1 = s (the old wLeft1) and wRight0 = W − q. Each
			// temporary is read before the variable it came from is overwritten. Example: W = 200,
			// H = 100 and four values with shares 0.7, 0.2, 0.2, 0.3 give p = 60, r = 20, q = 160,
			// s = 30 and wRight0 = 40.
			w0 = outOriginalHeight / 2 - hLeft0;
			hfHeight0 = outOriginalWidth - HHFLine0;
			heiight0 = wRight0;
			wLeft0 = heiight0;
			HHFLine0 = outOriginalWidth - hfHeight0;
			hLeft0 = outOriginalHeight / 2 - w0;
			hLeft1 = outOriginalHeight / 2 - h0 / 2;
			wRight0 = hfHeight0;
			PointF[] pts = new PointF[11];

			GraphicsPath path = new GraphicsPath();
			switch (this._shape.LineDrawType)
			{
				case 1:
				case 2:

					// Left-pointing layout. The box of width wLeft0 sits on the right edge, and
					// the shaft runs between y hLeft1 and H − hLeft1 leftward to x wRight0. The
					// wing corners sit at hLeft0 and H − hLeft0, with the tip at left middle. With
					// the example: box from x 140 to 200, shaft from y 30 to 70 reaching x 40,
					// wings at y 20 and 80, tip (0,50).
					pts[0] = new PointF( outOriginalX+ outOriginalWidth - wLeft0, outOriginalY);
					pts[1] = new PointF(outOriginalX+ outOriginalWidth,outOriginalY);
					pts[2] = new PointF(outOriginalX+ outOriginalWidth,outOriginalY + outOriginalHeight);
					pts[3] = new PointF(outOriginalX+ outOriginalWidth - wLeft0,outOriginalY + outOriginalHeight);
					pts[4] = new PointF(outOriginalX+ outOriginalWidth - wLeft0, outOriginalY + outOriginalHeight -hLeft1);
					pts[5] = new PointF(outOriginalX + wRight0, outOriginalY + outOriginalHeight - hLeft1);
					pts[6] = new PointF(outOriginalX + wRight0, outOriginalY + outOriginalHeight - hLeft0);
					pts[7] = new PointF(outOriginalX, outOriginalY +  outOriginalHeight/2);
					pts[8] = new PointF(outOriginalX + wRight0, outOriginalY + hLeft0);
					pts[9] = new PointF(outOriginalX + wRight0, outOriginalY + hLeft1);
					pts[10] = new PointF(outOriginalX+ outOriginalWidth - wLeft0, outOriginalY + hLeft1);
					// AddPolygon closes the figure from pts[10] back to pts[0], which draws the
					// box's inner edge.
					path.AddPolygon(pts);

					break;


				case 3:
				case 4:

					// Right-pointing mirror. The box runs from x 0 to wLeft0, the shaft reaches
					// the head base at HHFLine0, and the tip sits at right middle. With the
					// example, the box ends at 60, the head base is at 160 and the tip at
					// (200,50).
					pts[0] = new PointF(outOriginalX, outOriginalY);
					pts[1] = new PointF(outOriginalX + wLeft0, outOriginalY);
					pts[2] = new PointF(outOriginalX + wLeft0, outOriginalY + hLeft1);
					pts[3] = new PointF(outOriginalX + HHFLine0, outOriginalY + hLeft1);
					pts[4] = new PointF(outOriginalX + HHFLine0, outOriginalY+ hLeft0);
					pts[5] = new PointF(outOriginalX + outOriginalWidth, outOriginalY + outOriginalHeight /2);
					pts[6] = new PointF(outOriginalX + HHFLine0, outOriginalY + outOriginalHeight - hLeft0);
					pts[7] = new PointF(outOriginalX + HHFLine0, outOriginalY+ outOriginalHeight - hLeft1);
					pts[8] = new PointF(outOriginalX + wLeft0, outOriginalY + outOriginalHeight -hLeft1 );
					pts[9] = new PointF(outOriginalX + wLeft0, outOriginalY + outOriginalHeight);
					pts[10] = new PointF(outOriginalX, outOriginalY + outOriginalHeight);
					path.AddPolygon(pts);

					break;

			}

			// For any LineDrawType outside 1 to 4, no polygon is added and the returned path holds
			// no figure.
			return path;
		}
	}
}
