using System.Drawing;

internal sealed class StyleOptions
{
    /// <summary>
    /// The default of 1 leaves content fully opaque.
    /// </summary>
    internal float Opacity = 1;

    /// <summary>
    /// The background color, defaults to Transparent.
    /// </summary>
    internal Color Background = Color.Transparent;
}
