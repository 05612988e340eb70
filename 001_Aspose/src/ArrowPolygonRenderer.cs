/*
 * Builds a box-with-arrow outline as an eleven-point polygon sized from the shape's rectangle and
 * up to four adjust values, and records the box part as the text rectangle. CreatePath sets
 * textBounds as a side effect, and Draw passes that rectangle to RenderShape, so the text follows
 * the latest path. ComputeArrowPoints is a separate static helper that returns a four-point figure
 * and touches no instance state.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ArrowPolygonRenderer : ShapeBase
{
    /// <summary>
    /// Starts as the whole shape rectangle from the constructor and is narrowed to the box part
    /// each time CreatePath runs.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private RectangleF textBounds;

    internal ArrowPolygonRenderer(RenderContext c, float e, float g, ShapeOptions2 i)
      : base(c, e, g, (ShapeObject) i)
    {
      this.textBounds = new RectangleF(e, g, i.GetRectangle().Width, i.GetRectangle().Height);
    }

    internal override GraphicsPath CreatePath(System.Drawing.RectangleF c)
    {
      System.Drawing.PointF[] points;
      float left = this.OriginX;
      float top = this.OriginY;
      float width = this.RenderContext2.GetRectangle().Width;
      float height = this.RenderContext2.GetRectangle().Height;
      float shaftThickness;
      float headWidth;
      float headLength;
      float bodyWidth;
      // Shaft thickness, head width and head length scale with the shorter side; only the box
      // width scales with the full width.
      float minSide = Math.Min(width, height);
      if (this.RenderContext2.GetFrame() != null)
      {
        if (this.RenderContext2.GetFrame().AdjustValues.Count > 3)
        {
          // Adjust values are divided by ShapeScale; the four values are read only when at least
          // four exist.
          shaftThickness = minSide * (Convert.ToSingle(this.RenderContext2.GetFrame().AdjustValues[0]) / this.ShapeScale);
          headWidth = minSide * Convert.ToSingle(this.RenderContext2.GetFrame().AdjustValues[1]) / this.ShapeScale;
          headLength = minSide * Convert.ToSingle(this.RenderContext2.GetFrame().AdjustValues[2]) / this.ShapeScale;
          bodyWidth = width * Convert.ToSingle(this.RenderContext2.GetFrame().AdjustValues[3]) / this.ShapeScale;
        }
        else
        {
          // Defaults when fewer than four adjust values exist: if ShapeScale is 100000, a 200 by
          // 100 shape gets 25 for thickness, head width and head length and 129.232 for the box
          // width.
          shaftThickness = minSide * (25000f / this.ShapeScale);
          headWidth = minSide * (25000f / this.ShapeScale);
          headLength = minSide * (25000f / this.ShapeScale);
          bodyWidth = width * (64616f / this.ShapeScale);
        }
      }
      else
      {
        shaftThickness = minSide * (25000f / this.ShapeScale);
        headWidth = minSide * (25000f / this.ShapeScale);
        headLength = minSide * (25000f / this.ShapeScale);
        bodyWidth = width * (64616f / this.ShapeScale);
      }
      float calloutWidth = bodyWidth;
      // Head base x for orientations 3 and 4; in that example 200 − 25 = 175.
      float headStart = width - headLength;
      // Gap from each edge to the head's wide base: 100 / 2 − 25 = 25, so the head spans y 25 to
      // 75.
      float headInset = height / 2f - headWidth;
      // Gap from each edge to the centred shaft: 50 − 12.5 = 37.5, so the shaft spans y 37.5 to
      // 62.5.
      float shaftInset = height / 2f - shaftThickness / 2f;
      GraphicsPath path = new GraphicsPath();
      points = new System.Drawing.PointF[11];
      switch (this.RenderContext2.Orientation)
      {
        // Box on the right, arrow pointing left with its tip at mid-height of the left edge; point
        // 2 is the box's bottom corner here, which is why the text height takes the larger of
        // points 2 and 10.
        case 1:
        case 2:
          points[0] = new System.Drawing.PointF(left + width - calloutWidth, top);
          points[1] = new System.Drawing.PointF(left + width, top);
          points[2] = new System.Drawing.PointF(left + width, top + height);
          points[3] = new System.Drawing.PointF(left + width - calloutWidth, top + height);
          points[4] = new System.Drawing.PointF(left + width - calloutWidth, top + height - shaftInset);
          points[5] = new System.Drawing.PointF(left + headLength, top + height - shaftInset);
          points[6] = new System.Drawing.PointF(left + headLength, top + height - headInset);
          points[7] = new System.Drawing.PointF(left, top + height / 2f);
          points[8] = new System.Drawing.PointF(left + headLength, top + headInset);
          points[9] = new System.Drawing.PointF(left + headLength, top + shaftInset);
          points[10] = new System.Drawing.PointF(left + width - calloutWidth, top + shaftInset);
          break;
        // Box on the left, arrow tip at mid-height of the right edge; point 10 is the box's bottom
        // corner. The example gives text bounds of 129.232 by 100 at the shape's origin.
        case 3:
        case 4:
          points[0] = new System.Drawing.PointF(left, top);
          points[1] = new System.Drawing.PointF(left + calloutWidth, top);
          points[2] = new System.Drawing.PointF(left + calloutWidth, top + shaftInset);
          points[3] = new System.Drawing.PointF(left + headStart, top + shaftInset);
          points[4] = new System.Drawing.PointF(left + headStart, top + headInset);
          points[5] = new System.Drawing.PointF(left + width, top + height / 2f);
          points[6] = new System.Drawing.PointF(left + headStart, top + height - headInset);
          points[7] = new System.Drawing.PointF(left + headStart, top + height - shaftInset);
          points[8] = new System.Drawing.PointF(left + calloutWidth, top + height - shaftInset);
          points[9] = new System.Drawing.PointF(left + calloutWidth, top + height);
          points[10] = new System.Drawing.PointF(left, top + height);
          break;
      }
      // Text bounds become the box part: first point to second for width and second point to the
      // box's bottom edge for height.
      this.textBounds = new RectangleF(points[0].X, points[0].Y, points[1].X - points[0].X, Math.Max(points[2].Y, points[10].Y) - points[1].Y);
      path.AddPolygon(points);
      return path;
    }

    internal override void Draw() => this.RenderShape(this.textBounds);

    /// <summary>
    /// Top and bottom points sit half the box width in from the right edge, left and right points
    /// at mid-height; for x 0, width 200 and no geometry, top and bottom are at x 135.384.
    /// </summary>
    internal static System.Drawing.PointF[] ComputeArrowPoints(System.Drawing.RectangleF c, Aspose.Cells.Drawing.Geometry e)
    {
      float left = c.X;
      float top = c.Y;
      float right = c.X + c.Width;
      float bottom = c.Y + c.Height;
      float middleY = top + c.Height / 2f;
      float width = c.Width;
      float bodyWidth = width * 0.64616f;
      // Adjust value 3 is used as a plain fraction here, without ShapeScale.
      if (e != null && e.ShapeAdjustValues.Count > 3)
        bodyWidth = width * (float) e.ShapeAdjustValues[3].Value;
      System.Drawing.PointF[] points = new System.Drawing.PointF[4];
      points[0] = new System.Drawing.PointF(right - bodyWidth / 2f, top);
      points[1] = new System.Drawing.PointF(left, middleY);
      points[2] = new System.Drawing.PointF(points[0].X, bottom);
      points[3] = new System.Drawing.PointF(right, middleY);
      return points;
    }
}
