/// <summary>
/// Sixteen blend modes numbered 0 to 15, so Normal is 0 and is also default(BlendMode).
/// </summary>
internal enum BlendMode
{
    Normal,
    Multiply,
    Screen,
    Overlay,
    Darken,
    Lighten,
    ColorDodge,
    ColorBurn,
    HardLight,
    SoftLight,
    Difference,
    Exclusion,
    Hue,
    Saturation,
    Color,
    Luminosity
}
