/// <summary>
/// Sixteen int-backed values, numbered implicitly from 0 for Normal to 15 for Luminosity in
/// declaration order.
/// </summary>
internal enum BlendMode: int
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
