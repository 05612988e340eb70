/*
 * Scales length by the cosine of the angle of the point (x, y).
 */
using System;

internal sealed class PolarProjector : IInterpolator {
 public double ComputeDistance(double length, double x, double y) {
  return length * Math.Cos(Math.Atan2(y, x));
 }
}
