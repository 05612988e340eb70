/// <summary>
/// Converts angles by multiplying by π/180 (degrees to radians) or 180/π (radians to degrees),
/// without normalising the range.
/// </summary>
internal static class AngleHelper
{
    public static double ToRadians(double degrees)
    {
        return 0.017453292519943295 * degrees;
    }

    public static double ToDegrees(double radians)
    {
        return 57.29577951308232 * radians;
    }
}
