/// <summary>
/// Converts angles by multiplying by π/180 (degrees to radians) or by 180/π (radians to degrees).
/// </summary>
internal static class AngleMath
{
    #region degree / radian

    public static double DegreesToRadians(double a)
    {
        double num = 0.017453292519943295;
        double d = a;
        return num * d;
    }

    public static double RadiansToDegrees(double a)
    {
        double num = 57.29577951308232;
        double d = a;
        return num * d;
    }
    #endregion
}
