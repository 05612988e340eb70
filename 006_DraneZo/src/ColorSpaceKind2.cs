/// <summary>
/// Three color space kinds, RGB, CMYK and GRAY, with implicit values zero, one and two.
/// </summary>
internal enum ColorSpaceKind2
{
    RGB,
    CMYK,
    GRAY,
}
