/// <summary>
/// Three color models with no explicit values, so RGB is 0, CMYK is 1 and GRAY is 2.
/// </summary>
internal enum ColorSpace
{
	RGB,
	CMYK,
	GRAY,
}
