/*
 * Parses a comma-separated size string into a PointF using the culture from CurrencyCulture.
 * Malformed, overlong or non-positive input raises ArgumentException.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Globalization;
internal sealed class PointParser {
    public static EndpointAddress SizeAddress = new EndpointAddress("Size", (string)null, "MediaSize");
    private static string separator = ",";
    public static PointF ParsePoint(string a) {
        double width = default;
        string message = "{0} is invalid value for image. Image property expects a size property formatted as x,y";
        // Null or empty input gives PointF.Empty instead of an error.
        if (string.IsNullOrEmpty(a)) {
            return PointF.Empty;
        }
        // The separator is passed to Regex.Split as a pattern. A comma has no special meaning in a
        // pattern.
        string[] parts = Regex.Split(a, separator);
        try {
            // NumberStyles.Any also accepts signs, currency symbols and exponents in that
            // culture's format.
            width = double.Parse(parts[0], NumberStyles.Any, CurrencyCulture.GetInstance().GetCulture());
        } catch (FormatException) {
            throw new ArgumentException(string.Format(message, a));
        }
        double height;
        switch (parts.Length) {
        case 1:
            // A single value gives a square size, so "5" yields (5, 5). Three or more parts are
            // rejected.
            height = width;
            break;
        case 2:
            try {
                height = double.Parse(parts[1], NumberStyles.Any, CurrencyCulture.GetInstance().GetCulture());
            } catch (FormatException) {
                throw new ArgumentException(string.Format(message, a));
            }
            break;
        default:
            throw new ArgumentException("Invalid value for image size. Expected x,y dimensions as input.");
        }
        // Zero or a negative number in either dimension is rejected, and only after both have been
        // parsed.
        if (width <= 0.0 || height <= 0.0) {
            throw new ArgumentException(string.Format(message, a));
        }
        return new PointF((float)width, (float)height);
    }
}
