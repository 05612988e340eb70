using System;
using System.Drawing;

#nullable disable
internal sealed class ArrowCapRenderer : RenderPrimitive
{
  /// <summary>
  /// When no angle is given, the cap points along the segment from points[pointIndex + 1] to
  /// points[pointIndex]; for example, a segment from (0,0) to (1,1) gives 45 degrees. pointIndex +
  /// 1 must be a valid index in points.
  /// </summary>
  protected override void __n1c06b0ffac3e8d1402f9bbf4(
    PointF[] points,
    TransformMatrix4 pathData,
    float leftX,
    float topY,
    int pointIndex,
    float? angle)
  {
    float rotation = 0.0f;
    if (!angle.HasValue)
    {
      PointF point1 = points[pointIndex];
      PointF point2 = points[pointIndex + 1];
      float dx = point1.X - point2.X;
      rotation = (float) (Math.Atan2((double) (point1.Y - point2.Y), (double) dx) * 180.0 / Math.PI);
    }
    else
      rotation = angle.Value;
    // The cap is moved to the segment end, then rotated, then offset, and this order sets where it
    // lands.
    pathData.ffsg(points[pointIndex + 1].X, points[pointIndex + 1].Y);
    pathData.ffsl(rotation);
    pathData.ffsf(leftX, topY);
  }

  protected override string GetLabel() => StringDecoder2.GetString(1580379827);
}
