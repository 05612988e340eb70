/// <summary>
/// Converts inches to points at 72 per inch, so 2 inches gives 144, with an optional division by
/// scale.
/// </summary>
internal static class PointUnits {
    internal static double ToPoints(double inches) {
        return inches * 72.0;
    }
    internal static double ToScaledPoints(double inches, double scale) {
        return inches * 72.0 / scale;
    }
}
