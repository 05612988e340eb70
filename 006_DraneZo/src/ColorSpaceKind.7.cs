/// <summary>
/// Colour space kinds, numbered implicitly: RGB is 0, CMYK is 1 and GRAY is 2.
/// </summary>
internal enum ColorSpaceKind
{
	RGB,
	CMYK,
	GRAY
}
