/*
 * Places a marker at the end point of a segment, turned to the segment's direction unless a fixed
 * angle is supplied.
 */
using DraneZo.Operators;
using System;
using System.Drawing;

internal sealed class MaskDecorator : MarkerRenderer2
{
  protected override void DrawMarker(
    PointF[] points,
    TransformMatrix2 matrix,
    float scaleX,
    float scaleY,
    int index,
    float? fixedAngle)
  {
    float angle = 0.0f;
    if (!fixedAngle.HasValue)
    {
      PointF start = points[index];
      PointF end = points[index + 1];
      // The vector runs from end back to start: start (0,0) and end (10,0) give atan2(0,-10),
      // which is 180 degrees; index+1 must be a valid point.
      float dx = start.X - end.X;
      float dy = start.Y - end.Y;
      angle = (float) (Math.Atan2((double) dy, (double) dx) * 180.0 / Math.PI);
    }
    else
      angle = fixedAngle.Value;
    matrix.ceyb(points[index + 1].X, points[index + 1].Y);
    matrix.ceyg(angle);
    matrix.ceya(scaleX, scaleY);
  }

  protected override string GetMarkerKey() => StringTable5.Lookup(-844955008);
}
