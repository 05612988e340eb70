/*
 * Builds the outline of a callout with a box at one end and an arrow pointing away from it: down
 * for LineDrawType 1 and 4, up for 2 and 3. It also records that box so DrawText can place text
 * inside it. GenerateRoundedGraph reads up to four adjust values, keyed by IDs 327 to 330, and
 * scales each by Proportion against the original width or height. Absent values take fixed
 * fallback constants, and the results become one 11-point polygon anchored at _offsetX and
 * _offsetY. The method also overwrites mTextRect, so DrawText gets only the box once the path has
 * been generated; before that it gets the whole rectangle set by the constructor.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// Represents the ShapeDownArrowCalloutShape2003.
	/// </summary>
	internal class ShapeDownArrowCalloutShape2003 : BaseShape
	{
		GraphicsPath shapePath = null;

		/// <summary>
		/// Area handed to base.DrawText. It starts as the full original rectangle and is narrowed
		/// to the callout box, at the top or bottom, each time GenerateRoundedGraph runs. The two
		/// methods share it, so their call order decides where text lands.
		/// </summary>
		private RectangleF mTextRect = new RectangleF();
		/// <summary>
		/// Constructs one ShapeDownArrowCalloutShape2003 object.
		/// </summary>
		/// <param name="g">The AbstractGraphics object.</param>
		/// <param name="x">X coordinate of the origin.</param>
		/// <param name="y">Y coordinate of the origin.</param>
		/// <param name="shape">Shape to be rendered.</param>
		internal ShapeDownArrowCalloutShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
		{
			// Combines the x and y passed in with the original size, so text drawn before any path
			// is generated covers the whole shape.
			mTextRect = new RectangleF(x, y, shape.OriginalRect.Width, shape.OriginalRect.Height);
		}

		/// <summary>
		/// Generates the custom geometry based on the RectangleF object.
		/// </summary>
		/// <param name="rectangle">The RectangleF object.</param>
		/// <returns>Return the GraphicsPath object.</returns>
		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			// Points are placed from the render offsets and sized by OriginalRect, so every
			// coordinate below is relative to _offsetX and _offsetY.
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

			// Every branch sets the same four quantities, each computed as Value/Proportion times
			// a dimension. ID 327 feeds hLeft0 as a share of the height (the box depth), 328 feeds
			// wLeft0 as a share of the width (the head-wing inset), 329 feeds HHFLine0 as a share
			// of the height (where the head starts), and 330 feeds wLeft1 as a share of the width
			// (the shaft inset).
			switch (this._shape.Geometry.AdjustValues.Count)
			{
				case 4:
					// With four values the mapping follows position alone; the IDs are not
					// checked.
					hLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*this._shape.OriginalRect.Height);
					wLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion*this._shape.OriginalRect.Width);
					HHFLine0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[2]).Value)/this.Proportion*this._shape.OriginalRect.Height);
					wLeft1 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[3]).Value)/this.Proportion*this._shape.OriginalRect.Width);
					break;
				case 3:
					// With three values the IDs say which are present, and only ascending
					// combinations match. The absent quantity takes its fallback constant, and a
					// combination that matches no branch leaves all four at 0.
					if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 328 && ((AgdShape)this._shape.Geometry.AdjustValues[2]).ID == 329)
					{
						hLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*this._shape.OriginalRect.Height);
						wLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion*this._shape.OriginalRect.Width);
						HHFLine0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[2]).Value)/this.Proportion*this._shape.OriginalRect.Height);
						wLeft1 = (7905/this.Proportion*this._shape.OriginalRect.Width);
					}
					else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 328 && ((AgdShape)this._shape.Geometry.AdjustValues[2]).ID == 330)
					{
						hLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*this._shape.OriginalRect.Height);
						wLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion*this._shape.OriginalRect.Width);
						HHFLine0 = (18106/this.Proportion*this._shape.OriginalRect.Height);
						wLeft1 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[2]).Value)/this.Proportion*this._shape.OriginalRect.Width);
					}
					else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 329 && ((AgdShape)this._shape.Geometry.AdjustValues[2]).ID == 330)
					{
						hLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*this._shape.OriginalRect.Height);
						wLeft0 = (5233/this.Proportion*this._shape.OriginalRect.Width);
						HHFLine0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion*this._shape.OriginalRect.Height);
						wLeft1 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[2]).Value)/this.Proportion*this._shape.OriginalRect.Width);
					}
					else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 329 && ((AgdShape)this._shape.Geometry.AdjustValues[2]).ID == 330)
					{
						hLeft0 = (14294/this.Proportion*this._shape.OriginalRect.Height);
						wLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*this._shape.OriginalRect.Width);
						HHFLine0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion*this._shape.OriginalRect.Height);
						wLeft1 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[2]).Value)/this.Proportion*this._shape.OriginalRect.Width);
					}

					break;
				case 2:
					// Two values follow the same rule with one branch per ascending pair. Both
					// missing quantities come from the fallbacks, and an unmatched pair leaves all
					// four at 0.
					if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 328)
					{
						hLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*this._shape.OriginalRect.Height);
						wLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion*this._shape.OriginalRect.Width);
						HHFLine0 = (18106/this.Proportion*this._shape.OriginalRect.Height);
						wLeft1 = (7905/this.Proportion*this._shape.OriginalRect.Width);
					}
					else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 329)
					{
						hLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*this._shape.OriginalRect.Height);
						wLeft0 = (5233/this.Proportion*this._shape.OriginalRect.Width);
						HHFLine0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion*this._shape.OriginalRect.Height);
						wLeft1 = (7905/this.Proportion*this._shape.OriginalRect.Width);
					}
					else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 330)
					{
						hLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*this._shape.OriginalRect.Height);
						wLeft0 = (5233/this.Proportion*this._shape.OriginalRect.Width);
						HHFLine0 = (18106/this.Proportion*this._shape.OriginalRect.Height);
						wLeft1 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion*this._shape.OriginalRect.Width);
					}
					else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 329)
					{
						hLeft0 = 14294/this.Proportion*this._shape.OriginalRect.Height;
						wLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*this._shape.OriginalRect.Width);
						HHFLine0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion*this._shape.OriginalRect.Height);
						wLeft1 = (7905/this.Proportion*this._shape.OriginalRect.Width);
					}
					else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 330)
					{
						hLeft0 = (14294/this.Proportion*this._shape.OriginalRect.Height);
						wLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*this._shape.OriginalRect.Width);
						HHFLine0 = (18106/this.Proportion*this._shape.OriginalRect.Height);
						wLeft1 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion*this._shape.OriginalRect.Width);
					}
					else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 329 && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 330)
					{
						hLeft0 = (14294/this.Proportion*this._shape.OriginalRect.Height);
						wLeft0 = (5233/this.Proportion*this._shape.OriginalRect.Width);
						HHFLine0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*this._shape.OriginalRect.Height);
						wLeft1 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion*this._shape.OriginalRect.Width);
					}

					break;
				case 1:
					// A single value replaces only its own quantity. An ID outside 327 to 330
					// leaves all four at 0, which shrinks the box to zero depth.
					if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327)
					{
						hLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*this._shape.OriginalRect.Height);
						wLeft0 = (5233/this.Proportion*this._shape.OriginalRect.Width);
						HHFLine0 = (18106/this.Proportion*this._shape.OriginalRect.Height);
						wLeft1 = (7905/this.Proportion*this._shape.OriginalRect.Width);
					}
					else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 328)
					{
						hLeft0 = (14294/this.Proportion*this._shape.OriginalRect.Height);
						wLeft0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*this._shape.OriginalRect.Width);
						HHFLine0 = (18106/this.Proportion*this._shape.OriginalRect.Height);
						wLeft1 = (7905/this.Proportion*this._shape.OriginalRect.Width);
					}
					else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 329)
					{
						hLeft0 = (14294/this.Proportion*this._shape.OriginalRect.Height);
						wLeft0 = (5233/this.Proportion*this._shape.OriginalRect.Width);
						HHFLine0 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*this._shape.OriginalRect.Height);
						wLeft1 = (7905/this.Proportion*this._shape.OriginalRect.Width);
					}
					else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 330)
					{
						hLeft0 = (14294/this.Proportion*this._shape.OriginalRect.Height);
						wLeft0 = (5233/this.Proportion*this._shape.OriginalRect.Width);
						HHFLine0 = (18106/this.Proportion*this._shape.OriginalRect.Height);
						wLeft1 = (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*this._shape.OriginalRect.Width);
					}

					break;
				default:
					// No adjust values, or more than four, means every quantity comes from its
					// fallback constant.
					hLeft0 = (14294/this.Proportion*this._shape.OriginalRect.Height);
					wLeft0 = (5233/this.Proportion*this._shape.OriginalRect.Width);
					HHFLine0 = (18106/this.Proportion*this._shape.OriginalRect.Height);
					wLeft1 = (7905/this.Proportion*this._shape.OriginalRect.Width);
					break;
			}
			// Let a = hLeft0, b = wLeft0, c = HHFLine0 and d = wLeft1 from the switch. These steps
			// leave hLeft1 = a, hLeft0 = c, wRight0 = b, wLeft0 = d and hfHeight0 = H − c. Order
			// matters: hLeft0 is copied into hLeft1 before being replaced, and wLeft0 is read for
			// w0 before being recomputed. Example: W = 100, H = 200 and shares 0.5, 0.2, 0.8, 0.3
			// give hLeft1 = 100, hLeft0 = 160, wRight0 = 20, wLeft0 = 30.
			h0 = outOriginalWidth - 2 * wLeft1;
			w0 = outOriginalWidth / 2 - wLeft0;
			hfHeight0 = this._shape.OriginalRect.Height - HHFLine0;
			heiight0 = hLeft0;
			hLeft1 = heiight0;
			hLeft0 = outOriginalHeight - hfHeight0;
			wRight0 = outOriginalWidth / 2 - w0;
			wLeft0 = outOriginalWidth / 2 - h0 / 2;
			// Eleven corners traced around the outline. For any LineDrawType other than 1 to 4,
			// every entry stays at (0,0).
			PointF[] pts = new PointF[11];

			GraphicsPath path = new GraphicsPath();
			switch (this._shape.LineDrawType)
			{
				case 1:
				case 4:

					// The box spans the top from y 0 to hLeft1. The shaft runs from x wLeft0 to W
					// − wLeft0 down to hLeft0, the wings step out to wRight0, and the tip sits at
					// bottom centre. With the example: (0,0), (0,100), (30,100), (30,160),
					// (20,160), (50,200), then mirrored back up the right side.
					pts[0] = new PointF(outOriginalX,outOriginalY);
					pts[1] = new PointF(outOriginalX,outOriginalY+hLeft1);
					pts[2] = new PointF(outOriginalX+wLeft0,outOriginalY+hLeft1);
					pts[3] = new PointF(outOriginalX+wLeft0,outOriginalY+hLeft0);
					pts[4] = new PointF(outOriginalX+wRight0,outOriginalY+hLeft0);
					pts[5] = new PointF(outOriginalX+outOriginalWidth/2,outOriginalY+outOriginalHeight);
					pts[6] = new PointF(outOriginalX+outOriginalWidth-wRight0,outOriginalY+hLeft0);
					pts[7] = new PointF(outOriginalX+outOriginalWidth-wLeft0,outOriginalY+hLeft0);
					pts[8] = new PointF(outOriginalX+outOriginalWidth-wLeft0,outOriginalY+hLeft1);
					pts[9] = new PointF(outOriginalX+outOriginalWidth,outOriginalY+hLeft1);
					pts[10] = new PointF(outOriginalX+outOriginalWidth,outOriginalY);

					break;


				case 2:
				case 3:

					// Vertical mirror of the layout above. The box runs along the bottom from H −
					// hLeft1 to H, the head base sits at hfHeight0 = H − hLeft0, and the tip is at
					// top centre, so the arrow points up.
					pts[0] = new PointF(outOriginalX,outOriginalY+outOriginalHeight-hLeft1);
					pts[1] = new PointF(outOriginalX+wLeft0,outOriginalY+outOriginalHeight-hLeft1);
					pts[2] = new PointF(outOriginalX+wLeft0,outOriginalY+hfHeight0);
					pts[3] = new PointF(outOriginalX+wRight0,outOriginalY+hfHeight0);
					pts[4] = new PointF(outOriginalX+outOriginalWidth/2,outOriginalY);
					pts[5] = new PointF(outOriginalX+outOriginalWidth-wRight0,outOriginalY+hfHeight0);
					pts[6] = new PointF(outOriginalX+outOriginalWidth-wLeft0,outOriginalY+hfHeight0);
					pts[7] = new PointF(outOriginalX+outOriginalWidth-wLeft0,outOriginalY+outOriginalHeight-hLeft1);
					pts[8] = new PointF(outOriginalX+outOriginalWidth,outOriginalY+outOriginalHeight-hLeft1);
					pts[9] = new PointF(outOriginalX+outOriginalWidth,outOriginalY+outOriginalHeight);
					pts[10] = new PointF(outOriginalX,outOriginalY+outOriginalHeight);

					break;

			}

			// pts[0] is the box's top-left corner in both layouts: the top edge for down arrows
			// and H − hLeft1 for up arrows. The text area therefore becomes the full-width box of
			// depth hLeft1.
			this.mTextRect = new RectangleF(pts[0].X, pts[0].Y, outOriginalWidth, hLeft1);
			// AddPolygon closes the figure from pts[10] back to pts[0], so the box's outer edge
			// needs no extra point.
			path.AddPolygon(pts);
			return path;
		}

		/// <summary>
		/// Draws text.
		/// </summary>
		internal override void DrawText()
		{
			// Passes the stored rectangle rather than the whole shape, so text stays inside the
			// box once GenerateRoundedGraph has run.
			base.DrawText(this.mTextRect);
		}
	}
}
