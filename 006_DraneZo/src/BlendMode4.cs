/// <summary>
/// Sixteen blend modes, numbered by declaration order from Normal at 0 to Luminosity at 15.
/// </summary>
internal enum BlendMode4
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

    Luminosity,
}
