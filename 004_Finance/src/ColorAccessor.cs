/*
 * Static one-line wrappers over System.Drawing.Color that expose its name, emptiness, ARGB bytes
 * and Transparent.
 */
using SColor = System.Drawing.Color;

internal sealed class ColorAccessor
{
    internal static SColor TransparentColor() => SColor.Transparent;

    internal static string ColorName(SColor color) => color.Name;

    internal static bool IsEmpty(SColor color) => color.IsEmpty;

    internal static byte Red(SColor color) => color.R;

    internal static byte Green(SColor color) => color.G;

    internal static byte Blue(SColor color) => color.B;

    internal static byte Alpha(SColor color) => color.A;

    /// <summary>
    /// Color's == also compares named-color state, not only ARGB.
    /// </summary>
    internal static bool AreEqual(SColor a, SColor b) => a == b;
}
