/*
 * Builds the outline of a U-turn arrow from fixed fractions of the target rectangle, and sets up
 * mirroring when the shape is created. The constructor resets the graphics to its root transform
 * and multiplies in a reflection matrix for a vertical, horizontal or combined flip. Any later
 * drawing on that graphics is therefore mirrored within the shape's actual rectangle.
 * GenerateRoundedGraph then traces one closed figure: an outer arc over the top, a right leg
 * ending in a downward arrowhead, an inner arc back, and a straight left leg down to the bottom
 * edge.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Represents custom U-turn arrow.
    /// </summary>
    class ShapeUTurnArrowShape2003 : BaseShape
	{
        #region ++Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
		internal ShapeUTurnArrowShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
            // Each reflection adds the actual width or height back as a translation, so the
            // mirrored shape stays in place. For example, with FlipVertical and height 50, y = 10
            // maps to 40.
            Matrix m;
            switch (_shape.LineDrawType)
            {
                case ShapeLineDrawTypeShape2003.Normal: //No mirror                    
                    break;
                case ShapeLineDrawTypeShape2003.FlipVertical:
                    m = new Matrix(1, 0, 0, -1, 0, _shape.ActualRect.Height);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(m);
                    // The matrix is disposed right after being multiplied into the transform.
                    m.Dispose();
                    break;
                case ShapeLineDrawTypeShape2003.FlipBOTH:
                    m = new Matrix(-1, 0, 0, -1, _shape.ActualRect.Width, _shape.ActualRect.Height);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(m);
                    m.Dispose();
                    break;
                case ShapeLineDrawTypeShape2003.FlipHorizontal:
                    m = new Matrix(-1, 0, 0, 1, _shape.ActualRect.Width, 0);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(m);
                    m.Dispose();
                    break;
                default:
                    break;
            }
		}
		#endregion

		#region ++GenerateRoundedGraph
		/// <summary>
		/// Draws special shape.
		/// </summary>
		/// <param name="rectangle">Rectangle.</param>
		/// <returns>Returns the <see cref="GraphicsPath"/> of the shape.</returns>
		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			float left = rectangle.X;
			float top = rectangle.Y;
			float width = rectangle.Width;
			float height = rectangle.Height;


			// ShapeXXXdimension = the percentage * total dimension / 100
			float ShapeLineWeight = 0;
			float ShapeLineWeight2 = 0;
			float ShapeXXXwidth = 0;
			float ShapeXXXheight = 0;
			float ShapeTopArrowWidth = 0;
			float ShapeTopArrowHeight = 0;

			// All sizes are fixed fractions of the rectangle, so adjust values have no effect
			// here. For a 100 by 100 box the results are: leg thickness 28 across and band
			// thickness 26 down; arrowhead half-width and height 28; arc radii 40 and 36;
			// arrowhead tip at 66.
			ShapeLineWeight = width * Convert.ToSingle(0.28);
			ShapeLineWeight2 = height * Convert.ToSingle(0.26);
			ShapeXXXwidth = width * Convert.ToSingle(0.28);
			ShapeXXXheight = height * Convert.ToSingle(0.28);
			ShapeTopArrowWidth = width * Convert.ToSingle(0.4);
			ShapeTopArrowHeight = height * Convert.ToSingle(0.36);
			float ShapeBasePos = height * Convert.ToSingle(0.66);

			// A zero width makes every width-based size 0. The leg thickness then falls back to a
			// quarter of the line weight and the arrowhead height is zeroed, giving a flat
			// outline.
			if (ShapeXXXwidth == 0)
			{
				ShapeLineWeight = _shape.Line.Weight / 4;
				ShapeXXXheight = 0;
			}
			GraphicsPath gp = new GraphicsPath();

			// For the 100 by 100 example, hpos is 28 - 14 = 14 and hpos2 is 0 + 100 - 40 - 14 =
			// 46. The right leg's outer edge is then at x 86.
			float hpos = ShapeXXXwidth - ShapeLineWeight / 2;
			float hpos2 = left + width - ShapeTopArrowWidth - hpos;

			float ShapeTopArrowWidth2 = ShapeTopArrowWidth - ShapeLineWeight;
			float ShapeTopArrowHeight2 = ShapeTopArrowHeight - ShapeLineWeight2;


			// The outer arc runs from (0, 36) up to (40, 0), the top edge continues to x 46, and
			// the second arc comes down to (86, 36) in the example.
			gp.AddArc(left, top, ShapeTopArrowWidth * 2, ShapeTopArrowHeight * 2, 180.0f, 90.0f);
			gp.AddLine(left + ShapeTopArrowWidth, top, hpos2, top);
			gp.AddArc(hpos2 - ShapeTopArrowWidth, top, 2.0f * ShapeTopArrowWidth, 2.0f * ShapeTopArrowHeight, 270.0f, 90.0f);

			gp.AddLine(left + width - hpos, top + ShapeTopArrowHeight, left + width - hpos, top + (ShapeBasePos - ShapeXXXheight));
			// The arrowhead base sits at y 66 - 28 = 38 and spans from x 44 to 100, with its tip
			// at (72, 66). The figure then returns to the inner edge of the right leg at x 58,
			// giving a leg 28 wide.
			gp.AddLine(left + width - hpos, top + (ShapeBasePos - ShapeXXXheight), left + width, top + (ShapeBasePos - ShapeXXXheight));
			gp.AddLine(left + width, top + (ShapeBasePos - ShapeXXXheight), left + width - ShapeXXXwidth, top + ShapeBasePos);
			gp.AddLine(left + width - ShapeXXXwidth, top + ShapeBasePos, left + width - 2.0f * ShapeXXXwidth, top + (ShapeBasePos - ShapeXXXheight));
			gp.AddLine(left + width - 2.0f * ShapeXXXwidth, top + (ShapeBasePos - ShapeXXXheight), left + width - 2.0f * ShapeXXXwidth + hpos, top + (ShapeBasePos - ShapeXXXheight));

			// The inner arcs use radii reduced by the thicknesses (12 by 10 in the example). Their
			// negative sweeps trace them backwards, from (58, 36) to (46, 26) and from (40, 26) to
			// (28, 36), so the outline keeps one direction.
			gp.AddArc(hpos2 - ShapeTopArrowWidth2, top + ShapeLineWeight2, 2.0f * ShapeTopArrowWidth2, 2.0f * ShapeTopArrowHeight2, 0.0f, -90.0f);
			gp.AddArc(left + ShapeLineWeight, top + ShapeLineWeight2, 2.0f * ShapeTopArrowWidth2, 2.0f * ShapeTopArrowHeight2, 270.0f, -90.0f);

			// The left leg runs straight to the bottom edge, 28 wide in the example, and
			// CloseFigure joins (0, 100) back up to the start at (0, 36).
			gp.AddLine(left + ShapeLineWeight, top + ShapeTopArrowHeight, left + ShapeLineWeight, top + height);
			gp.AddLine(left + ShapeLineWeight, top + height, left, top + height);
			gp.AddLine(left, top + height, left, top + ShapeTopArrowHeight);
			gp.CloseFigure();
			return gp;
		}

		#endregion
	}
}
