/*
 * Converts angles between degrees and radians by multiplying by pi/180 or its inverse.
 */
using System;

internal static class AngleConverter
{
    public static double ToRadians(double degrees)
    {
        return (Math.PI / 180.0) * degrees;
    }

    public static double ToDegrees(double radians)
    {
        return (180 / Math.PI) * radians;
    }
}
