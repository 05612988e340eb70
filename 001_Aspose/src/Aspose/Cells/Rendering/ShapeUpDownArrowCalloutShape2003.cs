/*
 * Builds the closed outline of a double-ended arrow callout. A full-width rectangular body sits in
 * the middle, with a stem and arrowhead running to a tip at the top and another at the bottom,
 * symmetric about both centre lines. GenerateRoundedGraph maps up to four adjust values, matched
 * by position and by ID 327 to 330, to lengths scaled by rectangle, and fills absent ones with
 * fixed defaults. It then traces eighteen corners from the top tip around into one polygon. The
 * figure is positioned from rectangle.X and rectangle.Y and has no LineDrawType variants.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// 上下箭头标注
	/// </summary>
	internal class ShapeUpDownArrowCalloutShape2003 : BaseShape
	{
		/// <summary>
		/// Passes everything to BaseShape and keeps no state of its own.
		/// </summary>
		internal ShapeUpDownArrowCalloutShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, (BaseShapeDrawing) shape)
		{
		}

		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			GraphicsPath path = new GraphicsPath();
			float width = 0;
			float mid = 0;
			float top = 0;
			float bottom = 0;
			// adjust1Val is the gap from the top edge and from the bottom edge to the body.
			// adjust2Val is the inset of the arrowhead wings from each side. adjust3Val is the
			// height of each arrowhead. adjust4Val is the inset of the stem from each side.
			float adjust1Val = 0;
			float adjust2Val = 0;
			float adjust3Val = 0;
			float adjust4Val = 0;
			PointF[] arrowPoint = new PointF[18];

			// Each present value is a fraction of Proportion applied directly, with no inversion.
			// For example, height 200 with a value of a quarter of Proportion gives adjust1Val 50.
			switch (this._shape.Geometry.AdjustValues.Count)
			{
				// All four present: they are taken in position order and their IDs are not
				// checked.
				case 4:
					{
						adjust1Val = rectangle.Height * (Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
						adjust2Val = rectangle.Width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
						adjust3Val = rectangle.Height * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[2]).Value) / Proportion;
						adjust4Val = rectangle.Width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[3]).Value) / Proportion;
						break;
					}
				case 3:
					// Three present: the four ascending ID triples are recognised, and the missing
					// length takes its default. Any other triple leaves every length at zero.
					if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape) this._shape.Geometry.AdjustValues[1]).ID == 328 && ((AgdShape) this._shape.Geometry.AdjustValues[2]).ID == 329)
					{
						adjust1Val = rectangle.Height * (Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
						adjust2Val = rectangle.Width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
						adjust3Val = rectangle.Height * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[2]).Value) / Proportion;
						adjust4Val = rectangle.Width * 8193 / Proportion;
					}
					else if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape) this._shape.Geometry.AdjustValues[1]).ID == 329 && ((AgdShape) this._shape.Geometry.AdjustValues[2]).ID == 330)
					{
						adjust1Val = rectangle.Height * (Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
						adjust2Val = rectangle.Width * 5200 / Proportion;
						adjust3Val = rectangle.Height * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
						adjust4Val = rectangle.Width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[2]).Value) / Proportion;
					}
					else if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape) this._shape.Geometry.AdjustValues[1]).ID == 329 && ((AgdShape) this._shape.Geometry.AdjustValues[2]).ID == 330)
					{
						adjust1Val = rectangle.Height * (5500f / Proportion);
						adjust2Val = rectangle.Width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion;
						adjust3Val = rectangle.Height * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
						adjust4Val = rectangle.Width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[2]).Value) / Proportion;
					}
					else if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape) this._shape.Geometry.AdjustValues[1]).ID == 328 && ((AgdShape) this._shape.Geometry.AdjustValues[2]).ID == 330)
					{
						adjust1Val = rectangle.Height * (Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
						adjust2Val = rectangle.Width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
						adjust3Val = rectangle.Height * 2630 / Proportion;
						adjust4Val = rectangle.Width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[2]).Value) / Proportion;
					}
					break;
				case 2:
					// Two present: the six ascending ID pairs are recognised, each defaulting the
					// two absent lengths. An unrecognised pair leaves all four at zero.
					if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape) this._shape.Geometry.AdjustValues[1]).ID == 328)
					{
						adjust1Val = rectangle.Height * (Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
						adjust2Val = rectangle.Width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
						adjust3Val = rectangle.Height * 2630 / Proportion;
						adjust4Val = rectangle.Width * 8193 / Proportion;
					}
					else if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape) this._shape.Geometry.AdjustValues[1]).ID == 329)
					{
						adjust1Val = rectangle.Height * (Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
						adjust2Val = rectangle.Width * 5200 / Proportion;
						adjust3Val = rectangle.Height * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
						adjust4Val = rectangle.Width * 8193 / Proportion;
					}
					else if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape) this._shape.Geometry.AdjustValues[1]).ID == 330)
					{
						adjust1Val = rectangle.Height * (Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
						adjust2Val = rectangle.Width * 5200 / Proportion;
						adjust3Val = rectangle.Height * 2630 / Proportion;
						adjust4Val = rectangle.Width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
					}
					else if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape) this._shape.Geometry.AdjustValues[1]).ID == 329)
					{
						adjust1Val = rectangle.Height * (5500f / Proportion);
						adjust2Val = rectangle.Width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion;
						adjust3Val = rectangle.Height * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
						adjust4Val = rectangle.Width * 8193 / Proportion;
					}
					else if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape) this._shape.Geometry.AdjustValues[1]).ID == 330)
					{
						adjust1Val = rectangle.Height * (5500f / Proportion);
						adjust2Val = rectangle.Width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion;
						adjust3Val = rectangle.Height * 2630 / Proportion;
						adjust4Val = rectangle.Width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
					}
					else if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 329 && ((AgdShape) this._shape.Geometry.AdjustValues[1]).ID == 330)
					{
						adjust1Val = rectangle.Height * (5500f / Proportion);
						adjust2Val = rectangle.Width * 5200 / Proportion;
						adjust3Val = rectangle.Height * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion;
						adjust4Val = rectangle.Width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
					}
					break;
				case 1:
					// One present: IDs 327 to 329 each pick their own length. Any other ID, not
					// only 330, falls to the last branch and becomes the stem inset.
					if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 327)
					{
						adjust1Val = rectangle.Height * (Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
						adjust2Val = rectangle.Width * 5200 / Proportion;
						adjust3Val = rectangle.Height * 2630 / Proportion;
						adjust4Val = rectangle.Width * 8193 / Proportion;
					}
					else if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 328)
					{
						adjust1Val = rectangle.Height * (5500f / Proportion);
						adjust2Val = rectangle.Width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion;
						adjust3Val = rectangle.Height * 2630 / Proportion;
						adjust4Val = rectangle.Width * 8193 / Proportion;
					}
					else if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 329)
					{
						adjust1Val = rectangle.Height * (5500f / Proportion);
						adjust2Val = rectangle.Width * 5200 / Proportion;
						adjust3Val = rectangle.Height * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion;
						adjust4Val = rectangle.Width * 8193 / Proportion;
					}
					else
					{
						adjust1Val = rectangle.Height * (5500f / Proportion);
						adjust2Val = rectangle.Width * 5200 / Proportion;
						adjust3Val = rectangle.Height * 2630 / Proportion;
						adjust4Val = rectangle.Width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion;
					}
					break;
				default:
					{
						// No adjust values, or more than four: every length uses its default.
						adjust1Val = rectangle.Height * (5500f / Proportion);
						adjust2Val = rectangle.Width * 5200 / Proportion;
						adjust3Val = rectangle.Height * 2630 / Proportion;
						adjust4Val = rectangle.Width * 8193 / Proportion;
						break;
					}
			}
			// width is the stem width centred on the middle, and bottom is the body height,
			// leaving adjust1Val above and below it. Example: width 100 and height 200 with
			// fractions 0.25, 0.1, 0.1, 0.35 give lengths 50, 10, 20, 35, so width is 30 and
			// bottom is 100.
			width = rectangle.Width - (adjust4Val * 2);
			mid = rectangle.Width / 2 - adjust2Val;
			top = adjust3Val;
			bottom = rectangle.Height - (adjust1Val * 2);
			// Top tip first, then down the right side: the right wing on the head base at Y+top,
			// in to the stem edge at X+W-adjust4Val, down to the body top, and out to the right
			// edge.
			arrowPoint[0] = new PointF(rectangle.X + rectangle.Width / 2, rectangle.Y);
			arrowPoint[1] = new PointF(rectangle.X + rectangle.Width - adjust2Val, rectangle.Y + top);
			arrowPoint[2] = new PointF(rectangle.X + rectangle.Width / 2 + width / 2, rectangle.Y + top);
			arrowPoint[3] = new PointF(rectangle.X + rectangle.Width / 2 + width / 2, rectangle.Y + adjust1Val);
			arrowPoint[4] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + adjust1Val);
			// Right edge of the body, down to Y+H-adjust1Val. In the example the body spans Y+50
			// to Y+150.
			arrowPoint[5] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + adjust1Val + bottom);
			arrowPoint[6] = new PointF(rectangle.X + rectangle.Width / 2 + width / 2, rectangle.Y + adjust1Val + bottom);
			// The y expression reduces to Y+H-adjust3Val, the base of the lower head, mirroring
			// the upper head. In the example that is Y+180.
			arrowPoint[7] = new PointF(rectangle.X + rectangle.Width / 2 + width / 2, rectangle.Y + adjust1Val + bottom + adjust1Val - top);
			arrowPoint[8] = new PointF(rectangle.X + rectangle.Width - adjust2Val, rectangle.Y + adjust1Val + bottom + adjust1Val - top);
			// Bottom tip, then back up the left side as the mirror image of points 1 to 7.
			arrowPoint[9] = new PointF(rectangle.X + rectangle.Width / 2, rectangle.Y + rectangle.Height);
			arrowPoint[10] = new PointF(rectangle.X + adjust2Val, rectangle.Y + adjust1Val + bottom + adjust1Val - top);
			// x reduces to X+adjust4Val, the left stem edge, which is X+35 in the example.
			arrowPoint[11] = new PointF(rectangle.X + adjust2Val + mid - width / 2, rectangle.Y + adjust1Val + bottom + adjust1Val - top);
			arrowPoint[12] = new PointF(rectangle.X + adjust2Val + mid - width / 2, rectangle.Y + adjust1Val + bottom);
			arrowPoint[13] = new PointF(rectangle.X, rectangle.Y + adjust1Val + bottom);
			// Left body edge up to the body top, then in to the stem and up to the left wing.
			// AddPolygon then closes the outline back to the top tip.
			arrowPoint[14] = new PointF(rectangle.X, rectangle.Y + adjust1Val);
			arrowPoint[15] = new PointF(rectangle.X + adjust4Val, rectangle.Y + adjust1Val);
			arrowPoint[16] = new PointF(rectangle.X + adjust4Val, rectangle.Y + top);
			arrowPoint[17] = new PointF(rectangle.X + adjust2Val, rectangle.Y + top);
			
			path.AddPolygon(arrowPoint);
			return path;
		}
	}
}
