using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// A fixed palette of indexed colors.
/// </summary>
internal static class ColorPalette4
{
  /// <summary>
  /// Maps known color index values to color values.
  /// </summary>
  private static Dictionary<int, ColorValue6> s_colorMap;

  #region Colors

  /// <summary>
  /// Creates and returns a mapping from common color indices to color values.
  /// </summary>
  /// <returns>
  /// A dictionary mapping color indices to <see cref="ColorValue6"/> instances.
  /// </returns>
  private static Dictionary<int, ColorValue6> CreateColors() =>
    new Dictionary<int, ColorValue6>
    {
      {0, ColorValue6.FromColor(Color.FromArgb(255, 255, 255))}, {1, ColorValue6.FromColor(Color.FromArgb(0, 255, 0))}, {2, ColorValue6.FromColor(Color.FromArgb(255, 0, 0))},
      {3, ColorValue6.FromColor(Color.FromArgb(0, 0, 255))}, {4, ColorValue6.FromColor(Color.FromArgb(0, 255, 255))}, {5, ColorValue6.FromColor(Color.FromArgb(255, 0, 255))},
      {6, ColorValue6.FromColor(Color.FromArgb(255, 255, 0))}, {7, ColorValue6.FromColor(Color.FromArgb(0, 0, 0))}, {8, ColorValue6.FromColor(Color.FromArgb(255, 255, 255))},
      {9, ColorValue6.FromColor(Color.FromArgb(0, 255, 0))}, {10, ColorValue6.FromColor(Color.FromArgb(255, 0, 0))}, {11, ColorValue6.FromColor(Color.FromArgb(0, 0, 255))},
      {12, ColorValue6.FromColor(Color.FromArgb(0, 255, 255))}, {13, ColorValue6.FromColor(Color.FromArgb(255, 0, 255))}, {14, ColorValue6.FromColor(Color.FromArgb(255, 255, 0))},
      {15, ColorValue6.FromColor(Color.FromArgb(0, 0, 0))}
    };

  #endregion // Colors

  /// <summary>
  /// Returns the color associated with the specified index.
  /// </summary>
  /// <param name="index">
  /// The color index.
  /// </param>
  /// <returns>
  /// The corresponding <see cref="ColorValue6"/> instance.
  /// </returns>
  public static ColorValue6 GetColor(int index)
  {
    // The map is built on first use and then reused. Concurrent first calls may each build an
    // identical map.
    var s = s_colorMap ??= CreateColors();
    // An index outside 0 to 15 throws KeyNotFoundException. Indices 8 to 15 repeat 0 to 7, e.g. 10
    // and 2 both give (255, 0, 0).
    return s[index];
  }
}
