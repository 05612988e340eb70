/*
 * Builds the outline of a ribbon shape as one 17-point polygon and, separately, the four corners
 * of its diamond. CreatePath takes three sizes from the frame's buyr list, or 25000 each when the
 * list is short or there is no frame, and scales each by the shorter side of rect divided by
 * ShapeScale. It then places the points in one of two vertically mirrored layouts chosen by
 * RenderContext2.xau. GetDiamondPoints reads its sizes from geometry.ShapeAdjustValues as plain
 * fractions of the shorter side instead of ShapeScale units.
 */
using System.Drawing.Drawing2D;
using System;
using System.Drawing;
using Aspose.Cells.Drawing;

internal sealed class RibbonShape : ShapeBase
{
  internal RibbonShape(RenderContext context, float x, float y, ShapeOptions2 options)
    : base(context, x, y, (ShapeObject) options)
  {
  }

  internal override GraphicsPath CreatePath(RectangleF rect)
  {
    PointF[] points = new PointF[17];
    float x = rect.X;
    float y = rect.Y;
    float width = rect.Width;
    float height = rect.Height;
    float tail = 0.0f;
    float ribbon = 0.0f;
    float fold = 0.0f;
    // All three sizes scale with the shorter side, so a 200 x 80 rect uses 80 and each default
    // becomes 80 * 25000 / ShapeScale.
    float size = Math.Min(width, height);
    if (this.RenderContext2.GetFrame() != null)
    {
      // With three or more values, a second value of exactly 50000 drops the fold and a second
      // value of 0 drops the tail; with fewer values all three use the 25000 default.
      if (this.RenderContext2.GetFrame().buyr.Count > 2)
      {
        tail = size * (Convert.ToSingle(this.RenderContext2.GetFrame().buyr[0]) / ShapeScale);
        ribbon = size * Convert.ToSingle(this.RenderContext2.GetFrame().buyr[1]) / ShapeScale;
        fold = size * Convert.ToSingle(this.RenderContext2.GetFrame().buyr[2]) / ShapeScale;
        if (Convert.ToSingle(this.RenderContext2.GetFrame().buyr[1]) == 50000f)
          fold = 0.0f;
        if (Convert.ToSingle(this.RenderContext2.GetFrame().buyr[1]) == 0.0f)
          tail = 0.0f;
      }
      else
      {
        tail = size * (25000f / ShapeScale);
        ribbon = size * (25000f / ShapeScale);
        fold = size * (25000f / ShapeScale);
      }
    }
    else
    {
      tail = size * (25000f / ShapeScale);
      ribbon = size * (25000f / ShapeScale);
      fold = size * (25000f / ShapeScale);
    }
    // Points 0 and 2 sit inset from the sides, points 3, 4, 15 and 16 sit innerInset from the
    // sides (halfTail either side of the center), and band is ribbon less half the tail. Example:
    // width 100, ribbon 20 and tail 10 give inset 30, halfTail 5, band 15 and innerInset 45.
    float inset = width / 2f - ribbon;
    float edge = fold;
    float halfTail = tail / 2f;
    float band = ribbon - tail / 2f;
    float innerInset = width / 2f - halfTail;
    // Codes 1 and 4 put point 1 at the top center, with the folded ends along the bottom edge;
    // codes 2 and 3 use the mirrored layout. Any other code leaves all 17 points at (0, 0), so the
    // polygon collapses to the origin.
    switch (this.RenderContext2.xau)
    {
      case 1:
      case 4:
        points[0] = new PointF(x + inset, y + edge);
        points[1] = new PointF(x + width / 2f, y);
        points[2] = new PointF(x + width - inset, y + edge);
        points[3] = new PointF(x + width - innerInset, y + edge);
        points[4] = new PointF(x + width - innerInset, y + height - band - 2f * halfTail);
        points[5] = new PointF(x + width - edge, y + height - band - 2f * halfTail);
        points[6] = new PointF(x + width - edge, y + height - 2f * band - 2f * halfTail);
        points[7] = new PointF(x + width, y + height - band - halfTail);
        points[8] = new PointF(x + width - edge, y + height);
        points[9] = new PointF(x + width - edge, y + height - band);
        points[10] = new PointF(x + edge, y + height - band);
        points[11] = new PointF(x + edge, y + height);
        points[12] = new PointF(x, y + height - band - halfTail);
        points[13] = new PointF(x + edge, y + height - 2f * band - 2f * halfTail);
        points[14] = new PointF(x + edge, y + height - band - 2f * halfTail);
        points[15] = new PointF(x + innerInset, y + height - band - 2f * halfTail);
        points[16] = new PointF(x + innerInset, y + edge);
        break;
      case 2:
      case 3:
        points[0] = new PointF(x + inset, y + height - edge);
        points[1] = new PointF(x + width / 2f, y + height);
        points[2] = new PointF(x + width - inset, y + height - edge);
        points[3] = new PointF(x + width - innerInset, y + height - edge);
        points[4] = new PointF(x + width - innerInset, y + band + tail);
        points[5] = new PointF(x + width - edge, y + band + tail);
        // This branch writes ribbon where the first branch writes band + halfTail, and 2 * ribbon
        // where it writes 2 * band + 2 * halfTail; since band + halfTail equals ribbon, the two
        // layouts are exact mirrors.
        points[6] = new PointF(x + width - edge, y + 2f * ribbon);
        points[7] = new PointF(x + width, y + ribbon);
        points[8] = new PointF(x + width - edge, y);
        points[9] = new PointF(x + width - edge, y + band);
        points[10] = new PointF(x + edge, y + band);
        points[11] = new PointF(x + edge, y);
        points[12] = new PointF(x, y + ribbon);
        points[13] = new PointF(x + edge, y + 2f * ribbon);
        points[14] = new PointF(x + edge, y + 2f * ribbon - band);
        points[15] = new PointF(x + innerInset, y + 2f * ribbon - band);
        points[16] = new PointF(x + innerInset, y + height - edge);
        break;
    }
    GraphicsPath graphicsPath = new GraphicsPath();
    // AddPolygon closes the figure from point 16 back to point 0.
    graphicsPath.AddPolygon(points);
    return graphicsPath;
  }

