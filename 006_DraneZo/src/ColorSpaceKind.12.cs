/// <summary>
/// Numbers three color space kinds: RGB is zero, CMYK is one and GRAY is two.
/// </summary>
internal enum ColorSpaceKind
{
	RGB = 0,
	CMYK,
	GRAY
}
