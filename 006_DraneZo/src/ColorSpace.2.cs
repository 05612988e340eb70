/// <summary>
/// Three color models, valued by declaration order: RGB 0, CMYK 1 and GRAY 2.
/// </summary>
internal enum ColorSpace
{
	RGB,
	CMYK,
	GRAY
}
