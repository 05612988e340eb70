/*
 * Builds a rectangular callout with a three-segment leader as a GraphicsPath and places text over
 * the same box. The constructor mirrors the graphics transform for LineDrawType 2, 3 or 4 before
 * anything is drawn. GenerateRoundedGraph lays the box out from the passed rectangle and appends
 * the leader segments. DrawText recomputes the points and offsets from the shape's own X, Y and
 * size rather than from that rectangle. The two copies of the math must change together.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
//----------------------------------------------------------------------------------------------
namespace Aspose.Cells.Rendering
{
  /// <summary>
  /// Represents the line callout 3 with border shape
  /// </summary>
  internal class LineCalloutWithBorder3Shape2007: BaseShape
  {
    /// <summary>
    /// Calculate the Actual shape Position and rectangle and init Graphics Transform 
    /// </summary>  
    /// <param name="x">Left of The Area</param>
    /// <param name="y">Top of The Area</param>
    /// <param name="shape">Shape's information</param>
    internal LineCalloutWithBorder3Shape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
    {
      //-------Set Transform
      Matrix mx;
      // Resetting to the root transform first keeps a mirror from compounding with the current
      // transform; 1 and unlisted values leave the transform unchanged.
      switch (_shape.LineDrawType)
      {
        case 1:
          return;
        case 2:
          // y becomes ActualRect.Height - y, a top-to-bottom flip inside the area.
          mx = new Matrix(1, 0, 0, -1, 0, _shape.ActualRect.Height);
          _graphics.RestoreRootTransorm();
          _graphics.MultiplyTransform(mx);
          break;
        case 3:
          // Flips both axes inside the area, turning the top-left point (0, 0) into (Width,
          // Height).
          mx = new Matrix(-1, 0, 0, -1, _shape.ActualRect.Width, _shape.ActualRect.Height);
          _graphics.RestoreRootTransorm();
          _graphics.MultiplyTransform(mx);
          break;
        case 4:
          // Left-to-right flip: x becomes ActualRect.Width - x.
          mx = new Matrix(-1, 0, 0, 1, _shape.ActualRect.Width, 0);
          _graphics.RestoreRootTransorm();
          _graphics.MultiplyTransform(mx);
          break;
      }//----End
    }
		/// <summary>
		/// Generate rectagle path
		/// </summary>
		/// <param name="rectangle">The rectangle</param>
		/// <returns>The rectangle path</returns>
		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			GraphicsPath path = new GraphicsPath();
			//------Intialize the shape x.y and width and height
			float x, y, width, height;
			// Position and size come from the passed rectangle, while the adjust values below are
			// scaled by _shape.Width and _shape.Height; these are separate inputs.
			x = rectangle.X;
			y = rectangle.Y;
			width = rectangle.Width;
			height = rectangle.Height;
			//---End

			//----Calculate data points
			float a1 = 0, a2 = 0, x1 = 0, y1 = 0, x2 = 0, y2 = 0, x3 = 0, y3 = 0;
			// Once eight adjust values exist, all eight are read. Odd indexes are x and even indexes
			// are y, with [7],[6] as the leader's end. Each is a fraction of Proportion, scaled by
			// the shape size.
			if (_shape.Geometry != null)//Get data from geometry collection
			{
				if (_shape.Geometry.AdjustValues.Count > 7)
				{
					// A stored value equal to Proportion maps to the full width; half of it on a
					// 120-wide shape gives x1 = 60.
					x1 = Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion * _shape.Width;
					y1 = Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion * _shape.Height;

					x2 = Convert.ToSingle(_shape.Geometry.AdjustValues[3]) / Proportion * _shape.Width;
					y2 = Convert.ToSingle(_shape.Geometry.AdjustValues[2]) / Proportion * _shape.Height;

					x3 = Convert.ToSingle(_shape.Geometry.AdjustValues[5]) / Proportion * _shape.Width;
					y3 = Convert.ToSingle(_shape.Geometry.AdjustValues[4]) / Proportion * _shape.Height;

					a1 = Convert.ToSingle(_shape.Geometry.AdjustValues[7]) / Proportion * _shape.Width;
					a2 = Convert.ToSingle(_shape.Geometry.AdjustValues[6]) / Proportion * _shape.Height;

				}
				else//Use default values
				{
					// This is the fallback when fewer than eight values are stored; the same
					// numbers appear in the outer else and in DrawText.
					x1 = -8333f / Proportion * _shape.Width;
					y1 = 18750f / Proportion * _shape.Height;

					x2 = -16667f / Proportion * _shape.Width;
					y2 = 18750f / Proportion * _shape.Height;

					x3 = -16667f / Proportion * _shape.Width;
					y3 = 100000f / Proportion * _shape.Height;

					a1 = -8333f / Proportion * _shape.Width;
					a2 = 112963f / Proportion * _shape.Height;
				}
			}
			else//Use default values
			{
				// No geometry at all yields the same leader as too few adjust values.
				x1 = -8333f / Proportion * _shape.Width;
				y1 = 18750f / Proportion * _shape.Height;

				x2 = -16667f / Proportion * _shape.Width;
				y2 = 18750f / Proportion * _shape.Height;

				x3 = -16667f / Proportion * _shape.Width;
				y3 = 100000f / Proportion * _shape.Height;

				a1 = -8333f / Proportion * _shape.Width;
				a2 = 112963f / Proportion * _shape.Height;
			}
			/////---End 
			float xMin = (x3 > (x1 > x2 ? x2 : x1) ? (x1 > x2 ? x2 : x1) : x3);
			// xMin now covers all four x values, x1 to x3 from the line above and then a1; xMax,
			// yMin and yMax follow the same two steps.
			xMin = (a1 > xMin ? xMin : a1);
			float xMax = (x3 < (x1 < x2 ? x2 : x1) ? (x1 < x2 ? x2 : x1) : x3);
			xMax = (a1 < xMax ? xMax : a1);

			float yMin = (y3 > (y1 > y2 ? y2 : y1) ? (y1 > y2 ? y2 : y1) : y3);
			yMin = (a2 > yMin ? yMin : a2);

			float yMax = (y3 < (y1 < y2 ? y2 : y1) ? (y1 < y2 ? y2 : y1) : y3);
			yMax = (a2 < yMax ? yMax : a2);

			// A negative minimum becomes a shift that moves the box right or down so the leader's
			// far point meets the left or top edge; offdw and offdh hold the overshoot past the
			// right and bottom edges for the flipped cases.
			float offdx = 0, offdw = 0; float offdy = 0, offdh = 0;
			if (xMin < 0)
				offdx = -xMin;
			if ((xMax > width))
				offdw = xMax - width;

			if ((yMax > height))
				offdh = yMax - height;
			if (yMin < 0)
				offdy = -yMin;
			// Flipping maps each x to width - x, so the right overshoot ends up on the left and
			// replaces offdx. Example: width 80 with x values from 0 to 100 gives offdw 20;
			// flipped, the far point is -20 and the box shifts right by 20.
			if (_shape.IsHorizonalFlipped)
			{
				x1 = -x1 + width;
				x2 = -x2 + width;
				x3 = -x3 + width;
				a1 = -a1 + width;
				offdx = offdw;

			}
			// The vertical flip does the same with height, so offdy takes offdh.
			if (_shape.IsVerticalFlipped)
			{
				y1 = -y1 + height;
				y2 = -y2 + height;
				y3 = -y3 + height;
				a2 = -a2 + height;
				offdy = offdh;
			}
			//Initialize shape rectangle
			RectangleF ShapeRect = new RectangleF(x + offdx, y + offdy, width, height);

			path.AddRectangle(ShapeRect);
			path.AddLine(x + x1 + offdx, y + y1 + offdy, x + x2 + offdx, y + y2 + offdy);
			// StartFigure makes the next segment a figure of its own rather than an extension of
			// the previous one.
			path.StartFigure();
			path.AddLine(x + x2 + offdx, y + y2 + offdy, x + x3 + offdx, y + y3 + offdy);
			path.StartFigure();
			path.AddLine(x + x3 + offdx, y + y3 + offdy, x + a1 + offdx, y + a2 + offdy);
			return path;
		}
		/// <summary>
		/// Repeats the point and offset math with _shape.X and _shape.Y in place of the path's
		/// rectangle, only to find where the box sits; no leader is drawn here.
		/// </summary>
		internal override void DrawText()
		{

			//------Intialize the shape x.y and width and height
			float x, y, width, height;
			x = _shape.X;
			y = _shape.Y;
			width = _shape.Width;
			height = _shape.Height;
			//---End

			//----Calculate data points
			float a1 = 0, a2 = 0, x1 = 0, y1 = 0, x2 = 0, y2 = 0, x3 = 0, y3 = 0;
			if (_shape.Geometry != null && _shape.Geometry.AdjustValues.Count > 7)//Get data from geometry collection
			{
				x1 = Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion * _shape.Width;
				y1 = Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion * _shape.Height;

				x2 = Convert.ToSingle(_shape.Geometry.AdjustValues[3]) / Proportion * _shape.Width;
				y2 = Convert.ToSingle(_shape.Geometry.AdjustValues[2]) / Proportion * _shape.Height;

				x3 = Convert.ToSingle(_shape.Geometry.AdjustValues[5]) / Proportion * _shape.Width;
				y3 = Convert.ToSingle(_shape.Geometry.AdjustValues[4]) / Proportion * _shape.Height;

				a1 = Convert.ToSingle(_shape.Geometry.AdjustValues[7]) / Proportion * _shape.Width;
				a2 = Convert.ToSingle(_shape.Geometry.AdjustValues[6]) / Proportion * _shape.Height;

			}
			else//Use default values            
			{
				x1 = -8333f / Proportion * _shape.Width;
				y1 = 18750f / Proportion * _shape.Height;

				x2 = -16667f / Proportion * _shape.Width;
				y2 = 18750f / Proportion * _shape.Height;

				x3 = -16667f / Proportion * _shape.Width;
				y3 = 100000f / Proportion * _shape.Height;

				a1 = -8333f / Proportion * _shape.Width;
				a2 = 112963f / Proportion * _shape.Height;
			}
			/////---End 
			float xMin = (x3 > (x1 > x2 ? x2 : x1) ? (x1 > x2 ? x2 : x1) : x3);
			xMin = (a1 > xMin ? xMin : a1);
			float xMax = (x3 < (x1 < x2 ? x2 : x1) ? (x1 < x2 ? x2 : x1) : x3);
			xMax = (a1 < xMax ? xMax : a1);

			float yMin = (y3 > (y1 > y2 ? y2 : y1) ? (y1 > y2 ? y2 : y1) : y3);
			yMin = (a2 > yMin ? yMin : a2);

			float yMax = (y3 < (y1 < y2 ? y2 : y1) ? (y1 < y2 ? y2 : y1) : y3);
			yMax = (a2 < yMax ? yMax : a2);

			float offdx = 0, offdw = 0; float offdy = 0, offdh = 0;
			if (xMin < 0)
				offdx = -xMin;
			if ((xMax > width))
				offdw = xMax - width;

			if ((yMax > height))
				offdh = yMax - height;
			if (yMin < 0)
				offdy = -yMin;
			if (_shape.IsHorizonalFlipped)
			{
				x1 = -x1 + width;
				x2 = -x2 + width;
				x3 = -x3 + width;
				a1 = -a1 + width;
				offdx = offdw;

			}
			if (_shape.IsVerticalFlipped)
			{
				y1 = -y1 + height;
				y2 = -y2 + height;
				y3 = -y3 + height;
				a2 = -a2 + height;
				offdy = offdh;
			}
			//Initialize shape rectangle
			RectangleF ShapeRect = new RectangleF(x + offdx, y + offdy, width, height);

			// Insets the text area by half the line weight per side: a weight of 3 removes 1.5
			// from each edge, 3 in total from width and height.
			if (!_shape.Line.IsNoLine)
				ShapeRect.Inflate(-(_shape.Line.Weight / 2f), -(_shape.Line.Weight / 2f));

			//--Start-----Calculate text rectangle with offset and alignment           
			float textoffsetwidth = UtilShape2007.GetTextOffSetWidth(_shape.Font);

			// Left and Top shift the rectangle right by the font offset at full width; Right and
			// Bottom take the offset off the width; other alignments leave it as is.
			if (_shape.TextHorizontalAlignment == TextAlignmentType.Left || _shape.TextHorizontalAlignment == TextAlignmentType.Top)
			{
				ShapeRect.X += textoffsetwidth;
			}
			else if (_shape.TextHorizontalAlignment == TextAlignmentType.Bottom || _shape.TextHorizontalAlignment == TextAlignmentType.Right)
			{
				ShapeRect.Width -= textoffsetwidth;
			}//--End
			// Text that is a single newline counts as empty, and the method returns before
			// drawing.
			if (_shape.Text.Equals("\n"))
				return;
			UtilShape2007.DrawText(_graphics, _shape, ShapeRect, _shape.Text, _shape.TextOrientation, _shape.Font, _shape.FontColor, _shape.TextHorizontalAlignment, _shape.TextVerticalAlignment, _shape.TextDirection);

		}




  }
}
