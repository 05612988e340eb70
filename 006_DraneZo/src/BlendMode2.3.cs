/*
 * Enumerates sixteen blend modes, with Normal fixed at zero and each later member one above the
 * one before it.
 */
using DraneZo;

internal enum BlendMode2
{
    Normal = 0,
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
