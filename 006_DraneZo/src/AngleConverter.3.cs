using System;

/// <summary>
/// Worked values: 180 degrees gives π (about 3.14159), and π/2 radians gives 90 degrees. Neither
/// method normalizes the angle into a range.
/// </summary>
internal static class AngleConverter
{
    /// <summary>
    /// Converts degrees to radians.
    /// </summary>
    /// <param name="angle">A double precision floating-point number that represents the angle in degrees to convert.</param>
    /// <returns>The result of converting <paramref name="angle" /> from degrees to radians.</returns>
    public static double DegreesToRadians(double angle) => Math.PI / 180 * angle;

    /// <summary>
    /// Converts radians to degrees.
    /// </summary>
    /// <param name="angle">A double precision floating-point number that represents the angle in radians to convert.</param>
    /// <returns>The result of converting <paramref name="angle" /> from radians to degrees.</returns>
    public static double RadiansToDegrees(double angle) => 180 / Math.PI * angle;
}
