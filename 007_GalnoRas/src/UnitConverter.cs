/// <summary>
/// Represents a conversion class for size values.
/// </summary>
internal static class UnitConverter
{
    /// <summary>
    /// Converts the specified value that represents points to the value that represents pixels.
    /// </summary>
    /// <param name="points">The value that represents points.</param>
    /// <returns>The pixels value.</returns>
    public static double PointsToPixels(double points)
    {
        // 96 pixels per inch against 72 points per inch: 72 pt gives 96 px and 12 pt gives 16 px.
        return points * 96d / 72d;
    }

    /// <summary>
    /// Converts the specified value that represents pixels to the value that represents points.
    /// </summary>
    /// <param name="pixels">The value that represents pixels.</param>
    /// <returns>The points value.</returns>
    public static double PixelsToPoints(double pixels)
    {
        // The exact inverse with no rounding: 96 px gives 72 pt and 16 px gives 12 pt.
        return pixels * 72d / 96d;
    }
}