  /// <summary>
  /// Returns the four corners of the diamond drawn at the front of the ribbon. Adjust values are
  /// read here as fractions of the shorter side, and only when at least two values exist.
  /// </summary>
  internal static PointF[] GetDiamondPoints(RectangleF rect, Geometry geometry)
  {
    PointF[] pointFArray = new PointF[4];
    float left = rect.X;
    float top = rect.Y;
    float right = rect.X + rect.Width;
    float bottom = rect.Y + rect.Height;
    float center = left + rect.Width / 2f;
    float width = rect.Width;
    float height = rect.Height;
    float size = Math.Min(width, height);
    // Example with the 0.25 defaults: a 100 x 60 rect gives size 60, tail and ribbon 15, halfTail
    // and band 7.5, so points 1 and 3 sit at bottom - 15 and point 2 at bottom - 7.5.
    float tail = size * 0.25f;
    float ribbon = size * 0.25f;
    if (geometry != null && geometry.ShapeAdjustValues.Count > 1)
    {
      tail = size * (float) geometry.ShapeAdjustValues[0].Value;
      ribbon = size * (float) geometry.ShapeAdjustValues[1].Value;
      // A zero ribbon also zeroes the tail, which puts the three lower corners on the bottom edge.
      if (ribbon == 0.0f)
        tail = 0.0f;
    }
    float halfTail = tail / 2f;
    float band = ribbon - tail / 2f;
    pointFArray[0] = new PointF(center, top);
    pointFArray[1] = new PointF(left, bottom - band - halfTail);
    pointFArray[2] = new PointF(center, bottom - band);
    // The right corner reuses the left corner's y, so the diamond is symmetric about the center
    // line.
    pointFArray[3] = new PointF(right, pointFArray[1].Y);
    return pointFArray;
  }
}
