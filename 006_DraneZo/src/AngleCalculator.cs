/*
 * Returns the angle of point (x, y) from the positive x-axis, in degrees.
 */
using System;

internal sealed class AngleCalculator : IBinaryOperation
{
    public double Blend(double x, double y)
    {
        double d = System.Math.Atan2(y, x);
        return UnitConverter2.ToDegrees(d);
    }
}
