using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
//----------------------------------------------------------------------------------------------
namespace Aspose.Cells.Rendering
{
  /// <summary>
  /// Represents the line callout 2 with border shape
  /// </summary>
  internal class LineCalloutWithBorder2Shape2007: BaseShape
  {
		/// <summary>
		/// GenerateRoundedGraph sets this and DrawText reads it, so the path must be built before
		/// text is drawn. Until then it is an empty rectangle.
		/// </summary>
		private RectangleF mTextRect=new RectangleF();
    /// <summary>
    /// Initializes the shape
    /// </summary>  
    /// <param name="x">Left of The Area</param>
    /// <param name="y">Top of The Area</param>
    /// <param name="shape">Shape's information</param>
    internal LineCalloutWithBorder2Shape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
    {

    }
		/// <summary>
		/// Generate rectagle path
		/// </summary>
		/// <param name="rectangle">The rectangle</param>
		/// <returns>The rectangle path</returns>
		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			GraphicsPath path = new GraphicsPath();

			float x, y, width, height;
			x = rectangle.X;
			y = rectangle.Y;
			width = rectangle.Width;
			height = rectangle.Height;
			//----Calculate data points
			float x1 = 0, y1 = 0, x2 = 0, y2 = 0, x3 = 0, y3 = 0;
			if (_shape.Geometry != null)//Get data from geometry collection
			{
				if (_shape.Geometry.AdjustValues.Count > 5)
				{
					// Indexes differ from the other callouts: [1],[0] give the leader's start,
					// [3],[2] its bend, and [5],[4] its end.
					x1 = Convert.ToSingle(_shape.Geometry.AdjustValues[5]) / Proportion * _shape.Width;
					y1 = Convert.ToSingle(_shape.Geometry.AdjustValues[4]) / Proportion * _shape.Height;

					x2 = Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion * _shape.Width;
					y2 = Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion * _shape.Height;

					x3 = Convert.ToSingle(_shape.Geometry.AdjustValues[3]) / Proportion * _shape.Width;
					y3 = Convert.ToSingle(_shape.Geometry.AdjustValues[2]) / Proportion * _shape.Height;
				}
				else//Use default values 
				{
					x1 = -46667f / Proportion * _shape.Width;
					y1 = 112500f / Proportion * _shape.Height;

					x2 = -8333f / Proportion * _shape.Width;
					y2 = 18750f / Proportion * _shape.Height;

					x3 = -16667f / Proportion * _shape.Width;
					y3 = 18750f / Proportion * _shape.Height;
				}
			}
			else//Use default values
			{
				x1 = -46667f / Proportion * _shape.Width;
				y1 = 112500f / Proportion * _shape.Height;

				x2 = -8333f / Proportion * _shape.Width;
				y2 = 18750f / Proportion * _shape.Height;

				x3 = -16667f / Proportion * _shape.Width;
				y3 = 18750f / Proportion * _shape.Height;
			}

			//Initialize shape rectangle
			mTextRect = new RectangleF(x, y, width, height);
			
			path.AddRectangle(mTextRect);

			// A fill path gets only the box. An open leader in a filled path would be closed and
			// painted as a triangle.
			if (!_IsGetFillPath)
			{
				path.StartFigure();
				path.AddLine(x + x2, y + y2, x + x3, y + y3);
				path.AddLine(x + x3, y + y3, x + x1, y + y1);
			}
			return path;
		}
		/// <summary>
		/// Draw the shape's text
		/// </summary>
		internal override void DrawText()
		{
			float cx=mTextRect.X+mTextRect.Width/2f;
			float cy=mTextRect.Y+mTextRect.Height/2f;
			// Types 2 and 4 mirror left to right about the box centre: x' = 2*cx - x, so with cx
			// 60 an x of 50 maps to 70. The transform stays on _graphics after this call.
			switch(_shape.LineDrawType)
			{
				case 2:
				case 4:
					Matrix mx=new Matrix(-1,0,0,1,cx*2,0);
					_graphics.MultiplyTransform(mx);
					mx.Dispose();
					break;
				default:
					break;
			}
			base.DrawText(mTextRect);
		}
  }
}
