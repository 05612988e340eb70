internal static partial class UnitConversionHelpers {
    /// <summary>
    /// The input is scaled by 96 first, so 2 reaches PointsToInches as 192.
    /// </summary>
    internal static double ConvertToPoints(double value) {
        return UnitConversion.PointsToInches(value * 96d);
    }
}
