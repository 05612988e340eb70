/// <summary>
/// Three color spaces, numbered 0 to 2: RGB, CMYK and gray.
/// </summary>
internal enum ColorSpace3 : int
{
    RGB = 0,
    CMYK = 1,
    GRAY = 2,
}
