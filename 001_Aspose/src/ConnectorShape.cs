/*
 * Draws a right-pointing block arrow preceded by two thin vertical stripes, inside a box at (bucl,
 * bucm) whose size comes from RenderContext2. Adjustment values in the frame's buyr list, read
 * through GetRow and scaled by ShapeScale, set the arrowhead length and the shaft thickness; fixed
 * defaults apply when values are missing. The stripes and arrow are filled unless aqmb is true and
 * outlined unless bera is true, and lef is called once drawing ends.
 */
using Aspose.Cells.Drawing;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
internal sealed class ConnectorShape : ShapeBase
{
  internal ConnectorShape(RenderContext context, float left, float top, ShapeRenderer2 renderer): base(context, left, top, (ShapeObject) renderer)
  {
  }

  internal override void lee()
  {
    float x = bucl;
    float y = bucm;
    float width = this.RenderContext2.GetWidth();
    float height = this.RenderContext2.GetHeight();
    float bodyHeight = 0.0f;
    float headLength = 0.0f;
    RectangleF bounds = new RectangleF(x, y, width, height);
    GraphicsPath boundsPath = new GraphicsPath();
    boundsPath.AddRectangle(bounds);
    // The fill brush comes from the left handle and is fitted to the full bounds path; the pen
    // comes from the right handle.
    Brush brush = BrushFactory2.GetFillBrush(this.RenderContext2.GetLeftHandle(), boundsPath);
    LinePen pen = BrushFactory2.CreateLinePen(this.RenderContext2.GetRightHandle());
    if (this.RenderContext2.GetFrame().buyr.Count == 2)
    {
      // The head length is width * (1 - adj0 / ShapeScale) and the shaft height is height * (1 - 2
      // * adj1 / ShapeScale). For example, adj0 at half the scale makes the head half the width,
      // and adj1 at a quarter of the scale makes the shaft half the height.
      headLength = width - width * (Convert.ToSingle(((IndexPair2) this.RenderContext2.GetFrame().buyr[0]).GetRow()) / this.ShapeScale);
      bodyHeight = height - 2f * (height * Convert.ToSingle(((IndexPair2) this.RenderContext2.GetFrame().buyr[1]).GetRow()) / this.ShapeScale);
    }
    else if (this.RenderContext2.GetFrame().buyr.Count == 1)
    {
      // With one adjustment value, the head length comes from that value and the shaft height uses
      // the default 5838, whichever branch runs.
      if (((IndexPair2) this.RenderContext2.GetFrame().buyr[0]).GetRow() == 327)
      {
        bodyHeight = height - 2f * (height * (5838f / this.ShapeScale));
        headLength = width - width * (Convert.ToSingle(((IndexPair2) this.RenderContext2.GetFrame().buyr[0]).GetRow()) / this.ShapeScale);
      }
      else
      {
        bodyHeight = height - 2f * (height * (5838f / this.ShapeScale));
        headLength = width - width * (Convert.ToSingle(((IndexPair2) this.RenderContext2.GetFrame().buyr[0]).GetRow()) / this.ShapeScale);
      }
    }
    else
    {
      // With no adjustment values, both defaults are used.
      headLength = width - width * (16326f / this.ShapeScale);
      bodyHeight = height - 2f * (height * (5838f / this.ShapeScale));
    }
    // headX is the x offset where the head starts, and bodyInset is the gap above and below the
    // shaft, so stripeHeight equals bodyHeight.
    float headX = width - headLength;
    float bodyInset = (height - bodyHeight) / 2f;
    float stripeHeight = height - 2f * bodyInset;
    float shapeWidth = width;
    // The stripes are fixed fractions of the width: the first starts at 0 and is 3.333% wide, the
    // second starts at 6.444% and is 6.065% wide, and the shaft begins at 15.777%.
    float firstStripeWidth = 0.03333f * shapeWidth;
    float secondStripeWidth = 0.06065f * shapeWidth;
    RectangleF firstStripe = new RectangleF(x, y + bodyInset, firstStripeWidth, stripeHeight);
    RectangleF secondStripe = new RectangleF(x + 0.06444f * shapeWidth, y + bodyInset, secondStripeWidth, stripeHeight);
    // The seven points run along the top of the shaft to headX, out to the top edge, to the tip at
    // mid-height on the right edge, back down to the bottom edge, in to the bottom of the shaft,
    // and back to its left end.
    PointF[] arrowPoints = new PointF[7];
    GraphicsPath arrowPath = new GraphicsPath();
    arrowPoints[0] = new PointF(x + 0.15777f * shapeWidth, y + bodyInset);
    arrowPoints[1] = new PointF(x + headX, y + bodyInset);
    arrowPoints[2] = new PointF(x + headX, y);
    arrowPoints[3] = new PointF(x + width, y + height / 2f);
    arrowPoints[4] = new PointF(x + headX, y + height);
    arrowPoints[5] = new PointF(x + headX, y + height - bodyInset);
    arrowPoints[6] = new PointF(x + 0.15777f * shapeWidth, y + height - bodyInset);
    arrowPath.AddPolygon(arrowPoints);
    // Filling happens before outlining so that the outlines are drawn on top of the fill.
    if (!this.RenderContext2.GetLeftHandle().aqmb())
    {
      this.GraphicsCanvas.FillRectangle(brush, firstStripe);
      this.GraphicsCanvas.FillRectangle(brush, secondStripe);
      this.GraphicsCanvas.FillPath(brush, arrowPath);
    }
    if (!this.RenderContext2.GetRightHandle().bera())
    {
      this.GraphicsCanvas.DrawRectangle(pen, x, y + bodyInset, firstStripeWidth, stripeHeight);
      this.GraphicsCanvas.DrawRectangle(pen, x + 0.06444f * shapeWidth, y + bodyInset, secondStripeWidth, stripeHeight);
      this.GraphicsCanvas.DrawPath(pen, arrowPath);
    }
    this.lef();
  }
}
