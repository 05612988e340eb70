/*
 * Converts angles between degrees and radians with static methods; the private constructor blocks
 * instantiation.
 */
using System;

internal sealed class AngleConverter
{
    private AngleConverter()
    {
    }

    public static double ToRadians(double angle)
    {
        return (Math.PI / 180) * angle;
    }

    public static double ToDegrees(double angle)
    {
        return (180 / (Math.PI)) * angle;
    }
}
