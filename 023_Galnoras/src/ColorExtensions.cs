using System.Drawing;

/// <summary>
/// Defines an extension methods for color
/// </summary>
internal static class ColorExtensions
{
    /// <summary>
    /// Converts hex color string to color object
    /// </summary>
    public static Color ParseColor(this string hexColor)
    {
        // Null or empty maps to Color.Empty, which FormatColor turns back into null.
        if (string.IsNullOrEmpty(hexColor))
        {
            return Color.Empty;
        }
        //HEX to numeric value
        int result;
        // Text made only of hex digits is read as hex, so "FF0000" becomes "#FF0000". Anything
        // else, such as "Red", is looked up by name.
        if (int.TryParse(hexColor.Replace("#", string.Empty), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out result))
        {
            if (!hexColor.StartsWith("#"))
            {
                hexColor = "#" + hexColor;
            }
            //Creates a color by given hex
            return ColorTranslator.FromHtml(hexColor);
        }
            //Creates a color by name
        return Color.FromName(hexColor);
    }

    /// <summary>
    /// Converts a color to hex string value
    /// </summary>
    public static string FormatColor(this Color color)
    {
        if (color.IsEmpty)
        {
            return null;
        }
        return ColorTranslator.ToHtml(color);
    }
}
