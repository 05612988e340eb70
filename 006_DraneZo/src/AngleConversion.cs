/// <summary>
/// Converts between degrees and radians by multiplying by π/180 or by 180/π.
/// </summary>
internal static class AngleConversion
{
    public static double ToRadians(double ang)
    {
        return 0.017453292519943295 * ang;
    }

    public static double ToDegrees(double rad)
    {
        return 57.29577951308232 * rad;
    }
}
