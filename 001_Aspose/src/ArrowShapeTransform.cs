/*
 * Builds the transform that places a label along a two-point path. It moves to the first point,
 * rotates by the given or computed angle, scales evenly, then applies the offset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

#nullable disable
internal sealed class ArrowShapeTransform : LabelLayoutBase
{
  public ArrowShapeTransform()
  {
  }

  protected override void LayoutPath(
    PointF[] points,
    float offsetX,
    float offsetY,
    List<Matrix> matrices,
    float width,
    float height,
    float angle,
    bool computeAngle,
    float scale)
  {
    Matrix matrix = matrices[0];
    PointF start = points[0];
    PointF end = points[1];
    if (computeAngle)
    {
      float dx = end.X - start.X;
      // Direction from the first point to the second, in degrees. For example, start (0,0) and end
      // (1,1) give atan2(1,1) = 45.
      angle = (float) (Math.Atan2((double) (end.Y - start.Y), (double) dx) * 180.0 / 3.1415926535897931);
    }
    matrix.Translate(start.X, start.Y);
    matrix.Rotate(angle);
    matrix.Scale(scale, scale);
    // Matrix calls prepend by default, so the offset acts in local units before the scale and
    // rotation.
    matrix.Translate(offsetX, offsetY);
  }

  protected override string GetKeyName() => "Enter edge point then left button&&Enter rotation point then left button&&Enter width&&Enter height";
}
