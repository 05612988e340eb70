using System.Drawing;

/// <summary>
/// Represents a color palette.
/// </summary>
internal interface IColorPalette
{
    /// <summary>
    /// Gets a color in the palette.
    /// </summary>
    /// <param name="index">The index of the color the palette.</param>
    /// <returns>The color at the specified index in the palette.</returns>
    Color GetColor(int index);
}
