/*
 * Converts between ColorMode values and their lowercase names "null", "rgb", "gray" and "cmyk".
 * ToName throws for any other value, TryParse accepts only exact lowercase names, and
 * TryParseIgnoreCase lowercases its input first.
 */
using System;

internal static class ModeConverter7 {
    public static string ToName(ColorMode colorspace) {
        switch (colorspace) {
            case ColorMode.None:
                return "null";
            case ColorMode.Rgb:
                return "rgb";
            case ColorMode.Gray:
                return "gray";
            case ColorMode.Cmyk:
                return "cmyk";
        }
        // Reached for any ColorMode value other than the four named cases.
        throw new ArgumentException("Unknown colorspace");
    }

    public static bool TryParse(string colorspace, out ColorMode result) {
        switch (colorspace) {
            case "null":
                result = ColorMode.None;
                return true;
            case "rgb":
                result = ColorMode.Rgb;
                return true;
            case "gray":
                result = ColorMode.Gray;
                return true;
            case "cmyk":
                result = ColorMode.Cmyk;
                return true;
            default:
                // None is also what "null" parses to, so callers must check the returned bool
                // rather than the result.
                result = ColorMode.None;
                return false;
        }
    }

    public static bool TryParseIgnoreCase(string colorspace, out ColorMode result) {
        // ToLower uses the current culture, and a null argument throws here, whereas TryParse
        // sends null to its default case.
        switch (colorspace.ToLower()) {
            case "null":
                result = ColorMode.None;
                return true;
            case "rgb":
                result = ColorMode.Rgb;
                return true;
            case "gray":
                result = ColorMode.Gray;
                return true;
            case "cmyk":
                result = ColorMode.Cmyk;
                return true;
            default:
                result = ColorMode.None;
                return false;
        }
    }
}
