/*
 * Draws a rectangular callout with a three-segment leader line whose bend points and end come from
 * eight adjust values, each scaled from Proportion units by the shape's width or height. The
 * constructor first swaps the graphics transform for a mirror when LineDrawType is 2, 3 or 4.
 * DrawShapeGraph then fills the box, strokes the leader and calls DrawText. DrawText repeats the
 * same point, bounding-box and offset math so the text lands on the drawn box, so a change to that
 * math must be made in both methods.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
//----------------------------------------------------------------------------------------------
namespace Aspose.Cells.Rendering
{
  /// <summary>
  /// Represents the line callout 4 shape
  /// </summary>
  internal class LineCallout4Shape2007: BaseShape
  {
    /// <summary>
    /// Calculate the Actual shape Position and rectangle and init Graphics Transform 
    /// </summary>  
    /// <param name="x">Left of The Area</param>
    /// <param name="y">Top of The Area</param>
    /// <param name="shape">Shape's information</param>
    internal LineCallout4Shape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
    {
      //-------Set Transform
      Matrix mx;
      // Each mirroring case resets to the root transform before multiplying, so the mirror is
      // applied once rather than stacked on the current transform; 1 and any other value keep the
      // transform as it is.
      switch (_shape.LineDrawType)
      {
        case 1:
          return;
        case 2:
          // Maps y to ActualRect.Height - y, a top-to-bottom mirror inside the area: with height
          // 50, y = 10 lands at 40.
          mx = new Matrix(1, 0, 0, -1, 0, _shape.ActualRect.Height);
          _graphics.RestoreRootTransorm();
          _graphics.MultiplyTransform(mx);
          break;
        case 3:
          // Mirrors both axes, so (x, y) becomes (Width - x, Height - y), a half-turn about the
          // area's centre.
          mx = new Matrix(-1, 0, 0, -1, _shape.ActualRect.Width, _shape.ActualRect.Height);
          _graphics.RestoreRootTransorm();
          _graphics.MultiplyTransform(mx);
          break;
        case 4:
          // Left-to-right mirror only: x becomes ActualRect.Width - x and y is kept.
          mx = new Matrix(-1, 0, 0, 1, _shape.ActualRect.Width, 0);
          _graphics.RestoreRootTransorm();
          _graphics.MultiplyTransform(mx);
          break;
      }//----End
    }
    /// <summary>
    /// Draw the shape graph
    /// </summary>
    internal override void DrawShapeGraph()
    {
      GraphicsPath path = new GraphicsPath();
      //------Intialize the shape x.y and width and height
      float x, y, width, height;
      x = _shape.X;
      y = _shape.Y;
      width = _shape.Width;
      height = _shape.Height;
      //---End

      //----Calculate data points
      float a1 = 0, a2 = 0, x1 = 0, y1 = 0, x2 = 0, y2 = 0, x3 = 0, y3 = 0;
      if (_shape.Geometry != null)//Get data from geometry collection
      {
        // Once eight adjust values exist, all eight are read; fewer use the defaults. Odd
        // indexes are x and even indexes are y, pair by pair, with [7],[6] as the leader's end.
        if (_shape.Geometry.AdjustValues.Count > 7)
        {
          // Dividing by Proportion makes the stored value a fraction of the size: a value of half
          // Proportion on a 200-wide shape gives x1 = 100.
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
          // These defaults are repeated in the outer else and in DrawText; changing one set
          // without the others moves the text off the drawn box.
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
        // A shape with no geometry gets the same default leader as one with too few adjust values.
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
      // The line above took the minimum of x1, x2 and x3; folding in a1 makes xMin the smallest x
      // of all four leader points, and xMax, yMin and yMax follow the same two steps.
      xMin = (a1 > xMin ? xMin : a1);
      float xMax = (x3 < (x1 < x2 ? x2 : x1) ? (x1 < x2 ? x2 : x1) : x3);
      xMax = (a1 < xMax ? xMax : a1);

      float yMin = (y3 > (y1 > y2 ? y2 : y1) ? (y1 > y2 ? y2 : y1) : y3);
      yMin = (a2 > yMin ? yMin : a2);

      float yMax = (y3 < (y1 < y2 ? y2 : y1) ? (y1 < y2 ? y2 : y1) : y3);
      yMax = (a2 < yMax ? yMax : a2);

      // A negative minimum becomes a shift that moves the box right or down so the leader fits;
      // offdw and offdh record how far the leader passes the right or bottom edge and are used
      // only when flipped.
      float offdx = 0, offdw = 0; float offdy = 0, offdh = 0;
      if (xMin < 0)
        offdx = -xMin;
      if ((xMax > width))
        offdw = xMax - width;

      if ((yMax > height))
        offdh = yMax - height;
      if (yMin < 0)
        offdy = -yMin;
      // Mirroring x about width moves any right overshoot to the left, so offdw replaces offdx.
      // Example: width 100, x values -10, -20, -20, -10 give offdx 20 unflipped, so the box sits
      // at x+20 and the leader reaches back to x; flipped they become 110, 120, 120, 110, offdw is
      // 0, and the box stays at x with the leader reaching x+120.
      if (_shape.IsHorizonalFlipped)
      {
        x1 = -x1 + width;
        x2 = -x2 + width;
        x3 = -x3 + width;
        a1 = -a1 + width;
        offdx = offdw;

      }
      // Same mirroring for y; with no bottom overshoot offdy becomes 0 even when yMin was
      // negative.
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
      GraphicsPath gpath = new GraphicsPath();
      gpath.AddRectangle(ShapeRect);

      // GetFillBrush receives a path holding only the offset box, not the leader.
      Brush brush = UtilShape2007.GetFillBrush(_shape.Fill, gpath);
      Internal.Rendering.GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);
      // With no fill the box stays empty; this method draws no border for the box, only the three
      // leader segments.
      if (!_shape.Fill.IsNoFill)
      {
        path.AddRectangle(ShapeRect);
        _graphics.FillPath(brush, path);
      }
      // The leader runs x1,y1 to x2,y2 to x3,y3 to a1,a2, each relative to the shape's top-left
      // plus the same offsets as the box.
      _graphics.DrawLine(pen, x + x1 + offdx, y + y1 + offdy, x + x2 + offdx, y + y2 + offdy);
      _graphics.DrawLine(pen, x + x2 + offdx, y + y2 + offdy, x + x3 + offdx, y + y3 + offdy);
      _graphics.DrawLine(pen, x + x3 + offdx, y + y3 + offdy, x + a1 + offdx, y + a2 + offdy);
      DrawText();

    }
    /// <summary>
    /// Recomputes DrawShapeGraph's points and offsets only to place the box; the combined condition
    /// picks the same defaults as the nested checks there, and no leader is drawn here.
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

      // Insets the text area by half the stroke weight on every side, so a 2-point line on a
      // 100-wide box leaves 98 for text.
      if (!_shape.Line.IsNoLine)
        ShapeRect.Inflate(-(_shape.Line.Weight / 2f), -(_shape.Line.Weight / 2f));

      //--Start-----Calculate text rectangle with offset and alignment           
      float textoffsetwidth = UtilShape2007.GetTextOffSetWidth(_shape.Font);

      // Left and Top move the text start right by the font offset without narrowing, so the right
      // edge moves too; Right and Bottom narrow from the right; other alignments keep the
      // rectangle.
      if (_shape.TextHorizontalAlignment == TextAlignmentType.Left || _shape.TextHorizontalAlignment == TextAlignmentType.Top)
      {
        ShapeRect.X += textoffsetwidth;
      }
      else if (_shape.TextHorizontalAlignment == TextAlignmentType.Bottom || _shape.TextHorizontalAlignment == TextAlignmentType.Right)
      {
        ShapeRect.Width -= textoffsetwidth;
      }//--End
      // Text that is only a newline counts as empty, and nothing is drawn.
      if (_shape.Text.Equals("\n"))
        return;
      UtilShape2007.DrawText(_graphics, _shape, ShapeRect, _shape.Text, _shape.TextOrientation, _shape.Font, _shape.FontColor, _shape.TextHorizontalAlignment, _shape.TextVerticalAlignment, _shape.TextDirection);



    }
  }
}
