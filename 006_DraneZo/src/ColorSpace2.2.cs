/// <summary>
/// Names three color spaces, RGB, CMYK and GRAY, with RGB fixed at zero.
/// </summary>
internal enum ColorSpace2
{
    RGB = 0,

    CMYK,

    GRAY
}
