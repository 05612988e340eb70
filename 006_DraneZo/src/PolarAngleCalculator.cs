/*
 * Computes the angle of point (a, b) with Math.Atan2, taking b as y, then converts it through
 * UnitConversion.DegreesToAngleUnits.
 */
using System;


internal sealed class PolarAngleCalculator : BinaryOperatorBase
{
    public double ComputeAngle(double a, double b)
    {
        return UnitConversion.DegreesToAngleUnits(Math.Atan2(b, a));
    }
}
