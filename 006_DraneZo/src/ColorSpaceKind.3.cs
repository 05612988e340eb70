/// <summary>
/// Three color space kinds; RGB is zero, so it is the default value.
/// </summary>
internal enum ColorSpaceKind : int
{
    RGB = 0,
    Cmyk = 1,
    GRAY = 2,
}
