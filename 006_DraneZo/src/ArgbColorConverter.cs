using System.Drawing;

/// <summary>
/// Converts between colour values and <see cref="T:System.Drawing.Color"/>.
/// </summary>
internal static class ArgbColorConverter
{
    /// <summary>
    /// Gets <see cref="T:System.Drawing.Color"/> structure of a colour value.
    /// </summary>
    /// <param name="asProducedColor">Colour value to convert.</param>
    /// <returns><see cref="T:System.Drawing.Color"/> structure</returns>
    public static Color ToColor(ColorValue9 asProducedColor)
    {
        // An empty colour maps to Color.Empty rather than to transparent black, so emptiness
        // survives the conversion.
        return (asProducedColor.IsEmpty()) ? Color.Empty : Color.FromArgb(asProducedColor.ToArgbInt());
    }

    /// <summary>
    /// Gets colour value of a <see cref="T:System.Drawing.Color"/> structure.
    /// </summary>
    /// <param name="color"><see cref="T:System.Drawing.Color"/> structure to convert</param>
    /// <returns>Colour value.</returns>
    public static ColorValue9 FromColor(Color color)
    {
        // This always produces a colour value from the ARGB int, so an empty Color comes back as a
        // real value, not an empty one.
        return new ColorValue9(color.ToArgb());
    }
}
