using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
//----------------------------------------------------------------------------------------------
namespace Aspose.Cells.Rendering
{
  /// <summary>
  /// Represents the line callout 1 with border shape
  /// </summary>
  internal class LineCalloutWithBorder1Shape2007: BaseShape
  {
    /// <summary>
    /// Initializes the shape
    /// </summary>  
    /// <param name="x">Left of The Area</param>
    /// <param name="y">Top of The Area</param>
    /// <param name="shape">Shape's information</param>
    internal LineCalloutWithBorder1Shape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
    {

    }
		/// <summary>
		/// Generate rectagle path
		/// </summary>
		/// <param name="rectangle">The rectangle</param>
		/// <returns>The rectangle path</returns>
		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			// Returns the box plus a one-segment leader from (x1,y1) to (x2,y2), read from adjust
			// indexes [0] y1, [1] x1, [2] y2, [3] x2.
			GraphicsPath path = new GraphicsPath();
			float x, y, width, height;
			x = rectangle.X;
			y = rectangle.Y;
			width = rectangle.Width;
			height = rectangle.Height;
			//----Calculate data points
			float x1 = 0, y1 = 0, x2 = 0, y2 = 0;
			if (_shape.Geometry != null)//Get data from geometry collection
			{
				if (_shape.Geometry.AdjustValues.Count > 3)
				{

					y1 = Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion * _shape.Height;
					x1 = Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion * _shape.Width;

					y2 = Convert.ToSingle(_shape.Geometry.AdjustValues[2]) / Proportion * _shape.Height;
					x2 = Convert.ToSingle(_shape.Geometry.AdjustValues[3]) / Proportion * _shape.Width;
				}
				else//Use default values 
				{
					y1 = 18750f / Proportion * _shape.Height;
					x1 = -8333f / Proportion * _shape.Width;

					y2 = 112500f / Proportion * _shape.Height;
					x2 = -38333f / Proportion * _shape.Width;
				}
			}
			else//Use default values
			{
				y1 = 18750f / Proportion * _shape.Height;
				x1 = -8333f / Proportion * _shape.Width;

				y2 = 112500f / Proportion * _shape.Height;
				x2 = -38333f / Proportion * _shape.Width;
			}
			/////---End 
			float sX1 = x1, sY1 = y1, sX2 = x2, sY2 = y2;
			float offdx = 0, offdy = 0;
			PointF centerBefore = new PointF((float)_shape.Width / 2, (float)_shape.Height / 2);
			//Horizontal Flip
			if (_shape.IsHorizonalFlipped)
			{
				// Mirrors about the shape's centre: x' = 2*cx - x. With width 100, cx is 50 and x1
				// = -10 becomes 110.
				float difX = centerBefore.X - sX1;
				float difY = centerBefore.X - sX2;
				sX1 = centerBefore.X + difX;
				sX2 = centerBefore.X + difY;
			}
			//Vertical Flip
			if (_shape.IsVerticalFlipped)
			{
				// The same mirror about the centre height, applied to the y values.
				float difX = centerBefore.Y - sY1;
				float difY = centerBefore.Y - sY2;
				sY1 = centerBefore.Y + difX;
				sY2 = centerBefore.Y + difY;
			}
			//Preparing for shhape in group 
			if (_shape.IsInGroup)
			{
				//Initialize shape rectangle
				RectangleF ShapeRect1 = new RectangleF(x, y, width, height);
				path.AddRectangle(ShapeRect1);
				// A new figure keeps the leader from joining the closed rectangle, so it stays an
				// open line.
				path.StartFigure();
				path.AddLine(x + sX1, y + sY1, x + sX2, y + sY2);
				//---End
			}
			else
			{
				//Initialize shape rectangle
				RectangleF ShapeRect1 = new RectangleF(x + offdx, y + offdy, width, height);
				path.AddRectangle(ShapeRect1);
				path.StartFigure();
				path.AddLine(x + sX1 + offdx, y + sY1 + offdy, x + sX2 + offdx, y + sY2 + offdy);


			}
			return path;
		}


  }
}
