/// <summary>
/// Three color space kinds, with implicit values 0 for RGB, 1 for CMYK and 2 for GRAY.
/// </summary>
internal enum ColorSpaceKind2
{
    RGB,
    CMYK,
    GRAY
}
