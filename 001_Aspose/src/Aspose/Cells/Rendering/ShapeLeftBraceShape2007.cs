/*
 * Draws a curly brace in the shape's original rectangle: two vertical stems joined by
 * quarter-ellipse arcs, with a tip at an adjustable height. DrawShapeGraph works out the arc
 * radius and the tip height, fills the brace outline when the shape has a fill, and strokes the
 * same curve piece by piece. It then computes mTextRect and calls DrawText, which lays the text
 * out in that box. LineDrawType 1 and 2 put the tip on the left edge; 3 and 4 mirror it to the
 * right. Graphics state is saved first and restored at the end, so the smoothing change stays
 * local.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
  internal class ShapeLeftBraceShape2007 : BaseShape
  {
    /// <summary>
    /// Text layout box. The constructor sets it to the full shape size at (x, y), and
    /// DrawShapeGraph narrows it for LineDrawType 1 to 4.
    /// </summary>
    private System.Drawing.RectangleF mTextRect = new System.Drawing.RectangleF();

    internal ShapeLeftBraceShape2007(
      AbstractGraphics g,
      float x,
      float y,
      ShapeShape2007 shape)
      : base(g, x, y, (BaseShapeDrawing) shape)
    {
      this.mTextRect = new RectangleF(x, y, shape.OriginalRect.Width, shape.OriginalRect.Height);
    }

    internal override void DrawShapeGraph()
    {
      float x = (float) this._x;
      float y = (float) this._y;
      float width = (float) this._shape.OriginalRect.Width;
      float height = (float) this._shape.OriginalRect.Height;
      float minSide = Math.Min(width, height);
      GraphicsState gstate = this._graphics.Save();
      this._graphics.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
      // This rectangle path only gives GetFillBrush its bounds; the brace outline is built
      // separately below.
      System.Drawing.RectangleF rect = new System.Drawing.RectangleF((float) this._x, (float) this._y, width, height);
      System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
      path.AddRectangle(rect);
      System.Drawing.Brush fillBrush = UtilShape2007.GetFillBrush(this._shape.Fill, path);
      GarmenixPen pen = UtilShape2007.GetPen(this._shape.Line);
      // radius is the vertical half-extent of every arc, since each arc sits in an ellipse
      // 2*radius tall. middle is the tip's distance from the top.
      float radius = 0.0f;
      float middle = 0.0f;
      // Adjustments 0 and 1 are both read, so they are used only when the geometry carries at
      // least two.
      if (this._shape.Geometry != null && this._shape.Geometry.AdjustValues.Count > 1)
      {
        radius = minSide * Convert.ToSingle(this._shape.Geometry.AdjustValues[0]) / (Proportion * 1.2f);
        if ((double) radius == 0.0)
          radius = 0.1f;
        middle = height * Convert.ToSingle(this._shape.Geometry.AdjustValues[1]) / Proportion;
        // Radius and middle are swapped only while adjustment 0 is below Proportion and radius
        // exceeds middle. At or above Proportion, both are kept as computed.
        if ((double) Convert.ToSingle(this._shape.Geometry.AdjustValues[0]) >= (double) Proportion)
        {
        }
        else if ((double) radius > (double) middle)
        {
          float swap = radius;
          radius = middle;
          middle = swap;
        }
      }
      else
      {
        // By default the radius is a twelfth of the shorter side and the tip sits at half the
        // height; a 20×120 brace gets radius ≈1.67 and middle 60.
        radius = minSide / 12f;
        middle = 3f * height / 6f;
      }
      // Below the tip there are two arcs, each radius tall, before the bottom, so radius is capped
      // at half the remaining height; with height 120 and middle 110 it becomes at most 5.
      float maxRadius = (height - middle) / 2f;
      if ((double) maxRadius < (double) radius)
        radius = maxRadius;
      // Keeps the arc rectangles from having zero height when the tip sits at the bottom edge.
      if ((double) radius <= 0.0)
        radius = 0.1f;
      switch (this._shape.LineDrawType)
      {
        case 1:
        case 2:
        {
          // The fill outline runs from the top arc at the right edge into the stem at x+width/2,
          // down to the pair of arcs meeting at the tip on the left edge, down the lower stem and
          // out along the bottom arc. CloseFigure joins the two ends along the right edge. The top
          // and bottom arcs are inset by half the line weight, so the stroke stays within the box.
          if (!this._shape.Fill.IsNoFill)
          {
            System.Drawing.Drawing2D.GraphicsPath bracePath = new System.Drawing.Drawing2D.GraphicsPath();
            bracePath.AddArc(x + width / 2f, y + this._shape.Line.Weight / 2f, width, 2f * radius, 270f, -90f);
            bracePath.AddLine((float) ((double) x + (double) width / 2.0), y + radius, (float) ((double) x + (double) width / 2.0), y + middle - radius);
            bracePath.AddArc(x - width / 2f, (float) ((double) y + (double) middle - 2.0 * (double) radius), width, 2f * radius, 0.0f, 90f);
            bracePath.AddArc(x - width / 2f, y + middle, width, 2f * radius, 270f, 90f);
            bracePath.AddLine((float) ((double) x + (double) width / 2.0), (float) ((double) y + (double) middle + (double) radius), (float) ((double) x + (double) width / 2.0), (float) ((double) y + (double) height - (double) radius - (double) this._shape.Line.Weight / 2.0));
            bracePath.AddArc(x + width / 2f, (float) ((double) y + (double) height - 2.0 * (double) radius - (double) this._shape.Line.Weight / 2.0), width, 2f * radius, 180f, -90f);
            bracePath.CloseFigure();
            this._graphics.FillPath(fillBrush, bracePath);
            bracePath.Dispose();
          }
          // Breaking here also skips the text-box update below, so mTextRect keeps its constructor
          // value.
          if (this._shape.Line.IsNoLine)
            break;
          // The stroke reuses the fill path's coordinates as four arcs and two lines, drawn after
          // the fill so it lies on top.
          this._graphics.DrawArc(pen, x + width / 2f, y + this._shape.Line.Weight / 2f, width, 2f * radius, 270f, -90f);
          this._graphics.DrawArc(pen, x - width / 2f, (float) ((double) y + (double) middle - 2.0 * (double) radius), width, 2f * radius, 0.0f, 90f);
          this._graphics.DrawArc(pen, x - width / 2f, y + middle, width, 2f * radius, 270f, 90f);
          this._graphics.DrawArc(pen, x + width / 2f, (float) ((double) y + (double) height - 2.0 * (double) radius - (double) this._shape.Line.Weight / 2.0), width, 2f * radius, 180f, -90f);
          this._graphics.DrawLine(pen, x + width / 2f, y + radius, (float) ((double) x + (double) width / 2.0), (float) ((double) y + (double) middle - (double) radius));
          this._graphics.DrawLine(pen, (float) ((double) x + (double) width / 2.0), (float) ((double) y + (double) middle + (double) radius), (float) ((double) x + (double) width / 2.0), (float) ((double) y + (double) height - (double) radius - (double) this._shape.Line.Weight / 2.0));
          // Text width is the horizontal half-axis times sqrt(1 - (3/4)^2), the ellipse's
          // half-width at three quarters of its vertical radius. Radius cancels out, so the width
          // is about 0.331 of the shape width: 6.6 for width 20. Radius is above zero here, so the
          // division is defined.
          float halfWidth = width / 2f;
          float arcRadius = radius;
          float arcOffset = (float) (3.0 * (double) radius / 4.0);
          float textWidth = (float) ((Math.Sqrt((double) arcRadius * (double) arcRadius - (double) arcOffset * (double) arcOffset) * (double) halfWidth / (double) arcRadius));
          // The box sits against the right, open edge and is inset a quarter radius below the top
          // arc.
          this.mTextRect = new RectangleF(x + width - textWidth, y + this._shape.Line.Weight / 2f + radius / 4f, textWidth, height - radius / 2f);
          break;
        }
        case 3:
        case 4:
        {
          if (!this._shape.Fill.IsNoFill)
          {
            System.Drawing.Drawing2D.GraphicsPath bracePath = new System.Drawing.Drawing2D.GraphicsPath();
            // This is the mirror image: the arcs use ellipses centred on x so that the tip lands
            // on the right edge. The middle arcs and lower stem are shifted up by half the line
            // weight, and the bottom arc by a full weight.
            bracePath.AddArc(x - width / 2f, y + this._shape.Line.Weight / 2f, width, 2f * radius, 270f, 90f);
            bracePath.AddLine(x + width / 2f, y + radius, x + width / 2f, y + middle - radius - this._shape.Line.Weight / 2f);
            bracePath.AddArc(x + width / 2f, y + middle - 2f * radius - this._shape.Line.Weight / 2f, width, 2f * radius, 180f, -90f);
            bracePath.AddArc(x + width / 2f, y + middle - this._shape.Line.Weight / 2f, width, 2f * radius, 270f, -90f);
            bracePath.AddLine(x + width / 2f, y + middle + radius - this._shape.Line.Weight / 2f, x + width / 2f, y + height - radius - this._shape.Line.Weight / 2f);
            bracePath.AddArc(x - width / 2f, y + height - 2f * radius - this._shape.Line.Weight, width, 2f * radius, 0.0f, 90f);
            bracePath.CloseFigure();
            this._graphics.FillPath(fillBrush, bracePath);
            bracePath.Dispose();
          }
          if (this._shape.Line.IsNoLine)
            break;
          this._graphics.DrawArc(pen, x - width / 2f, y + this._shape.Line.Weight / 2f, width, 2f * radius, 270f, 90f);
          this._graphics.DrawLine(pen, x + width / 2f, y + radius + this._shape.Line.Weight / 2f, x + width / 2f, y + middle - radius - this._shape.Line.Weight / 2f);
          this._graphics.DrawArc(pen, x + width / 2f, y + middle - 2f * radius - this._shape.Line.Weight / 2f, width, 2f * radius, 180f, -90f);
          this._graphics.DrawArc(pen, x + width / 2f, y + middle - this._shape.Line.Weight / 2f, width, 2f * radius, 270f, -90f);
          this._graphics.DrawLine(pen, x + width / 2f, y + middle + radius - this._shape.Line.Weight / 2f, x + width / 2f, y + height - radius - this._shape.Line.Weight / 2f);
          this._graphics.DrawArc(pen, x - width / 2f, y + height - 2f * radius - this._shape.Line.Weight, width, 2f * radius, 0.0f, 90f);
          float halfWidth = width / 2f;
          float arcRadius = radius;
          float arcOffset = 3f * radius / 4f;
          float textWidth = (float) (Math.Sqrt((double) (arcRadius * arcRadius - arcOffset * arcOffset)) * halfWidth / arcRadius);
          // Same width as in the other orientation, but the box starts at x, against the open left
          // side.
          this.mTextRect = new RectangleF(x, y + this._shape.Line.Weight / 2f + radius / 4f, textWidth, height - radius / 2f);
          break;
        }
      }
      this.DrawText();
      path.Dispose();
      if (fillBrush != null)
        fillBrush.Dispose();
      pen.Dispose();
      this._graphics.Restore(gstate);
    }

    /// <summary>
    /// Reads mTextRect, so the narrowed box applies only after DrawShapeGraph has run.
    /// </summary>
    internal override void DrawText()
    {
      this.DrawText(this.mTextRect);
    }
  }
}
