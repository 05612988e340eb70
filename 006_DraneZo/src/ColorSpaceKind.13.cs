/// <summary>
/// Three colour space kinds; RGB is zero, so an uninitialised value reads as RGB.
/// </summary>
internal enum ColorSpaceKind : int
{
    RGB = 0,
    CMYK = 1,
    GRAY = 2,
}
