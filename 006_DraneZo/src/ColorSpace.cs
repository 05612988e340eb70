/// <summary>
/// Three color spaces with implicit values RGB 0, CMYK 1 and GRAY 2.
/// </summary>
internal enum ColorSpace
{
	RGB,
	CMYK,
	GRAY,
}
