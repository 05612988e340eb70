/*
 * Builds the closed outline of an upward arrow standing on a rectangular callout body. The figure
 * is sized from the shape's OriginalRect and placed at _offsetX/_offsetY. GenerateRoundedGraph
 * turns up to four adjust values, matched by position and by ID 327 to 330, into four lengths, and
 * fills any absent one with a fixed default. It then derives the body, stem and arrowhead edges
 * from those lengths and adds eleven corners to the path as one polygon. LineDrawType 1 or 4 puts
 * the tip at the top with the body along the bottom, while 2 or 3 mirrors the figure vertically.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// 上箭头标注
	/// </summary>
	internal class ShapeUpArrowCalloutShape2003 : BaseShape
	{
		/// <summary>
		/// Passes everything to BaseShape and keeps no state of its own.
		/// </summary>
		internal ShapeUpArrowCalloutShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, (BaseShapeDrawing) shape)
		{
		}

		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			// Corners are placed from the offsets, and the width and height come from the shape's
			// OriginalRect.
			float x = this._offsetX;
			float y = this._offsetY;
			float org_width = this._shape.OriginalRect.Width;
			float org_height = this._shape.OriginalRect.Height;
			float width = 0f;
			float bottom = 0f;
			float top = 0f;
			float mid = 0;
			float offsetXBottom = 0;
			float offsetXTop = 0;
			float offsetYTop = 0;
			float offsetYBottom = 0;
			// AdustValue is the body height measured up from the bottom edge. AdustValue2 is the
			// inset of the arrowhead wings from each side. AdustValue3 is the distance from the
			// bottom edge up to the arrowhead base. AdustValue4 is the inset of the stem from each
			// side.
			float AdustValue = 0f;
			float AdustValue2 = 0f;
			float AdustValue3 = 0f;
			float AdustValue4 = 0f;
			// Present values are read as fractions of Proportion. The two height values are stored
			// as OriginalRect height minus that fraction of it, so a value locates an edge
			// measured from the top. For example, height 100 with a value of 0.6 of Proportion
			// gives AdustValue 40, with the body top at y+60. The defaults are written directly in
			// that final form.
			switch (this._shape.Geometry.AdjustValues.Count)
			{
				// All four present: they are taken in position order and their IDs are not
				// checked.
				case 4:
					{
						AdustValue = org_height - org_height * (Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
						AdustValue2 = org_width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
						AdustValue3 = org_height - org_height * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[2]).Value) / Proportion;
						AdustValue4 = org_width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[3]).Value) / Proportion;

						break;
					}
				case 3:
					// Three present: the triple must be one of the four ascending ID combinations,
					// and the one missing length takes its default. Any other ID order matches no
					// branch and leaves all four lengths at zero.
					if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape) this._shape.Geometry.AdjustValues[1]).ID == 328 && ((AgdShape) this._shape.Geometry.AdjustValues[2]).ID == 329)
					{
						AdustValue = org_height - org_height * (Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
						AdustValue2 = org_width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
						AdustValue3 = org_height - org_height * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[2]).Value) / Proportion;
						AdustValue4 = org_width * 7905 / Proportion;
					}
					else if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape) this._shape.Geometry.AdjustValues[1]).ID == 328 && ((AgdShape) this._shape.Geometry.AdjustValues[2]).ID == 330)
					{
						AdustValue = org_height - org_height * (Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
						AdustValue2 = org_width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
						AdustValue3 = org_height * 18106 / Proportion;
						AdustValue4 = org_width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[2]).Value) / Proportion;
					}
					else if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape) this._shape.Geometry.AdjustValues[1]).ID == 329 && ((AgdShape) this._shape.Geometry.AdjustValues[2]).ID == 330)
					{
						AdustValue = org_height - org_height * (Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
						AdustValue2 = org_width * 5233 / Proportion;
						AdustValue3 = org_height - org_height * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
						AdustValue4 = org_width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[2]).Value) / Proportion;
					}
					else if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape) this._shape.Geometry.AdjustValues[1]).ID == 329 && ((AgdShape) this._shape.Geometry.AdjustValues[2]).ID == 330)
					{
						AdustValue = org_height * 14294 / Proportion;
						AdustValue2 = org_width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion;
						AdustValue3 = org_height - org_height * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
						AdustValue4 = org_width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[2]).Value) / Proportion;
					}
					break;
				case 2:
					// Two present: the six ascending ID pairs are recognised, and each fills its
					// two lengths and defaults the rest. An unrecognised pair leaves all four at
					// zero.
					if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape) this._shape.Geometry.AdjustValues[1]).ID == 328)
					{
						AdustValue = org_height - org_height * (Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
						AdustValue2 = org_width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
						AdustValue3 = org_height * 18106 / Proportion;
						AdustValue4 = org_width * 7905 / Proportion;
					}
					else if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape) this._shape.Geometry.AdjustValues[1]).ID == 329)
					{
						AdustValue = org_height - org_height * (Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
						AdustValue2 = org_width * 5233 / Proportion;
						AdustValue3 = org_height - org_height * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
						AdustValue4 = org_width * 7905 / Proportion;
					}
					else if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape) this._shape.Geometry.AdjustValues[1]).ID == 330)
					{
						AdustValue = org_height - org_height * (Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
						AdustValue2 = org_width * 5233 / Proportion;
						AdustValue3 = org_height * 18106 / Proportion;
						AdustValue4 = org_width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
					}
					else if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape) this._shape.Geometry.AdjustValues[1]).ID == 329)
					{
						AdustValue = org_height * 14294 / Proportion;
						AdustValue2 = org_width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion;
						AdustValue3 = org_height - org_height * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
						AdustValue4 = org_width * 7905 / Proportion;
					}
					else if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape) this._shape.Geometry.AdjustValues[1]).ID == 330)
					{
						AdustValue = org_height * 14294 / Proportion;
						AdustValue2 = org_width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion;
						AdustValue3 = org_height * 18106 / Proportion;
						AdustValue4 = org_width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
					}
					else if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 329 && ((AgdShape) this._shape.Geometry.AdjustValues[1]).ID == 330)
					{
						AdustValue = org_height * 14294 / Proportion;
						AdustValue2 = org_width * 5233 / Proportion;
						AdustValue3 = org_height - org_height * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion;
						AdustValue4 = org_width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[1]).Value) / Proportion;
					}
					break;
				case 1:
					// One present: its ID decides which single length it sets. An ID outside 327
					// to 330 leaves all four at zero.
					if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 327)//block
					{
						AdustValue = org_height - org_height * (Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion);
						AdustValue2 = org_width * 5233 / Proportion;
						AdustValue3 = org_height * 18106 / Proportion;
						AdustValue4 = org_width * 7905 / Proportion;
					}
					else if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 328)//ArrowHeadWidth
					{
						AdustValue = org_height * 14294 / Proportion;
						AdustValue2 = org_width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion;
						AdustValue3 = org_height * 18106 / Proportion;
						AdustValue4 = org_width * 7905 / Proportion;
					}
					else if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 329)//ArrowHeadHeight
					{
						AdustValue = org_height * 14294 / Proportion;
						AdustValue2 = org_width * 5233 / Proportion;
						AdustValue3 = org_height - org_height * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion;
						AdustValue4 = org_width * 7905 / Proportion;
					}
					else if (((AgdShape) this._shape.Geometry.AdjustValues[0]).ID == 330)//ArrowHeadLength
					{
						AdustValue = org_height * 14294 / Proportion;
						AdustValue2 = org_width * 5233 / Proportion;
						AdustValue3 = org_height * 18106 / Proportion;
						AdustValue4 = org_width * Convert.ToSingle(((AgdShape) this._shape.Geometry.AdjustValues[0]).Value) / Proportion;
					}
					break;
				default:
					// No adjust values, or more than four: every length uses its default.
					AdustValue = org_height * 14294 / Proportion;
					AdustValue2 = org_width * 5233 / Proportion;
					AdustValue3 = org_height * 18106 / Proportion;
					AdustValue4 = org_width * 7905 / Proportion;
					break;
			}

			// The offsets round-trip to the lengths: offsetXBottom equals AdustValue, offsetXTop
			// equals AdustValue3, offsetYTop equals AdustValue2 and offsetYBottom equals
			// AdustValue4. Example: width 200 and height 100 with values 0.6, 0.25, 0.3, 0.4 of
			// Proportion give lengths 40, 50, 70, 80. That puts the body at y+60 to y+100, the
			// stem at x+80 to x+120, the wings at x+50 and x+150 on y+30, and the tip at (x+100,
			// y).
			width = org_width - 2 * AdustValue4;
			mid = org_width / 2 - AdustValue2;
			bottom = org_height - AdustValue3;
			top = AdustValue;
			offsetXBottom = top;
			offsetXTop = org_height - bottom;
			offsetYTop = org_width / 2 - mid;
			offsetYBottom = org_width / 2 - width / 2;
			// Eleven corners traced around the outline. For a LineDrawType outside 1 to 4, every
			// point keeps its default value of (0,0).
			PointF[] arrowPoint = new PointF[11];
			GraphicsPath path = new GraphicsPath();
			switch (this._shape.LineDrawType)
			{
				case 1:
				case 4:
					{
						// Tip up: start at the body's top-left corner and run in along the body
						// top to the stem. Go up the stem to the left wing, over the tip and down
						// the right side, then finish along the bottom edge.
						arrowPoint[0] = new PointF(x, y + org_height - offsetXBottom);
						arrowPoint[1] = new PointF(x + offsetYBottom, y + org_height - offsetXBottom);
						arrowPoint[2] = new PointF(x + offsetYBottom, y + bottom);
						arrowPoint[3] = new PointF(x + offsetYTop, y + bottom);
						arrowPoint[4] = new PointF(x + (org_width / 2), y);
						arrowPoint[5] = new PointF(x + org_width - offsetYTop, y + bottom);
						arrowPoint[6] = new PointF(x + org_width - offsetYBottom, y + bottom);
						arrowPoint[7] = new PointF(x + org_width - offsetYBottom, y + org_height - offsetXBottom);
						arrowPoint[8] = new PointF(x + org_width, y + org_height - offsetXBottom);
						arrowPoint[9] = new PointF(x + org_width, y + org_height);
						arrowPoint[10] = new PointF(x, y + org_height);
						break;
					}
				case 2:
				case 3:
					{
						// Tip down: the same corners reflected top to bottom. The body spans y to
						// y+AdustValue, the arrowhead base sits at y+AdustValue3, and the tip is
						// at the bottom centre.
						arrowPoint[0] = new PointF(x, y);
						arrowPoint[1] = new PointF(x, y + offsetXBottom);
						arrowPoint[2] = new PointF(x + offsetYBottom, y + offsetXBottom);
						arrowPoint[3] = new PointF(x + offsetYBottom, y + offsetXTop);
						arrowPoint[4] = new PointF(x + offsetYTop, y + offsetXTop);
						arrowPoint[5] = new PointF(x + (org_width / 2), y + org_height);
						arrowPoint[6] = new PointF(x + org_width - offsetYTop, y + offsetXTop);
						arrowPoint[7] = new PointF(x + org_width - offsetYBottom, y + offsetXTop);
						arrowPoint[8] = new PointF(x + org_width - offsetYBottom, y + offsetXBottom);
						arrowPoint[9] = new PointF(x + org_width, y + offsetXBottom);
						arrowPoint[10] = new PointF(x + org_width, y);
						break;
					}
			}
			// AddPolygon adds a closed figure, so no separate CloseFigure call is made here.
			path.AddPolygon(arrowPoint);
			
			return path;
		}
	}
}
