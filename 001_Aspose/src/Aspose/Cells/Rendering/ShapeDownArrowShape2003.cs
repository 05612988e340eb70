/*
 * Builds a seven-point block arrow inside the given rectangle, pointing down for LineDrawType 1
 * and 4 and up for 2 and 3. GenerateRoundedGraph first derives the shaft width and shaft length
 * from the adjust values or fixed fallbacks. It then handles two degenerate cases before laying
 * out the normal outline.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// Represents the ShapeDownArrowShape2003.
	/// </summary>
	internal class ShapeDownArrowShape2003 : BaseShape
	{
		/// <summary>
		/// Constructs one ShapeDownArrowShape2003 object.
		/// </summary>
		/// <param name="g">The AbstractGraphics object.</param>
		/// <param name="x">X coordinate of the origin.</param>
		/// <param name="y">Y coordinate of the origin.</param>
		/// <param name="shape">Shape to be rendered.</param>
		internal ShapeDownArrowShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
		{
		}

		/// <summary>
		/// Generates rounded graph.(Create a graphpaths)
		/// </summary>
		/// <param name="rectangle">The parameter is a collection of 4 float numbers that specify the width and height of a rectangle. This type is passed to methods</param>
		/// <returns>A GraphicsPath object.</returns>
		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			float width = 1;
			float height = 1;
			PointF[] pts = new PointF[7];
			GraphicsPath path = new GraphicsPath();

			// width is the shaft width: the rectangle width minus twice an inset share. height is
			// the shaft length in both directions. Example: rectangle 0,0,100,200 with a length
			// share of 0.6 and an inset share of 0.25 gives width 50 and height 120.
			switch (this._shape.Geometry.AdjustValues.Count)
			{
				case 2:
					// Two values: position 0 is the length share and position 1 the inset share,
					// and their IDs are not checked.
					width = rectangle.Width - 2 * (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value)/this.Proportion * rectangle.Width);
					height = System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*rectangle.Height;
					break;
				case 1:
					// One value with ID 327 sets the length as H − share·H. Any other ID is taken
					// as the inset share, and the missing quantity uses its fallback constant.
					if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327)
					{
						height = rectangle.Height - System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*rectangle.Height;
						width = rectangle.Width - 2 * (rectangle.Width * (5366/this.Proportion));
					}
					else
					{

						width = rectangle.Width - 2 * (System.Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value)/this.Proportion*rectangle.Width);
						height = rectangle.Height  * (16161/this.Proportion);
					}
					break;

				default:
					// No values, or more than two: both quantities come from the fallbacks.
					height = rectangle.Height  * (16161/this.Proportion);
					width = rectangle.Width - 2 * (rectangle.Width * (5366/this.Proportion));
					break;
			}


			// A non-positive width with a full-height length draws three open lines and returns
			// without closing a figure. The lines are the top edge split at its midpoint and a
			// vertical line from top centre to bottom centre.
			if (width <= 0 && height == rectangle.Height)
			{
				pts[0] = new PointF(rectangle.X, rectangle.Y);
				pts[1] = new PointF(rectangle.X + rectangle.Width/2, rectangle.Y);
				pts[2] = new PointF(rectangle.Width + rectangle.X, rectangle.Y);
				pts[3] = new PointF(rectangle.Width/2+rectangle.X, rectangle.Height+rectangle.Y);
				path.AddLine(pts[0], pts[1]);
				path.AddLine(pts[1], pts[2]);
				path.AddLine(pts[1], pts[3]);
				return path;
			}
			else if (width <= 0 && height <= 0)
			{
				// Zero width and no length give a closed triangle; its apex is at bottom centre
				// for the downward types 1 and 4, and at top centre otherwise.
				bool down = this._shape.LineDrawType == 1 || this._shape.LineDrawType == 4;
				float apexY = down ? rectangle.Height + rectangle.Y : rectangle.Y;
				float baseY = down ? rectangle.Y : rectangle.Height + rectangle.Y;
				pts[0] = new PointF(rectangle.Width/2+rectangle.X, apexY);
				pts[1] = new PointF(rectangle.Width + rectangle.X, baseY);
				pts[2] = new PointF(rectangle.X, baseY);
				path.AddLine(pts[0], pts[1]);
				path.AddLine(pts[1], pts[2]);
				path.AddLine(pts[2], pts[0]);
				return path;
			}

			// Normal layout. Types 1 and 4 place the shaft between x (W − width)/2 and (W +
			// width)/2, from the top down to height. There the outline widens to the full width
			// and ends at bottom centre; with the example: (25,0), (75,0), (75,120), (100,120),
			// (50,200), (0,120), (25,120). Types 2 and 3 flip this vertically, and any other type
			// leaves all seven points at (0,0).
			switch (this._shape.LineDrawType)
			{
				case 2:
					pts[0] = new PointF( rectangle.X,rectangle.Height - height + rectangle.Y);
					pts[1] = new PointF(rectangle.Width/2+rectangle.X, rectangle.Y);
					pts[2] = new PointF(rectangle.Width + rectangle.X, rectangle.Height - height + rectangle.Y);
					pts[3] = new PointF((rectangle.Width - width)/2 + width+rectangle.X, rectangle.Height - height+rectangle.Y);
					pts[4] = new PointF((rectangle.Width - width)/2+width+rectangle.X, rectangle.Height+rectangle.Y);
					pts[5] = new PointF((rectangle.Width - width)/2+rectangle.X, rectangle.Height+rectangle.Y);
					pts[6] = new PointF((rectangle.Width - width)/2+rectangle.X, rectangle.Height-height+rectangle.Y);

					break;
				case 1:
					pts[0] = new PointF((rectangle.Width - width)/2+rectangle.X, rectangle.Y);
					pts[1] = new PointF((rectangle.Width - width)/2+width+rectangle.X, rectangle.Y);
					pts[2] = new PointF((rectangle.Width - width)/2+width+rectangle.X, height+rectangle.Y);
					pts[3] = new PointF(rectangle.Width + rectangle.X, height+rectangle.Y);
					pts[4] = new PointF(rectangle.Width/2+rectangle.X, rectangle.Height + rectangle.Y);
					pts[5] = new PointF(rectangle.X, height+rectangle.Y);
					pts[6] = new PointF((rectangle.Width - width)/2+rectangle.X, height + rectangle.Y);
					break;
				case 4:
					pts[0] = new PointF((rectangle.Width - width)/2+rectangle.X, rectangle.Y);
					pts[1] = new PointF((rectangle.Width - width)/2+width+rectangle.X, rectangle.Y);
					pts[2] = new PointF((rectangle.Width - width)/2+width+rectangle.X, height+rectangle.Y);
					pts[3] = new PointF(rectangle.Width + rectangle.X, height+rectangle.Y);
					pts[4] = new PointF(rectangle.Width/2+rectangle.X, rectangle.Height + rectangle.Y);
					pts[5] = new PointF(rectangle.X, height+rectangle.Y);
					pts[6] = new PointF((rectangle.Width - width)/2+rectangle.X, height + rectangle.Y);
					break;
				case 3:
					pts[0] = new PointF(rectangle.X, rectangle.Height- height+rectangle.Y);
					pts[1] = new PointF(rectangle.Width/2+rectangle.X, rectangle.Y);
					pts[2] = new PointF(rectangle.Width + rectangle.X, rectangle.Height - height + rectangle.Y);
					pts[3] = new PointF((rectangle.Width - width)/2+width+rectangle.X, rectangle.Height - height+rectangle.Y) ;
					pts[4] = new PointF((rectangle.Width - width)/2+width+rectangle.X,rectangle.Height+rectangle.Y);
					pts[5] = new PointF((rectangle.Width - width)/2+rectangle.X, rectangle.Height+rectangle.Y);
					pts[6] = new PointF((rectangle.Width - width)/2+rectangle.X, rectangle.Height - height+rectangle.Y);
					break;
			}

			path.AddLine(pts[0], pts[1]);
			path.AddLine(pts[1], pts[2]);
			path.AddLine(pts[2], pts[3]);
			path.AddLine(pts[3], pts[4]);
			path.AddLine(pts[4], pts[5]);
			path.AddLine(pts[5], pts[6]);
			path.AddLine(pts[6], pts[0]);
			// The seven lines already end where they began. CloseFigure marks the figure closed so
			// it is filled and joined as one outline.
			path.CloseFigure();

			return path;
			
		}
	}
}
