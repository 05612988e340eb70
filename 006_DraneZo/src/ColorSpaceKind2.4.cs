/*
 * Enumerates eight color space kinds, with explicit values from 0 for Gray through 7 for Indexed.
 */
using DraneZo;

internal enum ColorSpaceKind2
{
    Gray = 0,
    Rgb = 1,
    Cmyk = 2,
    Lab = 3,
    IccBased = 4,
    Separation = 5,
    DeviceN = 6,
    Indexed = 7,
}
