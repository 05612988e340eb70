/// <summary>
/// The default value 0 is RGB, so an unset field reads as RGB.
/// </summary>
internal enum ColorSpaceKind
{
    RGB,
    Cmyk,
    GRAY,
}
