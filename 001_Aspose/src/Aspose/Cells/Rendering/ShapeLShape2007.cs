/*
 * Outlines a bent bar: two arms of adjustable thickness that meet at one corner of the bounding
 * box, with LineDrawType choosing the corner. GenerateRoundedGraph takes the two thicknesses from
 * the shape's geometry adjustments, or else half the shorter side, and returns a closed
 * GraphicsPath placed at the inherited _offsetX/_offsetY. When both thicknesses are zero or below,
 * it returns two open edges instead. GetConnectionPoints is static and works from a rectangle and
 * a Geometry alone, using the same default thickness. It places its four points for the
 * LineDrawType 1 layout whatever that value is.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
  internal class ShapeLShape2007 : BaseShape
  {
    internal ShapeLShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
      : base(g, x, y, (Drawing.BaseShapeDrawing) shape)
    {
    }

    /// <summary>
    /// Only the rectangle's Width and Height are used; its X and Y are ignored and the outline is
    /// positioned by _offsetX and _offsetY. rowThickness is the height of the horizontal arm and
    /// columnThickness the width of the vertical arm.
    /// </summary>
    internal override GraphicsPath GenerateRoundedGraph(System.Drawing.RectangleF rectangle)
    {
      float rowThickness = 0.0f;
      float columnThickness = 0.0f;
      GraphicsPath graphicsPath = new GraphicsPath();
      PointF[] points = new PointF[6];
      if (this._shape.Geometry != null)
      {
        if (this._shape.Geometry.AdjustValues.Count > 1)
        {
          // Thickness is the shorter side times the adjustment divided by Proportion. Adjustments
          // 0 and 1 are read once both exist.
          rowThickness = Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(this._shape.Geometry.AdjustValues[0]) / Proportion;
          columnThickness = Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(this._shape.Geometry.AdjustValues[1]) / Proportion;
        }
        else
        {
          // Both arms take half the shorter side here, the same default as when there is no
          // geometry; a 100×40 rectangle gives 20 and 20.
          rowThickness = Math.Min(rectangle.Width, rectangle.Height) * 0.5f;
          columnThickness = Math.Min(rectangle.Width, rectangle.Height) * 0.5f;
        }
      }
      else
      {
        rowThickness = Math.Min(rectangle.Width, rectangle.Height) * 0.5f;
        columnThickness = Math.Min(rectangle.Width, rectangle.Height) * 0.5f;
      }
      // Both values are zero or below, for example, when the shorter side is zero. The result is
      // then an open corner down the left edge and along the bottom, not a closed figure.
      if ((double) rowThickness <= 0.0 && (double) columnThickness <= 0.0)
      {
        points[0] = new PointF(this._offsetX, this._offsetY);
        points[1] = new PointF(this._offsetX, rectangle.Height + this._offsetY);
        points[2] = new PointF(rectangle.Width + this._offsetX, rectangle.Height + this._offsetY);
        graphicsPath.AddLine(points[0], points[1]);
        graphicsPath.AddLine(points[1], points[2]);
        return graphicsPath;
      }
      // Each case walks the outline from one corner. Case 1 puts the arms on the left and bottom
      // edges, case 2 on the left and top, case 3 on the top and right, and case 4 on the right
      // and bottom. Case 1 traced for 100×40 with zero offsets and thickness 20/20: (0,0), (20,0),
      // (20,20), (100,20), (100,40), (0,40).
      switch (this._shape.LineDrawType)
      {
        case 1:
          points[0] = new PointF(this._offsetX, this._offsetY);
          points[1] = new PointF(columnThickness + this._offsetX, this._offsetY);
          points[2] = new PointF(columnThickness + this._offsetX, rectangle.Height - rowThickness + this._offsetY);
          points[3] = new PointF(rectangle.Width + this._offsetX, rectangle.Height - rowThickness + this._offsetY);
          points[4] = new PointF(rectangle.Width + this._offsetX, rectangle.Height + this._offsetY);
          points[5] = new PointF(this._offsetX, rectangle.Height + this._offsetY);
          break;
        case 2:
          points[0] = new PointF(this._offsetX, this._offsetY);
          points[1] = new PointF(rectangle.Width + this._offsetX, this._offsetY);
          points[2] = new PointF(rectangle.Width + this._offsetX, rowThickness + this._offsetY);
          points[3] = new PointF(columnThickness + this._offsetX, rowThickness + this._offsetY);
          points[4] = new PointF(columnThickness + this._offsetX, rectangle.Height + this._offsetY);
          points[5] = new PointF(this._offsetX, rectangle.Height + this._offsetY);
          break;
        case 3:
          points[0] = new PointF(this._offsetX, this._offsetY);
          points[1] = new PointF(rectangle.Width + this._offsetX, this._offsetY);
          points[2] = new PointF(rectangle.Width + this._offsetX, rectangle.Height + this._offsetY);
          points[3] = new PointF(rectangle.Width - columnThickness + this._offsetX, rectangle.Height + this._offsetY);
          points[4] = new PointF(rectangle.Width - columnThickness + this._offsetX, rowThickness + this._offsetY);
          points[5] = new PointF(this._offsetX, rowThickness + this._offsetY);
          break;
        case 4:
          points[0] = new PointF(rectangle.Width - columnThickness + this._offsetX, this._offsetY);
          points[1] = new PointF(rectangle.Width + this._offsetX, this._offsetY);
          points[2] = new PointF(rectangle.Width + this._offsetX, rectangle.Height + this._offsetY);
          points[3] = new PointF(this._offsetX, rectangle.Height + this._offsetY);
          points[4] = new PointF(this._offsetX, rectangle.Height - rowThickness + this._offsetY);
          points[5] = new PointF(rectangle.Width - columnThickness + this._offsetX, rectangle.Height - rowThickness + this._offsetY);
          break;
      }
      graphicsPath.AddLine(points[0], points[1]);
      graphicsPath.AddLine(points[1], points[2]);
      graphicsPath.AddLine(points[2], points[3]);
      graphicsPath.AddLine(points[3], points[4]);
      // No separate edge from points[4] to points[5] is added. Within one figure, GraphicsPath
      // joins the end of the previous line to the start of the next, which supplies that edge
      // before CloseFigure.
      graphicsPath.AddLine(points[5], points[0]);
      graphicsPath.CloseFigure();
      return graphicsPath;
    }

    /// <summary>
    /// Returns, in order: the end of the horizontal arm on the right edge, the bottom centre, the
    /// left-edge centre and the top of the vertical arm, each arm point at half that arm's
    /// thickness. For r at (0,0) sized 100×40 with no adjustments: (100,30), (50,40), (0,20),
    /// (10,0).
    /// </summary>
    internal static PointF[] GetConnectionPoints(System.Drawing.RectangleF r, Drawing.Geometry geometry)
    {
      float x = r.X;
      float y = r.Y;
      float right = r.X + r.Width;
      float bottom = r.Y + r.Height;
      float centerX = x + r.Width / 2f;
      float centerY = y + r.Height / 2f;
      float width = r.Width;
      float height = r.Height;
      float rowThickness = Math.Min(width, height) / 2f;
      float columnThickness = rowThickness;
      if (geometry != null && geometry.ShapeAdjustValues.Count > 1)
      {
        // ShapeAdjustValues are used directly as fractions, without the division by Proportion
        // done in GenerateRoundedGraph. Indices 0 and 1 are read once both exist.
        rowThickness = (float) ((double) Math.Min(width, height) * geometry.ShapeAdjustValues[0].Value);
        columnThickness = (float) ((double) Math.Min(width, height) * geometry.ShapeAdjustValues[1].Value);
      }
      PointF[] points = new PointF[4];
      points[0] = new PointF(right, bottom - rowThickness / 2f);
      points[1] = new PointF(centerX, bottom);
      points[2] = new PointF(x, centerY);
      points[3] = new PointF(x + columnThickness / 2f, y);
      return points;
    }
  }
}
